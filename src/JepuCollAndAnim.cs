/*
 * Reports trigger contacts from objects whose names contain "jepu" to the shared JepuRuning: an
 * "Eggs" object calls hitEgg and then sets stopped, and a "sunike" object calls hitSuni.
 */
using UnityEngine;

public class JepuCollAndAnim : MonoBehaviour
{
    public JepuRuning mainReference;

    void Start()
    {
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (name.Contains("Eggs") && other.gameObject.name.Contains("jepu"))
        {
            Debug.Log(name);
            mainReference.hitEgg(gameObject);
            mainReference.stopped = true;
        }
        else if (name.Contains("sunike") && other.gameObject.name.Contains("jepu"))
        {
            mainReference.hitSuni(gameObject);
        }
    }


    void Update()
    {
    }
}

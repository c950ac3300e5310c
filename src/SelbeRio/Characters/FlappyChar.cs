using UnityEngine;
using SelbeRio.Common;


namespace SelbeRio.Characters
{
    /// <summary>
    /// Apply flappiness to your 2d friends!
    /// 
    /// The object will fall due to its rigidbody2d and a Flap-button!
    /// </summary>
    [RequireComponent(typeof(Rigidbody2D))]
    public class FlappyChar : MonoBehaviour
    {


        Rigidbody2D body;

        /// <summary>
        /// Component type names. A click on an object carrying one of them does not flap.
        /// </summary>
        public string[] hitExceptionScriptNames = { "GameCloseButton" };

        public float forceToAdd = 2f;

        public float speed = 4f;
        
        /// <summary>
        /// Starts dead, meaning kinematic with no forward motion, until Init is called.
        /// </summary>
        public bool dead = true;


        protected void Awake()
        {
            body = gameObject.GetComponent<Rigidbody2D>();
        }

        public void Init()
        {
            dead = false;
        }

        private bool checkHit(RaycastHit2D hit)
        {
            return (hit.collider != null);
        }


        // Update is called once per frame
        void Update()
        {
            // Reapplied every frame, so changing dead takes effect on the next frame.
            if (dead)
            {
                body.isKinematic = true;
            }
            else
            {
                body.isKinematic = false;
            }

            

            //mouse hit detection
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 mPos = OBNORIXCam.Instance.mousePosition;
                Ray ray = UnityEngine.Camera.main.ScreenPointToRay(mPos);
                // Only a 2D collider under the pointer is detected.
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);

                // Clicks on empty space or on ordinary colliders still flap.
                if (checkHit(hit))
                {
                    //hit is an object --> check if it's not an exception

                    foreach (string exceptName in hitExceptionScriptNames)
                    {
                        Component comp = hit.collider.gameObject.GetComponent(exceptName);
                        if (comp != null)
                        {
                            //early return cause its an exception.
                            return;
                        }
                    }
                }


                // Adds upward force once per click. While dead, the kinematic body ignores it.
                body.AddForce(new Vector2(0, forceToAdd));
            }

            return;
        }

        void LateUpdate()
        {
            if (dead)
                return;

            //always move right
            body.velocity = new Vector2(speed, body.velocity.y);

            //constrains rotation to 45 degrees
            body.rotation = Mathf.Clamp(body.rotation, -45f, 45f);

        }
    }
}

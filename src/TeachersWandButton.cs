using UnityEngine;
using SelbeRio.Interface.Navigation;
using SelbeRio.Events;
using System.Diagnostics;

public class TeachersWandButton : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
        gameObject.GetOrAddComponent<MouseEventSystem> ().MouseEvent += openTeachersWand;
    }

    void openTeachersWand (GameObject target, MouseEventType type)
    {
        if (type != MouseEventType.CLICK)
            return;

        UnityEngine.Debug.Log (Application.dataPath);

        // The relative folder is resolved from Application.dataPath, set as the working directory.
        ProcessStartInfo psi = new ProcessStartInfo ("explorer.exe");
        psi.WorkingDirectory = UnityEngine.Application.dataPath;
        psi.Arguments = "..\\Zauberstab des Lehrers";
        Process p = Process.Start (psi);
        
        // Explorer runs on its own: the frame does not wait for it, and its handle is let go.
        if (p != null)
            p.Dispose ();
    }
}

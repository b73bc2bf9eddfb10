/*
 * Debug panel that nudges the main camera. Buttons change a stored position offset or rotation
 * value by one unit. Each press hands the running total to the CameraController on the object
 * tagged MainCamera, and a label echoes that controller's test position.
 */
using UnityEngine;

public class MainCamTest : MonoBehaviour {
    GameObject mainCam;
    CameraController control;
    Vector3 p;
    Quaternion rote;
    // Use this for initialization
    void Start()
    {
        mainCam = GameObject.FindWithTag("MainCamera");
        control = mainCam.GetComponent<CameraController>();
    }

    void OnGUI()
    {
        // GUILayout buttons stack down the left edge; each press adds to the running total, so
        // three Y++ presses send y = 3, not 1.
        if (GUILayout.Button("Move Y++"))
        {
            p.y++;
            control.ResetTestAdd(p);
        }
        if (GUILayout.Button("Move X++"))
        {
            p.x++;
            control.ResetTestAdd(p);
        }
        if (GUILayout.Button("Move Z++"))
        {
            p.z++;
            control.ResetTestAdd(p);
        }
        if (GUILayout.Button("Move Y--"))
        {
            p.y--;
            control.ResetTestAdd(p);
        }
        if (GUILayout.Button("Move X--"))
        {
            p.x--;
            control.ResetTestAdd(p);
        }
        if (GUILayout.Button("Move Z--"))
        {
            p.z--;
            control.ResetTestAdd(p);
        }

        // rote is a Quaternion whose x, y and z are stepped directly rather than as Euler angles,
        // and the whole value is passed on.
        if (GUI.Button(new Rect(300, 20, 80, 20), "Rota Y++"))
        {
            rote.y++;
            control.ResetTestRotaAdd(rote);
        }
        if (GUI.Button(new Rect(300, 40, 80, 20), "Rota X++"))
        {
            rote.x++;
            control.ResetTestRotaAdd(rote);
        }
        if (GUI.Button(new Rect(300, 60, 80, 20), "Rota Z++"))
        {
            rote.z++;
            control.ResetTestRotaAdd(rote);
        }
        if (GUI.Button(new Rect(300, 80, 80, 20), "Rota Y--"))
        {
            rote.y--;
            control.ResetTestRotaAdd(rote);
        }
        if (GUI.Button(new Rect(300, 100, 80, 20), "Rota X--"))
        {
            rote.x--;
            control.ResetTestRotaAdd(rote);
        }
        if (GUI.Button(new Rect(300, 120, 80, 20), "Rota Z--"))
        {
            rote.z--;
            control.ResetTestRotaAdd(rote);
        }
        // Zeroes x, y and z of both values and resends them; rote.w is left unchanged.
        if (GUI.Button(new Rect(300, 140, 80, 20), "RESET"))
        {
            p.x = 0;
            p.y = 0;
            p.z = 0;
            control.ResetTestAdd(p);
                
            rote.x = 0;
            rote.y = 0;
            rote.z = 0;
            control.ResetTestRotaAdd(rote);
        }



        // Prints the controller's position in y, x, z order.
        GUILayout.Label("y:x:z:"+control.m_testPositionAdd.position.y+":"+ control.m_testPositionAdd.position.x+":"+ control.m_testPositionAdd.position.z+":");
        GUILayout.Label("y:x:z:");
    }
}

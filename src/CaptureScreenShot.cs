/*
 * Saves a numbered PNG screenshot whenever at least mTimeGap seconds have passed.
 * DontDestroyOnLoad keeps the capturing object alive across scene loads, and the static s_Count
 * keeps numbering across instances.
 */
using UnityEngine;
using System.IO;
public class CaptureScreenShot : MonoBehaviour {

    private static int s_Count = 0;
    private float LastTime;
    public float mTimeGap = 0.3f;
    public string m_Folder="D:/ScreenShot";
	// Use this for initialization
	void Start () {
        LastTime = Time.time;
        DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
        if(Time.time - LastTime >= mTimeGap)
        {
            LastTime = Time.time;
            DirectoryInfo dir = new DirectoryInfo(m_Folder+"/screen");
            if(!dir.Exists)
            {
                dir.Create();
            }
            // Names run screen0.png, screen1.png, and so on.
            Application.CaptureScreenshot(m_Folder+"/screen"+s_Count.ToString()+".png");
            ++s_Count;
        }
	}
}

/*
 * Wires the buttons of a license agreement screen. Two buttons open the terms and privacy pages in
 * the browser. Agreeing stores LicenseAgreed as 1 in PlayerPrefs, then calls InitPublishSDK.
 * Cancelling quits the application. OpenBtn pairs a level with a button object for serialized
 * lists.
 */
using UnityEngine;

public class KoreanAgreenmentUI : MonoBehaviour
{
    public UIEventListener btn_CheckTotalTextLeft;
    public UIEventListener btn_CheckTotalTextRight;
    public UIEventListener btn_Agreen;
    public UIEventListener btn_Cancel;

    void Start()
    {
        btn_CheckTotalTextLeft.onClick += (GameObject go) => { Application.OpenURL("http://www.publisher.example:3890/terms"); };
        btn_CheckTotalTextRight.onClick += (GameObject go) => { Application.OpenURL("http://www.publisher.example:3890/privacy"); };
        btn_Agreen.onClick += (GameObject go) => { PlayerPrefs.SetInt("LicenseAgreed", 1); SKBonjour.InitPublishSDK(); };
        btn_Cancel.onClick += (GameObject go) =>  {Application.Quit(); };
    }
}

[System.Serializable]
public class OpenBtn 
{
    public int level;
    public GameObject btn;
}

/*
 * On start, clears chat records, disables UIManager, sets Game.IsGuider and gives the GUI camera a
 * solid-color clear.
 */
using UnityEngine;

public class GuiderController : MonoBehaviour 
{
    public GuiderFrame guiderFrame;

    void Start ()
	{
        GlobalTools.Instance.chatRecordList.Clear();
		UIManager.Instance.Enable = false;
		Game.Instance.IsGuider = true;
		UICamera.FindCameraForLayer(GameDefine.GUI_LAYER).camera.clearFlags = CameraClearFlags.SolidColor;
	}
}

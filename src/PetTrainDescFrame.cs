/*
 * Info window whose close button, wired on load, hides the top frame.
 */
using UnityEngine;

public class PetTrainDescFrame : IFrame
{
    public UIEventListener btn_Close;
    public override void OnLoad()
    {
        base.OnLoad();

        btn_Close.onClick += (GameObject go) => { CommonUIManager.Instance.HideTop(); };
    }
    
}

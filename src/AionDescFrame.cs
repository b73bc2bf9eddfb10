/*
 * Tower rules panel; OnLoad wires its close button to hide the topmost frame.
 */
using UnityEngine;

public class AionDescFrame : IFrame
{
    public UIEventListener btn_Close;

    public override void OnLoad()
    {
        base.OnLoad();

        this.btn_Close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideTop();
        };
    }
}

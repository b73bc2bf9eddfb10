/*
 * Shows the rules page, and its close button hides only the topmost UI through HideTop.
 */
using UnityEngine;

public class NorthernAmericaFaceBookDesFrame : IFrame
{
    public UIEventListener btn_Close;
    public override void OnLoad()
    {
        base.OnLoad();
        btn_Close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideTop();
        };
    }
}

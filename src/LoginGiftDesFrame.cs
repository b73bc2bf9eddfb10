/*
 * Shows the login gift description page; clicking its close button hides the topmost UI through
 * CommonUIManager.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 登陆赠送奖品说明页面
/// </summary>
public class LoginGiftDesFrame : IFrame
{
    public override void OnLoad()
    {
        base.OnLoad();
        btn_Close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideTop();
        };
    }

    public UIEventListener btn_Close;
}

/*
 * Guild war help panel whose only wired behaviour is a close button that hides the top frame.
 */
using UnityEngine;

public class GuildwarHlelpFrame : IFrame
{
    public UIEventListener btn_Close;
    public GameObject baseObj;
    public UILocalize loc_des;
    public GameObject desObj;
	public GameObject huntingRule;

    public override void OnLoad()
    {
        base.OnLoad();
        btn_Close.onClick += delegate(GameObject go) { CommonUIManager.Instance.HideTop(); };
    }
}

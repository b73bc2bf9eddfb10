using UnityEngine;

/// <summary>
/// Frame for ID_REFRESH_AVATAR_FRAME: the figure shown beside the bag while equipment is washed or
/// inlaid; the bag and storage slots check whether it is open.
/// </summary>
public class RefreshAvatarFrame : IFrame
{
    public UIEventListener btn_Close;

    public override void OnLoad()
    {
        base.OnLoad();
        btn_Close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideAll(false);
        };
    }
}

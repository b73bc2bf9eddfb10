using UnityEngine;

/// <summary>
/// 编辑公会宗旨 (ID_UP_GUILD_PURPOSE_FRAME, opened by the member list's btn_ModifyPurpose for an
/// officer): the text typed goes to the server as the guild's notice; the reply redraws it in
/// GuildMemberListFrame.RefreshPurpose.
/// </summary>
public class GuildPurposeFrame : IFrame
{
    public UIInput in_Purpose;
    public UIEventListener btn_OK;
    public UIEventListener btn_Close;

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active && GuildManager.Instance.GuildInfo != null)
        {
            in_Purpose.text = GuildManager.Instance.GuildInfo.m_announcement ?? string.Empty;
        }
    }

    void Awake()
    {
        btn_Close.onClick += (go) => { CommonUIManager.Instance.HideTop(); };
        btn_OK.onClick += (go) =>
        {
            CommonUIManager.Instance.HideTop();
            if (Game.Instance.NetWorkOk())
            {
                NetLogic.Instance.SendModilyGuildPurpose(in_Purpose.text.Trim());
            }
        };
    }
}

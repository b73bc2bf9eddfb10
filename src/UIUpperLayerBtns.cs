using UnityEngine;
using Lite.Guild;

/// <summary>
/// The guild member actions over the member list, hidden until Show opens them for the member
/// chosen (GuildManager.SelectMemberID), with the officer actions (promote, demote, hand over,
/// expel) only for an officer's post (not -1 or 0). Each action goes to the server for that
/// member's role.
/// </summary>
public class UIUpperLayerBtns : MonoBehaviour
{
    static UIUpperLayerBtns s_Instance;

    public GameObject[] go_OfficerBtns;
    public UIEventListener btn_Promotion;
    public UIEventListener btn_Demotion;
    public UIEventListener btn_MakeOver;
    public UIEventListener btn_KickOut;

    void Awake()
    {
        s_Instance = this;
        btn_Promotion.onClick += (go) => { Apply(m => NetLogic.Instance.SendPromotion(m.m_roleID)); };
        btn_Demotion.onClick += (go) => { Apply(m => NetLogic.Instance.SendDemotion(m.m_roleID)); };
        btn_MakeOver.onClick += (go) => { Apply(m => NetLogic.Instance.SendGuildTransfer(m.m_roleID, m.m_roleName)); };
        btn_KickOut.onClick += (go) => { Apply(m => NetLogic.Instance.SendExpelGuildMember(m.m_roleID)); };
        gameObject.SetActive(false);
    }

    public static void Show(int post)
    {
        if (null == s_Instance)
        {
            return;
        }
        s_Instance.gameObject.SetActive(true);
        bool officer = post != -1 && post != 0;
        foreach (GameObject go in s_Instance.go_OfficerBtns)
        {
            go.SetActive(officer);
        }
    }

    void Apply(System.Action<GuildMemberInfo> send)
    {
        GuildMemberInfo member;
        if (Game.Instance.NetWorkOk() && GuildManager.Instance.dic_GuildMemberList.TryGetValue(GuildManager.Instance.SelectMemberID, out member))
        {
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
            send(member);
        }
        gameObject.SetActive(false);
    }
}

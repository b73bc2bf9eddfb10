/*
 * Guild member list row. It shows name, level, duty, activity points and online state, and lets
 * the player bless another member. The row's long m_index doubles as the key into
 * GuildManager.dic_GuildMemberList: it goes to OnClickItem on tap and becomes SelectMemberID when
 * blessing. RefreshSelf reads everything from GuildmemberInfo and grays the text for offline
 * members.
 */
using UnityEngine;
using Lite.Guild;


//@brief 公会成员列表中list中的子项
//只负责显示，点击/放大等操作都直接使用封装在内部的按钮进行控制
public class UIGuildMemberItem : MonoBehaviour
{
    public UISprite spr_Bk;
    public int RoleID;
    public long m_index;
    /// <summary>
    /// The delegate takes a long so it can carry the member key in m_index.
    /// </summary>
    public delegate void IntDelegate(long i);
    public IntDelegate OnClickItem;
    public UIEventListener my;

    public GuildMemberInfo GuildmemberInfo;
    public UILabel lab_RoleNale;
    public UILabel lab_RoleLevel;
    public UILabel lab_RolePost;
    public UILabel lab_Contribution;
    public UILabel lab_OfflineTime;
    public UISprite spr_Icon;
    public UIEventListener btn_sendbless;

    public UISprite sp_duty;
    public UISprite sp_blessstat;

    // Use this for initialization
    void Start()
    {
        my.onClick += delegate(GameObject go)
        {
            if (OnClickItem != null)
            {
                OnClickItem(m_index);
            }
        };
        btn_sendbless.onClick += OnBless;
    }

    void OnBless(GameObject go)
    {
        // SelectMemberID is overwritten on every press, even when the checks below block the send.
        GuildManager.Instance.SelectMemberID = m_index;
        // Sends only with the network up, a key other than -1 that exists in dic_GuildMemberList,
        // and a member other than the logged-in role.
        if (Game.Instance.NetWorkOk()
             && GuildManager.Instance.SelectMemberID != -1
            && GuildManager.Instance.dic_GuildMemberList.ContainsKey(GuildManager.Instance.SelectMemberID)
            && GuildManager.Instance.dic_GuildMemberList[GuildManager.Instance.SelectMemberID].m_roleID != Hero.MyHero.RoleLoginData.RoleID)
        {
            // Runs the onShaLou callback with true, when one is set, before the request goes out.
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
            // Sends the current guild's ID and the selected member's role ID.
            NetLogic.Instance.SendGuildBlessing(GuildManager.Instance.GuildInfo.m_guildID, GuildManager.Instance.dic_GuildMemberList[GuildManager.Instance.SelectMemberID].m_roleID);
        }
    }

    public void RefreshSelf()
    {
        if (spr_Bk != null)
            spr_Bk.enabled = false;
        if (GuildmemberInfo != null)
        {
            lab_RoleNale.text = GuildmemberInfo.m_roleName;
            lab_RoleLevel.text = GuildmemberInfo.m_roleLevel.ToString();
            // Duty values other than these three leave the post label and duty sprite as they
            // were.
            switch ((GuildDutyType)GuildmemberInfo.m_duty)
            {
                case GuildDutyType.Mass ://群众
                    lab_RolePost.text = Localization.Localize("Masses");
                    sp_duty.enabled = false;
                    break;
                case GuildDutyType.VicePresident : //副会长
                    lab_RolePost.text = Localization.Localize("VicePresident");
                    sp_duty.enabled = true;
                    sp_duty.spriteName = "VicePresidentLabel";
                    break;
                case GuildDutyType.Chairman ://会长
                    lab_RolePost.text = Localization.Localize("Chairman");
                    sp_duty.enabled = true;
                    sp_duty.spriteName = "PresidentLabel";
                    break;
            }
            // The ZhuFu flag shows spr_Icon when true, and picks between the NoBlessing and
            // GiveBlessing sprites below.
            if (spr_Icon != null)
                spr_Icon.gameObject.SetActive(GuildmemberInfo.m_IsZhuFu);
            sp_blessstat.spriteName = GuildmemberInfo.m_IsZhuFu ?"NoBlessing":"GiveBlessing";
            // Offline text uses a mid grey, 128/255 on each channel, at full alpha.
            Color offlineColor = new Color(128f / 255f, 128f / 255f, 128f / 255f, 1);
            // The contribution label shows total activity points, not m_contribution.
            lab_Contribution.text = GuildmemberInfo.m_allActivePoint.ToString();
            // The stored time is parsed with the current culture and then printed as month/day
            // with invariant formatting. A time on 5 March prints "03/05". A string that fails to
            // parse throws here.
            lab_OfflineTime.text = GuildmemberInfo.m_isOnline ? Localization.Localize("OnLine") : System.DateTime.Parse(GuildmemberInfo.m_offlineTime).ToString("MM/dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            lab_RoleNale.color = GuildmemberInfo.m_isOnline ? Color.green : offlineColor;
            lab_Contribution.color = GuildmemberInfo.m_isOnline ? Color.green : offlineColor;
            lab_OfflineTime.color = GuildmemberInfo.m_isOnline ? Color.green : offlineColor;
            lab_RoleLevel.color = GuildmemberInfo.m_isOnline ? Color.green : offlineColor;
            lab_RolePost.color = GuildmemberInfo.m_isOnline ? Color.green : offlineColor;
            // Hides the bless button on the hero's own row.
            btn_sendbless.gameObject.SetActive(!(GuildmemberInfo.m_roleID == Hero.MyHero.RoleId));
        }
    }

    void OnDestroy()
    {
        if (OnClickItem != null)
        {
            OnClickItem = null;
        }
    }
}

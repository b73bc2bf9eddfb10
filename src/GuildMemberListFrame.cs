/*
 * Shows the player's guild. Header labels are filled from GuildManager.Instance.GuildInfo and
 * GuildConfig, and a column of member rows is cloned from the item template. Each activation
 * clears the labels and the selection, rebuilds every row through Init from dic_GuildMemberList,
 * then refills the labels. Rows are kept in dic by member ID so the Refresh methods can redraw one
 * row after the manager's data changes. OnClickItem records the chosen member in
 * GuildManager.Instance.SelectMemberID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Lite.Guild;

public class GuildMemberListFrame : IFrame
{
    public static GuildMemberListFrame Instance;

    public UIGuildMemberItem item;
    public UIUpperLayerBtns m_UIUpperLayerBtns;

    public UIEventListener btn_apply;
    public UIEventListener btn_Blessing;
    public UIEventListener btn_Char;
    public UIEventListener btn_Donate;
    public UIEventListener btn_Exit;
    public UIEventListener btn_ModifyPurpose;
    public UILabel lab_name;
    public UILabel lab_id;
    public UILabel lab_level;
    public UILabel lab_num;
    public UILabel lab_chairmanname;
    public UILabel lab_money;
    public UILabel lab_exp;
    public UILabel lab_Remake;
    public UISlider exp;
    /// <summary>
    /// Live row clones keyed by m_memberID; Init destroys and replaces all of them, and the
    /// single-row refresh methods look rows up here.
    /// </summary>
    Dictionary<long, UIGuildMemberItem> dic = new Dictionary<long, UIGuildMemberItem>();

    void Awake()
    {
        Instance = this;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        // Selection and labels are reset on deactivation as well as activation, so a hidden frame
        // keeps no old guild text or selected member.
        GuildManager.Instance.SelectMemberID = -1;
        lab_name.text = string.Empty;
        lab_id.text = string.Empty;
        lab_level.text = string.Empty;
        lab_num.text = string.Empty;
        lab_chairmanname.text = string.Empty;
        lab_money.text = string.Empty;
        lab_exp.text = string.Empty;
        lab_Remake.text = string.Empty;
        exp.sliderValue = 0f;
        if (active)
        {
            Init(GuildManager.Instance.dic_GuildMemberList);
            // SetLabelValue runs after Init, so its m_addPeople count replaces the dictionary
            // count that Init writes into lab_num.
            SetLabelValue();
            if (GlobalTools.Instance.onShaLou != null)
            {
                // Passes false, the counterpart of the true passed just before the blessing
                // request.
                GlobalTools.Instance.onShaLou(false);
            }
        }
    }

    void Start()
    {
        btn_apply.onClick += OnClickBtnApply;
        btn_ModifyPurpose.onClick += OnClickBtnModifyPurpose;
        btn_Donate.onClick += OnClickBtnDonate;
        btn_Exit.onClick += OnClickBtnExit;
        btn_Char.onClick += (go) =>
        {
            // The flag is set before ShowUI, so it is already true when the social frame is shown.
            GuildManager.Instance.IsGuildChat = true;
           CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SOCIAL_FRAME);
        };
        btn_Blessing.onClick += OnClickBtnBlessing;
        SetLabelValue();
        //获取联盟聊天记录
        if (GuildManager.Instance.diclist == null)
        {
            // Chat records are requested only while GuildManager.Instance.diclist is still null
            // and the network is up; otherwise nothing is sent.
            if (Game.Instance.NetWorkOk())
            {
                 NetLogic.Instance.SendGetGuildChatReocrd(Hero.MyHero.RoleLoginData.guildID);
            }
        }
    }

    public void SetLabelValue()
    {
        if (GuildManager.Instance.GuildInfo != null)
        {
            Lite.Manager.GuildInfo guildInfo = GuildManager.Instance.GuildInfo;
            lab_id.text = guildInfo.m_guildID.ToString();
            lab_name.text = guildInfo.m_guildName;
            // The level from GetGuildLevel indexes GuildConfig.dic for both the member capacity
            // and the experience needed, so that level must exist in the config or the lookup
            // throws.
            lab_level.text = GuildManager.Instance.GetGuildLevel(GuildManager.Instance.GuildInfo.m_guildID).ToString();
            lab_num.text = guildInfo.m_addPeople.ToString() + "/" + GuildConfig.dic[(GuildManager.Instance.GetGuildLevel(GuildManager.Instance.GuildInfo.m_guildID))].Guildpeople.ToString();
            lab_chairmanname.text = guildInfo.m_guildChairman;
            lab_money.text = guildInfo.m_guildGold.ToString();
            lab_exp.text = guildInfo.m_guildExp.ToString() + "/" + GuildConfig.dic[(GuildManager.Instance.GetGuildLevel(GuildManager.Instance.GuildInfo.m_guildID))].GuildExp.ToString();
            lab_Remake.text = guildInfo.m_announcement;
            // The float cast avoids integer division: 300 experience against a GuildExp of 1200
            // gives a slider value of 0.25.
            exp.sliderValue = guildInfo.m_guildExp / (float)(GuildConfig.dic[(GuildManager.Instance.GetGuildLevel(GuildManager.Instance.GuildInfo.m_guildID))].GuildExp);
        }
    }

    //生成联盟成员列表
    public void Init(Dictionary<long, GuildMemberInfo> list_GuildMember)
    {
        // The selection is cleared and all old clones are destroyed before rebuilding, so no row
        // from a previous member list survives.
        GuildManager.Instance.SortGuildMember();
        GuildManager.Instance.SelectMemberID = -1;
        foreach (UIGuildMemberItem item in dic.Values)
        {
            GameObject.Destroy(item.gameObject);
        }
        dic.Clear();
        // j counts row steps below the template. Your own online row takes offset 0, so other rows
        // start one step, 68 units, lower.
        int j = 1;
        foreach (GuildMemberInfo memberInfo in list_GuildMember.Values)
        {
            UIGuildMemberItem temp;

            // The first pass lays out online members only: your own row goes at the template
            // position, and each other online member goes 68 units further down.
            if (memberInfo.m_isOnline && memberInfo.m_roleID == Hero.MyHero.RoleId)
            {
                temp = UnityEngine.Object.Instantiate(item) as UIGuildMemberItem;
                temp.transform.parent = item.transform.parent;
                temp.transform.localScale = new Vector3(1f, 1f, 1f);
                temp.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, item.transform.localPosition.z);
                temp.GuildmemberInfo = memberInfo;
                temp.RefreshSelf();
                temp.spr_Bk.enabled = false;
                temp.m_index = memberInfo.m_memberID;
                temp.OnClickItem += OnClickItem;
                dic.Add(memberInfo.m_memberID, temp);
            }
            else if (memberInfo.m_isOnline && memberInfo.m_roleID != Hero.MyHero.RoleId)
            {
                temp = UnityEngine.Object.Instantiate(item) as UIGuildMemberItem;
                temp.transform.parent = item.transform.parent;
                temp.transform.localScale = new Vector3(1f, 1f, 1f);
                temp.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y - (j * 68), item.transform.localPosition.z);
                temp.GuildmemberInfo = memberInfo;
                temp.RefreshSelf();
                temp.spr_Bk.enabled = false;
                temp.m_index = memberInfo.m_memberID;
                temp.OnClickItem += OnClickItem;
                dic.Add(memberInfo.m_memberID, temp);
                j++;
            }
        }
        // The second pass appends offline members after all online ones and continues j. Your own
        // row lands here if you are offline, leaving offset 0 empty. For example, you online, two
        // others online and one offline give y offsets 0, -68, -136 and -204.
        foreach (GuildMemberInfo memberInfo in list_GuildMember.Values)
        {
            UIGuildMemberItem temp;

            if (!memberInfo.m_isOnline)
            {
                temp = UnityEngine.Object.Instantiate(item) as UIGuildMemberItem;
                temp.transform.parent = item.transform.parent;
                temp.transform.localScale = new Vector3(1f, 1f, 1f);
                temp.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y - (j * 68), item.transform.localPosition.z);
                temp.GuildmemberInfo = memberInfo;
                temp.RefreshSelf();
                temp.spr_Bk.enabled = false;
                temp.m_index = memberInfo.m_memberID;
                temp.OnClickItem += OnClickItem;
                // dic.Add throws if two members share an m_memberID.
                dic.Add(memberInfo.m_memberID, temp);
                j++;
            }
        }
        // Shows the size of the passed dictionary against the Guildpeople capacity for the guild's
        // level.
        lab_num.text = list_GuildMember.Count.ToString() + "/" + GuildConfig.dic[(GuildManager.Instance.GetGuildLevel(GuildManager.Instance.GuildInfo.m_guildID))].Guildpeople.ToString();
    }

    //代表某个联盟成员被点击
    void OnClickItem(Int64 index)
    {
        // index is a member ID, because each row's m_index is set to its m_memberID; all
        // highlights are cleared before the matching row is lit.
        RefreshItemSelectStatus();
        foreach (UIGuildMemberItem item in dic.Values)
        {
            if (index == item.GuildmemberInfo.m_memberID)
            {
                item.spr_Bk.enabled = (index == item.GuildmemberInfo.m_memberID);
                // The upper-layer button panel, given your own post, appears only when another
                // member is clicked; the selected ID is stored in either case.
                if (item.GuildmemberInfo.m_roleID != Hero.MyHero.RoleId)
                {
                    UIUpperLayerBtns.Show(GuildManager.Instance.GetMemberPost(Hero.MyHero.RoleLoginData.RoleID));
                }
                GuildManager.Instance.SelectMemberID = index;
                break;
            }
        }
    }

    void RefreshItemSelectStatus()
    {
        foreach (UIGuildMemberItem item in dic.Values)
        {
            item.spr_Bk.enabled = false;
        }
    }

    //刷新一个成员的贡献值
    public void RefershItemContribution(Int64 MemberID)
    {
        // Redraws only when both the row and the manager's entry exist; otherwise the call does
        // nothing.
        if (dic.ContainsKey(MemberID))
        {
            if (GuildManager.Instance.dic_GuildMemberList.ContainsKey(MemberID))
            {
                dic[MemberID].GuildmemberInfo = GuildManager.Instance.dic_GuildMemberList[MemberID];
                dic[MemberID].RefreshSelf();
            }
        }
    }

    //刷新玩家的活跃度
    public void RefreshPlayerActive(int num)
    {
        foreach (GuildMemberInfo item in GuildManager.Instance.dic_GuildMemberList.Values)
        {
            if (item.m_roleID == Hero.MyHero.RoleId)
            {
                // Adds num to both the total and the daily active points on your own entry in
                // dic_GuildMemberList, then redraws that row if it is shown; the loop stops at the
                // first match.
                item.m_allActivePoint += num;
                item.m_dayActivePoint += num;
                if (dic.ContainsKey(item.m_memberID))
                {
                    dic[item.m_memberID].GuildmemberInfo = item;
                    dic[item.m_memberID].RefreshSelf();
                }
                break;
            }
        }
    }

    //刷新玩家祝圣状态
    public void RefershItemBlessingState(Int64 memberID)
    {
        if (dic.ContainsKey(memberID))
        {
            if (GuildManager.Instance.dic_GuildMemberList.ContainsKey(memberID))
            {
                dic[memberID].GuildmemberInfo = GuildManager.Instance.dic_GuildMemberList[memberID];
                dic[memberID].RefreshSelf();
            }
        }
    }

    void OnClickBtnModifyPurpose(GameObject go)
    {
        // Posts -1 and 0 are refused with the NoModilyRight effect, and any other post opens the
        // purpose editor; OnClickBtnApply applies the same check to the join-condition frame.
        if (GuildManager.Instance.GetMemberPost(Hero.MyHero.RoleLoginData.RoleID) != -1 && GuildManager.Instance.GetMemberPost(Hero.MyHero.RoleLoginData.RoleID) != 0)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_UP_GUILD_PURPOSE_FRAME);
        }
        else
        {
            UIFontEffectManager.AddFontEffect("NoModilyRight");
        }
    }

    void OnClickBtnApply(GameObject go)
    {
        if (GuildManager.Instance.GetMemberPost(Hero.MyHero.RoleLoginData.RoleID) != -1 && GuildManager.Instance.GetMemberPost(Hero.MyHero.RoleLoginData.RoleID) != 0)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_UP_JOIN_GUILD_COND_FRAME);
        }
        else
        {
            UIFontEffectManager.AddFontEffect("NoModilyRight");
        }
    }

    void OnClickBtnDonate(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GUILD_DONATE_FRAME);
    }

    void OnClickBtnExit(GameObject go)
    {
        // Leaving is confirmed through an OK/cancel box whose OK callback calls ExitGuild; when
        // IsExitGuild is false, only the TransferGuild effect is shown.
        if (GuildManager.Instance.IsExitGuild())
        {
            MessageBox.Show("tip", "ExitUnionTip", null, null, OnOKCallBack, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL);
        }
        else
        {
            UIFontEffectManager.AddFontEffect("TransferGuild");
        }
    }

    void OnOKCallBack(object[] args) 
    {
        GuildManager.Instance.ExitGuild();
    }

    public void RefreshPurpose(string temp)
    {
        lab_Remake.text = temp;
        UIFontEffectManager.AddFontEffect("ModilyPurposeSucceed");
    }

    //请求祝圣
    void OnClickBtnBlessing(GameObject go)
    {
        // The request is sent only while you have a guild (guildID not -1) and the network is up,
        // with onShaLou(true) called first; otherwise the click does nothing.
        if (Hero.MyHero.RoleLoginData.guildID != -1)
        {
            if (Game.Instance.NetWorkOk())
            {
                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou(true);
                }
                NetLogic.Instance.SendGetBlessing();
            }
        }
    }
}

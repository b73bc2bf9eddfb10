/*
 * Guild combat screen. Each activation fills the player's name, level, icon, personal score, win
 * streak, streak bonus and remaining fights from GuildManager and SceneDefine coefficients. It
 * then fills the member slots and the fight history list. The static my field exposes the latest
 * instance, so other code can call RefreshRoleItem or RefreshLost when data changes. The clear
 * button confirms a cost before requesting that the lost-combat count be cleared, and refresh asks
 * GuildManager to reload the PK list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GuildCombatFrame : IFrame 
{
    /// <summary>
    /// Set in Awake; holds the most recently awakened frame.
    /// </summary>
    public static GuildCombatFrame my;
    public UIEventListener btn_close;
    public UIEventListener btn_Refresh;
    public UIEventListener btn_Clear;

    public UISprite sp_icon;
    public UILabel lb_RoleName;
    public UILabel lb_PersonalScore;
    public UILabel lb_Reward;
    public UILabel lb_Wins;
    public UILabel lb_CombatTimes;

    public UIGuildCombatInfo m_info;
    public UIGuildCombatSlot[] Slot;

    public UIGuildCombatInfo m_UIGuildCombatInfo;
    public UIPanel m_WarInfo_Content;

    /// <summary>
    /// History rows cloned so far from m_UIGuildCombatInfo; later refreshes reuse or hide them and
    /// never destroy them.
    /// </summary>
    List<UIGuildCombatInfo> list = new List<UIGuildCombatInfo>();

    void Awake()
    {
        my = this;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active == true)
        {
            this.RefreshFrame();
        }
    }

    void Start()
    {
        btn_close.onClick += (GameObject go) =>
        {
            CommonUIManager.Instance.HideAll(false);
        };

        btn_Clear.onClick += OnBtnClear;
        btn_Refresh.onClick += OnBtnRefresh;
    }

    private void OnBtnClear(GameObject go)
    {
        // -1 means there is nothing to clear, so no dialog appears.
        if (GuildManager.Instance.recoverWinCount == -1)
        {
            return;
        }

        // The count is capped at 10 and written back, so counts 1 to 10 read coefficient indices 0
        // to 9; a count of 12 becomes 10 and reads index 9.
        if (GuildManager.Instance.recoverWinCount > 10)
        {
            GuildManager.Instance.recoverWinCount = 10;
        }
        int scoreCost = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildCombat_ClearCombatCount, GuildManager.Instance.recoverWinCount - 1);

        // The dialog shows the computed cost, and only its OK callback sends the clear request.
        MessageBox.Show("tip", "ClearCombatLostRecord", new string[1] { scoreCost.ToString() }, null, OnOkBlack, null);
    }

    private void OnOkBlack(object[] args)
    {
        GuildManager.Instance.ApplyClearLostCombatCount();
    }

    private void OnBtnRefresh(GameObject go)
    {
        GuildManager.Instance.ApplyRefreshGuildPKListFrame();
    }

    private void RefreshFrame()
    {
        this.lb_RoleName.text = Hero.MyHero.RoleLoginData.Name + "   lv." + Hero.MyHero.Level.ToString();
        this.lb_PersonalScore.text = string.Format(Localization.Localize("PersonalScore"), GuildManager.Instance.m_nMyPKScore.ToString());
        // The bonus reads coefficient (streak - 1), with the streak capped at 10, and shows it as
        // a percentage: 3 wins read index 2, and a coefficient of 0.5 displays 50%.
        if (GuildManager.Instance.m_StraightTimes > 0)
        {
            int level=GuildManager.Instance.m_StraightTimes;
            if (GuildManager.Instance.m_StraightTimes > 10)
            {
                level = 10;
            }
            this.lb_Reward.text = string.Format(Localization.Localize("WinsAward"), (SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildCombat_LianShenFen, level - 1) * 100f) +"%");
        }
    else
    {
            this.lb_Reward.text = string.Format(Localization.Localize("WinsAward"), "0");
        }
        this.lb_Wins.text = GuildManager.Instance.m_StraightTimes.ToString();
        // Fights left are the configured total at coefficient 0 minus the fights already used.
        int num = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildCombatTime, 0) - GuildManager.Instance.m_GuildCombatTime;
        this.lb_CombatTimes.text = num.ToString();
        // The clear button appears only when bIsVictoryBreak is 1.
        btn_Clear.gameObject.SetActive(GuildManager.Instance.bIsVictoryBreak == 1 ? true : false);
        string spName = Hero.MyHero.IconName;
        if (this.sp_icon.spriteName != spName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(spName, OnIconLoaded);
        }

        this.RefreshRoleItem();
        this.SetCombatHistory();
    }

    /// <summary>
    /// Slots are filled in order and the rest hidden; the member count must not exceed Slot.Length.
    /// </summary>
    public void RefreshRoleItem()
    {
        int i = 0;
        for (; i < GuildManager.Instance.m_GuildCombatMemberInfo.Count; i++)
        {
            this.Slot[i].gameObject.SetActive(true);
            this.Slot[i].m_info = GuildManager.Instance.m_GuildCombatMemberInfo[i];
            this.Slot[i].RefreshSelf();
        }
        for (; i < this.Slot.Length; i++)
        {
            this.Slot[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Repeats the streak, fights-left, bonus and clear-button part of RefreshFrame without
    /// touching slots, icon or history.
    /// </summary>
    public void RefreshLost()
    {
        this.lb_Wins.text = GuildManager.Instance.m_StraightTimes.ToString();
        int num = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildCombatTime, 0) - GuildManager.Instance.m_GuildCombatTime;
        this.lb_CombatTimes.text = num.ToString();
        if (GuildManager.Instance.m_StraightTimes > 0)
        {
            int level=GuildManager.Instance.m_StraightTimes;
            if (GuildManager.Instance.m_StraightTimes > 10)
            {
                level = 10;
            }
            this.lb_Reward.text = string.Format(Localization.Localize("WinsAward"), (float)(SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildCombat_LianShenFen, level - 1) * 100f) + "%");
        }
        else
        {
            this.lb_Reward.text = string.Format(Localization.Localize("WinsAward"), "0");
        }
        btn_Clear.gameObject.SetActive(GuildManager.Instance.bIsVictoryBreak == 1 ? true : false);
    }

    /// <summary>
    /// Rows list the PK entries newest first: row i shows entry Count-1-i, so with 3 entries row 0
    /// shows entry 2.
    /// </summary>
    private void SetCombatHistory()
    {
        // Starts a spring toward y -82; the method ends by snapping the panel to y -90 with a
        // fixed clip range, which resets the scroll on every refresh.
        SpringPanel.Begin(m_WarInfo_Content.gameObject, new Vector3(0, -82, 0), 13);
        // When more rows exist than entries, the extras are hidden; otherwise every existing row
        // is reused and the shortfall is cloned.
        if (list.Count > GuildManager.Instance.m_GuildPKList.Count)
        {
            for (int i = 0; i < GuildManager.Instance.m_GuildPKList.Count; ++i)
            {
                list[i].gameObject.SetActive(true);
                list[i].info = GuildManager.Instance.m_GuildPKList[GuildManager.Instance.m_GuildPKList.Count - 1 - i];
                list[i].Refresh();
            }

            for (int i = GuildManager.Instance.m_GuildPKList.Count; i < list.Count; ++i)
            {
                list[i].gameObject.SetActive(false);
            }
        }
        else 
        {
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].gameObject.SetActive(true);
                list[i].info = GuildManager.Instance.m_GuildPKList[GuildManager.Instance.m_GuildPKList.Count - 1 - i];
                list[i].Refresh();
            }

            for (int i = list.Count; i < GuildManager.Instance.m_GuildPKList.Count; ++i)
            {
                UIGuildCombatInfo go = GameObject.Instantiate(m_UIGuildCombatInfo) as UIGuildCombatInfo;
                go.transform.parent = m_UIGuildCombatInfo.transform.parent;
                go.transform.localScale = new Vector3(1, 1, 1);
                // Cloned rows sit beside the template and step 65 units down per index, so row 4
                // sits 260 below the template.
                go.transform.localPosition = new Vector3(m_UIGuildCombatInfo.transform.localPosition.x, m_UIGuildCombatInfo.transform.localPosition.y - i * 65, m_UIGuildCombatInfo.transform.localPosition.z);
                go.info = GuildManager.Instance.m_GuildPKList[GuildManager.Instance.m_GuildPKList.Count - 1 - i];
                go.gameObject.SetActive(true);
                list.Add(go);
            }
        }
        m_WarInfo_Content.transform.localPosition = new Vector3(0, -90, 0);
        m_WarInfo_Content.clipRange = new Vector4(1, -45, 370, 270);
    }
    /// <summary>
    /// Callback from the atlas lookup; sets both atlas and sprite together.
    /// </summary>
    private void OnIconLoaded(UIAtlas atlas, string spName)
    {
        this.sp_icon.atlas = atlas;
        this.sp_icon.spriteName = spName;
    }
}

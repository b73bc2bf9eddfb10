/*
 * Keeps one shared manager that copies the hero's guild skill and title dictionaries into lists
 * and serves them to the UI six entries per page, with SkillType choosing which list is paged. Set
 * SkillType before paging, and call Init before either, because paging reads the lists but never
 * fills them. The Apply methods send requests through NetLogic and turn on the onShaLou indicator.
 * OnGameEventHander applies the reported open, upgrade or contribution change to the role data and
 * the lists, re-initializes GuildSkillFrame and turns the indicator off. The menu frame calls Init
 * on activation and switches tabs, and the tooltip reads skill entries straight from the role
 * data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 行会技能管理
/// </summary>
public class GuildSkillManager
{
    /// <summary>
    /// Backing field for the lazily created shared instance that every caller reaches through
    /// MyGuildSkillManager.
    /// </summary>
    private static GuildSkillManager m_GuildSkillManager;

    /// <summary>
    /// The first read creates the manager, which also subscribes it to game events in the
    /// constructor; assigning null makes the next read build a new one.
    /// </summary>
    public static GuildSkillManager MyGuildSkillManager
    {
        get
        {
            if (m_GuildSkillManager == null)
            {
                m_GuildSkillManager = new GuildSkillManager();
            }
            return m_GuildSkillManager;
        }
        set
        {
            m_GuildSkillManager = value;
        }
    }

    /// <summary>
    /// Rebuilds the three source lists from the role data in dictionary enumeration order. When
    /// role data is not loaded it returns early and leaves the previous lists untouched. It does
    /// not refill the current page lists; setting m_CurrentPage or calling SetPage does that.
    /// </summary>
    public void Init()
    {
        if (Hero.MyHero.myRoleData == null)
        {
            return;
        }

        // Clearing first keeps repeated activations from appending duplicates.
        m_PersonalItems.Clear();
        m_OpenItems.Clear();
        m_TitleItems.Clear();

        foreach (GuildPersonalSkill item in Hero.MyHero.myRoleData.m_GuildTrainning.Values)
        {
            m_PersonalItems.Add(item);
        }
        foreach (GuildPersonalSkill item in Hero.MyHero.myRoleData.m_GuildOpenSkill.Values)
        {
            m_OpenItems.Add(item);
        }
        foreach (GuildTitle item in Hero.MyHero.myRoleData.m_GuildTitle.Values)
        {
            m_TitleItems.Add(item);
        }
    }

    public GuildSkillManager()
    {
        // Because of this subscription, guild events reach OnGameEventHander as soon as the
        // singleton is first read.
        Game.Instance.onGameEvent += OnGameEventHander;
    }

    public List<GuildPersonalSkill> m_PersonalItems = new List<GuildPersonalSkill>();      //个人技能
    public List<GuildPersonalSkill> m_OpenItems = new List<GuildPersonalSkill>();          //公共技能
    public List<GuildTitle> m_TitleItems = new List<GuildTitle>();          //称号技能
    /// <summary>
    /// Holds up to six entries of m_PersonalItems or m_OpenItems for page nItemPage, refilled by
    /// UpdateCurPageItems.
    /// </summary>
    public List<GuildPersonalSkill> m_CurrentPageItems = new List<GuildPersonalSkill>();
    /// <summary>
    /// The same slice for titles, filled only while SkillType is titleSkill.
    /// </summary>
    public List<GuildTitle> m_CurrentPageTitleItems = new List<GuildTitle>();


    /// <summary>
    /// Chooses which source list UpdateCurPageItems and m_nPageNum work on.
    /// </summary>
    private GuildSkillType m_SkillType;
    public GuildSkillType SkillType
    {
        get
        {
            return m_SkillType;
        }
        set
        {
            m_SkillType = value;
        }
    }

    private int m_nCurrentPage = 0;
    /// <summary>
    /// Zero-based index of the displayed page within the list chosen by SkillType.
    /// </summary>
    public int nItemPage = 0;      // 当前显示

    public int m_CurrentPage
    {
        get
        {
            return m_nCurrentPage;
        }
        set
        {
            // Any assigned value resets the visible page to 0 and reloads it, so assigning here
            // always returns to the first page.
            m_nCurrentPage = value;
            nItemPage = 0;
            UpdateCurPageItems(nItemPage);
        }
    }

    /// <summary>
    /// 更新当前页
    /// </summary>
    /// <param name="nPage"></param>
    private void UpdateCurPageItems(int nPage = 0)
    {
        // The first item index is the page times six, so page 2 starts at item 12.
        int nID = nPage * 6;
        switch (SkillType)
        {
            case GuildSkillType.oneSkill:
                m_CurrentPageItems.Clear();
                // Example: 14 personal items give CeilToInt(14/6f) = 3 pages; page 2 adds items 12
                // and 13, and the remaining four loop passes add nothing.
                int nPagenum = Mathf.CeilToInt(m_PersonalItems.Count / 6f);
                // A page above the count returns after the clear, which leaves the page list
                // empty.
                if (nPage > nPagenum)
                {
                    return;
                }
                for (int i = 0; i < 6; i++)
                {
                    if (nID < m_PersonalItems.Count)
                    {
                        m_CurrentPageItems.Add(m_PersonalItems[nID]);
                    }
                    nID++;
                }
                break;
                
                case GuildSkillType.allSkill:
                m_CurrentPageItems.Clear();
                 nPagenum = Mathf.CeilToInt(m_OpenItems.Count / 6f);
                if (nPage > nPagenum)
                {
                    return;
                }
                for (int i = 0; i < 6; i++)
                {
                    if (nID < m_OpenItems.Count)
                    {
                        m_CurrentPageItems.Add(m_OpenItems[nID]);
                    }
                    nID++;
                }
                break;

                case GuildSkillType.titleSkill:
                // Title pages go to their own list, so the skill page list keeps its previous
                // contents here.
                m_CurrentPageTitleItems.Clear();
                nPagenum = Mathf.CeilToInt(m_TitleItems.Count / 6f);
                if (nPage > nPagenum)
                {
                    return;
                }
                for (int i = 0; i < 6; i++)
                {
                    if (nID < m_TitleItems.Count)
                    {
                        m_CurrentPageTitleItems.Add(m_TitleItems[nID]);
                    }
                    nID++;
                }
                break;
            default:
                break;

        }
        
    }

    /// <summary>
    /// 获取页数
    /// </summary>
    public int m_nPageNum
    {
        get
        {
            // The page count is the item count divided by six, rounded up: 0 items give 0 pages, 6
            // give 1, and 7 give 2. An unlisted type gives 0.
            switch (SkillType)
            {
                case GuildSkillType.oneSkill:
                    return Mathf.CeilToInt(m_PersonalItems.Count / 6f);

                case GuildSkillType.allSkill:
                    return Mathf.CeilToInt(m_OpenItems.Count / 6f);

                case GuildSkillType.titleSkill:
                    return Mathf.CeilToInt(m_TitleItems.Count / 6f);
                default:
                    break;

            }
            return 0;
        }
    }

    /// <summary>
    /// 设置当前显示页
    /// </summary>
    /// <param name="nPage"></param>
    public void SetPage(int nPage)
    {
        int nTotals = m_nPageNum;
        // A page at or past the total is ignored and the current page stays.
        if (nPage >= nTotals)     // 超过总页
        {
            return;
        }
        nItemPage = nPage;
        UpdateCurPageItems(nItemPage);
    }

    /// <summary>
    /// 下一页
    /// </summary>
    public void NextPage()
    {
        int nTotals = m_nPageNum;
        // With 3 pages and nItemPage 2, the check 2 + 1 >= 3 stops the call. With 0 pages, every
        // call returns here.
        if (nItemPage + 1 >= nTotals)        // 当前是最后一页
        {
            return;
        }

        nItemPage++;
        UpdateCurPageItems(nItemPage);
    }

    /// <summary>
    /// 上一页
    /// </summary>
    public void PrevPage()
    {
        // Page 0 is the lower bound, so at the first page the call changes nothing.
        if (nItemPage <= 0)        // 当前已经是第一页
        {
            return;
        }

        nItemPage--;
        UpdateCurPageItems(nItemPage);
    }

    /// <summary>
    /// 开启技能
    /// </summary>
    /// <param name="SkillID"></param>
    /// <param name="m_GuildSkillType"></param>
    public void ApplyOpenGuildSkill(int SkillID, GuildSkillType m_GuildSkillType)
    {
        // The request and the indicator happen only when the network check passes. Otherwise the
        // call does nothing. OnGameEventHander later calls onShaLou(false).
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.OpenGuildSkill(SkillID, m_GuildSkillType);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
        return;
    }

    public void ApplyUpSkillLevel(int SkillID, GuildSkillType m_GuildSkillType)
    {
        // Follows the same pattern as ApplyOpenGuildSkill, but asks for a level upgrade. The
        // handler's UpLevelSkill case applies the level that the event reports.
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.UpGuildSkillLevel(SkillID, m_GuildSkillType);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
        return;
    }
    //获取个人行会技能加成
    public List<ExtraAttr> GuildPersonalAttr()
    {
        // Builds a new list on each call, with one entry per key of m_GuildTrainning. AttrType is
        // cast to ItemAddAttr and AttrNum to int. A null dictionary gives an empty list.
        List<ExtraAttr> m_ListExtraAtt = new List<ExtraAttr>();
        if (Hero.MyHero.myRoleData.m_GuildTrainning != null)
        {
            foreach (int key in Hero.MyHero.myRoleData.m_GuildTrainning.Keys)
            {
                ExtraAttr ExtraAttr = new ExtraAttr();
                ExtraAttr.m_Index = (ItemAddAttr)Hero.MyHero.myRoleData.m_GuildTrainning[key].AttrType;
                ExtraAttr.m_Attr = (int)Hero.MyHero.myRoleData.m_GuildTrainning[key].AttrNum;
                m_ListExtraAtt.Add(ExtraAttr);
            }
        }
        return m_ListExtraAtt;
    }
    //获取个人行会技能加成数值
    public int GetGuildPersonalAttrData(ItemAddAttr nIndex)
    {
        int nTemp = 0;
        // Sums m_Attr over every entry whose m_Index matches. For example, two skills giving 5 and
        // 8 to the same attribute return 13, and no match returns 0.
        List<ExtraAttr> m_ListExtraAtt = GuildPersonalAttr();
        if (m_ListExtraAtt != null)
        {
            foreach (ExtraAttr item in m_ListExtraAtt)
            {
                if (item.m_Index == nIndex)
                    nTemp += item.m_Attr;
            }
        }
        return nTemp;
    }
    /// <summary>
    /// 避免掉线而产生废书 时间到了自动删除()
    /// </summary>
    /// <param name="SkillID"></param>
    public void ApplyGuildSkillTimeEnd(int SkillID)
    {
        // Sends the time-end request under the same network check and busy indicator as the other
        // requests.
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GuildSkillTimeEnd(SkillID);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
        return;
    }
    /// <summary>
    /// Writes the opened flag and level into both the role data dictionary and the first list entry
    /// with that id, so a page rebuilt from the lists shows the new state. IDs not in the
    /// dictionary, and the titleSkill type, are ignored.
    /// </summary>
    void SetPersonalSkill(int SkillID, GuildSkillType m_Type, int nLevel)
    {
        if (m_Type == GuildSkillType.oneSkill)
        {
            if (Hero.MyHero.myRoleData.m_GuildTrainning.ContainsKey(SkillID))
            {
                Hero.MyHero.myRoleData.m_GuildTrainning[SkillID].m_bOpened = true;
                Hero.MyHero.myRoleData.m_GuildTrainning[SkillID].Level = nLevel;
                foreach (var item in m_PersonalItems)
                {
                    if (item.id == SkillID)
                    {
                        item.m_bOpened = true;
                        item.Level = nLevel;
                        break;
                    }
                }
            }
        }
        else if (m_Type == GuildSkillType.allSkill)
        {
            if (Hero.MyHero.myRoleData.m_GuildOpenSkill.ContainsKey(SkillID))
            {
                Hero.MyHero.myRoleData.m_GuildOpenSkill[SkillID].m_bOpened = true;
                Hero.MyHero.myRoleData.m_GuildOpenSkill[SkillID].Level = nLevel;
                foreach (var item in m_OpenItems)
                {
                    if (item.id == SkillID)
                    {
                        item.m_bOpened = true;
                        item.Level = nLevel;
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Replaces each title list entry with the role data entry stored under its id, so every listed
    /// id must be present in m_GuildTitle.
    /// </summary>
    void SetGuildTitle(int SkillID)
    {
        for (int i = 0; i < m_TitleItems.Count; ++i)
        {
            m_TitleItems[i] = Hero.MyHero.myRoleData.m_GuildTitle[m_TitleItems[i].id];
        }
    }

    #region GameEvent

    /// <summary>
    /// Expected payload: args[0] is the guild event kind, args[1] is the skill ID or contribution,
    /// args[2] is the skill type, and args[3] is the new level for upgrades.
    /// </summary>
    public void OnGameEventHander(GameEventArgs args)
    {
        GameETypes type = args.Type;
        switch (type)
        {
            case GameETypes.Guild_Skills:
                // Unboxing requires args[0] and args[2] boxed as byte and args[1] and args[3]
                // boxed as int. Any other boxed type throws InvalidCastException.
                Lite.Guild.GuildEventEnum eveType = (Lite.Guild.GuildEventEnum)((byte)args.args[0]);
                switch (eveType)
                {
                    case Lite.Guild.GuildEventEnum.OpenSkill:
                        {
                            int SkillID = (int)args.args[1];
                            // Opening records level 0.
                            SetPersonalSkill(SkillID, (GuildSkillType)((byte)args.args[2]), 0);
                            // Redraws the frame from the updated lists.
                            GuildSkillFrame.Instance.Initialize();

                            UIFontEffectManager.AddFontEffect("OpenSuccec", null, true, 3f, 0.2f, 0f, 0.3f, 0, false, false, 0, 20, 20);
                        }
                        break;
                    case Lite.Guild.GuildEventEnum.UpLevelSkill:
                        {
                            int SkillID = (int)args.args[1];
                            int nLevel = (int)args.args[3];
                            SetPersonalSkill(SkillID, (GuildSkillType)((byte)args.args[2]), nLevel);
                            GuildSkillFrame.Instance.Initialize();

                            // Queues RefreshMainFrameAttr after an upgrade. The OpenSkill case
                            // does not queue it.
                            Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr, null);
                        }
                        break;
                    case Lite.Guild.GuildEventEnum.UpdateGuildContribution:
                        {
                            int nGuildContribution = (int)args.args[1];
                            // Stores the reported contribution through the GuildManager setter.
                            GuildManager.Instance.SetRoleGuildContribution = nGuildContribution;
                        } break;
                    default: break;
                }
                break;
            default:
                break;
        }
        // Runs for every event type, not only Guild_Skills, which clears the indicator the Apply
        // methods turned on.
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(false);
        }
    }
    #endregion
}

/// <summary>
/// Tab bar for the guild skill view. Index holds the selected tab (-1 none, 0 personal, 1 guild, 2
/// title), so clicking the selected tab does nothing.
/// </summary>
public class GuildSkillMenuFrame : IFrame
{
    public UIEventListener btn_PersonalSkill;      //个人技能
    public UIEventListener btn_AllSkill;      // 公会技能
    public UISprite[] spr_Online;
    int Index = -1;

    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active)
        {
            // Each activation fills the lists from the role data and draws the first tab.
            GuildSkillManager.MyGuildSkillManager.Init();
            // Resetting Index to -1 keeps the next call from being skipped by its "already
            // selected" check, so tab 0 is redrawn on every activation.
            Index = -1;
            OnBtnPersonalSkill(null);
        }
    }

    void Start()
    {
        btn_PersonalSkill.onClick += OnBtnPersonalSkill;
        btn_AllSkill.onClick += OnBtnAllSkill;
    }

    /// <summary>
    /// Marks the tab and shows only the spr_Online sprite at that index. An index outside the array
    /// hides them all.
    /// </summary>
    void Change(int m_Index)
    {
        Index = m_Index;
        for (int i = 0; i < spr_Online.Length; i++)
        {
            spr_Online[i].gameObject.SetActive(i == m_Index ? true : false);
        }
    }

    void OnBtnPersonalSkill(GameObject go)
    {
        if (Index == 0)
        {
            return;
        }
        // SkillType must be set before Initialize so the frame pages the right list.
        GuildSkillManager.MyGuildSkillManager.SkillType = GuildSkillType.oneSkill;
        Change(0);
        GuildSkillFrame.Instance.Initialize();
        GuildSkillFrame.Instance.ResetPostion();
        
    }

    void OnBtnAllSkill(GameObject go)
    {
        if (Index == 1)
        {
            return;
        }
        GuildSkillManager.MyGuildSkillManager.SkillType = GuildSkillType.allSkill;
        Change(1);
        GuildSkillFrame.Instance.Initialize();
        GuildSkillFrame.Instance.ResetPostion();
    }
    /// <summary>
    /// Switches to the title type and highlight. Unlike the other two tabs, it does not
    /// re-initialize GuildSkillFrame.
    /// </summary>
    void OnBtnBuyTitle(GameObject go)
    {
        if (Index == 2)
        {
            return;
        }
        GuildSkillManager.MyGuildSkillManager.SkillType = GuildSkillType.titleSkill;
        Change(2);
    }
}

public class GuildSkillOffsetControl : MonoBehaviour
{
    public static GuildSkillOffsetControl my = null;
    public GuildPersonalSkillFrame m_mf;
    float lastTime = 0;
    public float m_DragTime = 0.5f;

    void Awake()
    {
        // The static field holds the most recently awakened instance.
        my = this;
    }
    void OnDrag(Vector2 delta)
    {
    }
}
/// <summary>
/// 行会技能TIP
/// </summary>
public class UIToolTipGuildSkill : MonoBehaviour
{
    public UISprite icon;
    public UILocalize loc_Name;
    public UILabel lb_lv;
    public UIKeyValue kv_Cur;
    public UIKeyValue kv_Next;
    //介绍、材料需求、是否已达最高级
    public GameObject go_Cost;
    //费用
    public UILabel lb_Gold;
    public UILabel lb_Peerage;
    public UISprite spr_CostIcon1;
    public UISprite spr_CostIcon2;

    void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }
    void OnIconLoaded1(UIAtlas atlas, string szName)
    {
        spr_CostIcon1.atlas = atlas;
        spr_CostIcon1.spriteName = szName;
    }
    void OnIconLoaded2(UIAtlas atlas, string szName)
    {
        spr_CostIcon2.atlas = atlas;
        spr_CostIcon2.spriteName = szName;
    }
    /// <summary>
    /// 显示行会技能
    /// </summary>
    /// <param name="SkillID"></param>
    public void ShowGuildSkill(int SkillID, GuildSkillType m_GuildSkillType)
    {
        // szCost1 and szCost2 stay empty when a cost type is absent or not found in
        // itemconfig.dic.
        string szIcon = string.Empty;
        string szName = string.Empty;
        string szLv = string.Empty;
        string szCost1 = string.Empty;
        string szCost2 = string.Empty;
        GuildPersonalSkill GuildSkill = null;
        switch (m_GuildSkillType)
        {
            // An ID missing from the dictionary for the given type returns before any widget
            // changes.
            case GuildSkillType.oneSkill: if (!Hero.MyHero.myRoleData.m_GuildTrainning.TryGetValue(SkillID, out GuildSkill)) { return; } break;
            case GuildSkillType.allSkill: if (!Hero.MyHero.myRoleData.m_GuildOpenSkill.TryGetValue(SkillID, out GuildSkill)) { return; } break;
            default: break;
        }

        szIcon = GuildSkill.IconName;
        szName = GuildSkill.Name;
        szLv = "Lv." + GuildSkill.Level;

        // 当前等级
        if (m_GuildSkillType == GuildSkillType.allSkill)
        {
            // For guild-wide skills the value is formatted into the localized text and the
            // separate value label is hidden. Level 0 shows "0" instead of AttrNum.
            kv_Cur.lb_key.text = string.Format(Localization.Localize(GuildSkill.Desc[1]), GuildSkill.Level == 0 ? "0" : GuildSkill.AttrNum.ToString());
            kv_Cur.value.gameObject.SetActive(false);
        }
        else
        {
            kv_Cur.lb_key.text = Localization.Localize(GuildSkill.Desc[1]);
            kv_Cur.value.gameObject.SetActive(true);
            if (GuildSkill.Level == 0)
            {
                kv_Cur.value.text = "+0";
            }
            else
            {
                kv_Cur.value.text = "+" + GuildSkill.AttrNum.ToString();
            }
        }
        // Below the maximum level, the next-level row and cost rows are shown. At the maximum
        // level, both are hidden.
        if (GuildSkill.Level < GuildSkill.MaxLv)
        {
            go_Cost.SetActive(true);
            kv_Next.gameObject.SetActive(true);

            // 下一级
            int nCurLevel = GuildSkill.Level + 1;

            if (m_GuildSkillType == GuildSkillType.allSkill)
            {
                kv_Next.value.gameObject.SetActive(false);
                kv_Next.lb_key.text = string.Format(Localization.Localize(GuildSkill.Desc[1]), GuildSkill.NextAttrNum.ToString());
            }
            else
            {
                kv_Next.value.gameObject.SetActive(true);
                kv_Next.value.text = "+" + GuildSkill.NextAttrNum.ToString();
                kv_Next.lb_key.text = Localization.Localize(GuildSkill.Desc[1]);
            }

            //需求材料
            if (GuildSkill.UpDateCostType.Length >= 1)
            {
                spr_CostIcon1.gameObject.SetActive(true);
                lb_Gold.gameObject.SetActive(true);
                if (itemconfig.dic.ContainsKey(GuildSkill.UpDateCostType[0]))
                {
                    szCost1 = itemconfig.dic[GuildSkill.UpDateCostType[0]].iconName;
                }
                // The cost is quadratic in the next level n: CostNum[0]·n² + CostNum[1]·n +
                // CostNum[2]. With CostNum 10, 5, 100 at level 2, n = 3 gives 90 + 15 + 100 = 205.
                lb_Gold.text = ((GuildSkill.CostNum[0] * (nCurLevel * nCurLevel) + GuildSkill.CostNum[1] * nCurLevel + GuildSkill.CostNum[2]).ToString());
            }
            else
            {
                spr_CostIcon1.gameObject.SetActive(false);
                lb_Gold.gameObject.SetActive(false);
            }

            if (GuildSkill.UpDateCostType.Length >= 2)
            {
                spr_CostIcon2.gameObject.SetActive(true);
                lb_Peerage.gameObject.SetActive(true);
                if (itemconfig.dic.ContainsKey(GuildSkill.UpDateCostType[1]))
                {
                    szCost2 = itemconfig.dic[GuildSkill.UpDateCostType[1]].iconName;
                }
                // The second cost uses CostNum[3..5] the same way, so CostNum needs six entries
                // when two cost types exist.
                lb_Peerage.text = ((GuildSkill.CostNum[3] * (nCurLevel * nCurLevel) + GuildSkill.CostNum[4] * nCurLevel + GuildSkill.CostNum[5]).ToString());
            }
            else
            {
                spr_CostIcon2.gameObject.SetActive(false);
                lb_Peerage.gameObject.SetActive(false);
            }
        }
        else
        {
            go_Cost.SetActive(false);
            kv_Next.gameObject.SetActive(false);
        }

        // Each icon and label is requested or set only when it differs, so repeated tooltips for
        // the same skill do no reloads. The callbacks assign the atlas and sprite once found.
        if (szIcon != icon.spriteName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(szIcon, OnIconLoaded);
        }
        if (szCost1 != spr_CostIcon1.spriteName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(szCost1, OnIconLoaded1);
        }
        if (szCost2 != spr_CostIcon2.spriteName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(szCost2, OnIconLoaded2);
        }
        if (szName != loc_Name.key)
        {
            loc_Name.Key = szName;
        }
        if (szLv != lb_lv.text)
        {
            lb_lv.text = szLv;
        }
    }
}

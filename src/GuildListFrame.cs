/*
 * Shows one page of guilds in fixed UI slots and drives paging, selection, guild creation and join
 * requests through GuildManager. Activating the frame fills the slots from the manager's guild
 * list, goes back to page zero and clears the selection. Clicking a slot stores that guild's ID in
 * GuildManager.SelectGuildID and shows the combat power it requires. The join button reads that
 * stored selection back, so a slot must be clicked after the slots are filled and before a join.
 */
using UnityEngine;
using System.Collections.Generic;
using Lite.Manager;

/// <summary>
/// 联盟列表
/// </summary>
public class GuildListFrame : IFrame
{
    /// <summary>
    /// Set in Awake to the most recently awakened frame.
    /// </summary>
    public static GuildListFrame Instance;

    public UIEventListener btn_Previous;
    public UIEventListener btn_Next;
    public UIEventListener btn_CreateUnion;
    public UIEventListener btn_ApplyJoin;
    public UIEventListener btn_Search;
    public UIGuildItem[] items;

    public UILabel lab_Gem_num;
    public UILabel lab_Gold_num;
    public UILabel lab_PowerNum;

    /// <summary>
    /// Zero-based page number passed to GetGuildList; the previous-page handler keeps it at zero or
    /// above.
    /// </summary>
    public int PageNum = 0;
    void Awake()
    {
        Instance = this;
    }
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            // ShowItem also clears the selection and all highlights.
            ShowItem(GuildManager.Instance.dic_GuildList);
            PageNum = 0;
            lab_PowerNum.text = string.Empty;
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(false);
            }
        }
        // Runs on deactivation too, so a closed frame leaves no guild selected.
        GuildManager.Instance.SelectGuildID = -1;
    }
    // Use this for initialization
    void Start()
    {
        btn_Previous.onClick += OnClickPreviousPage;
        btn_Next.onClick += OnClickNextPage;
        btn_CreateUnion.onClick += OnClickCreateUnion;
        btn_ApplyJoin.onClick += OnClickApplyJoin;
        btn_Search.onClick += OnClickSearch;
        RefreshItem();
        lab_Gem_num.text = GuildManager.Instance.GetCreateGuildGem.ToString();
        lab_Gold_num.text = GuildManager.Instance.GetCreateGuildGold.ToString();
        lab_PowerNum.text = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public override void OnLoad()
    {
        base.OnLoad();

        for (int i = 0; i < items.Length; i++)
        {
            // Each slot reports its own index, which OnClickItem uses to read items[index].
            items[i].OnClickItem += OnClickItem;
        }
    }
    void OnClickItem(int index)
    {
        // Clears every highlight first so only the clicked slot stays lit.
        RefreshItem();
        int number = 0;
        GuildManager.Instance.SelectGuildID = items[index].info.m_guildID;
        foreach (var uiItem in items)
        {
            if (index == number)
            {
                uiItem.spr_Bk.enabled = index == number;
                lab_PowerNum.text = items[index].info.m_autoJoinCombat.ToString();
                // Red means the guild asks for more power than the hero has: required 5000 against
                // hero power 4800 shows red, and equal values show green, matching the >= test
                // used when joining.
                if (items[index].info.m_autoJoinCombat > Hero.MyHero.myRoleData.mFightPower)
                {
                    lab_PowerNum.color = Color.red;
                }
                else
                {
                    lab_PowerNum.color = Color.green;
                }
            }
            number++;
        }
    }
    void RefreshItem()
    {
        foreach (var item in items)
        {
            item.spr_Bk.enabled = false;
        }
    }
    public void ShowItem(Dictionary<int, GuildInfo> list)
    {
        GuildManager.Instance.SelectGuildID = -1;
        RefreshItem();
        int i = 0;
        // Slots are filled in the dictionary's enumeration order; with 3 guilds and 8 slots, slots
        // 0-2 are shown and slots 3-7 are hidden below.
        foreach (var n in list.Values)
        {
            items[i].gameObject.SetActive(true);
            items[i].info = n;
            items[i].RefreshUnionItem();
            i++;
        }

        for (int j = i; j < items.Length; j++)
        {
            items[j].gameObject.SetActive(false);
        }
    }
    private void OnClickCreateUnion(GameObject go)
    {
        // Checks level, then gems, then gold; only the first unmet requirement is reported, and
        // the create frame opens only when all three pass.
        if (Hero.MyHero.Level < GuildManager.Instance.GetCreateGuildLevel)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughLevel");
        }
        else if (Hero.MyHero.Gem < GuildManager.Instance.GetCreateGuildGem)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem");
        }
        else if (Hero.MyHero.Gold < GuildManager.Instance.GetCreateGuildGold)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughMoney");
        }
        else
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_CREATE_GUILD_FRAME, null);
        }
    }


    private void OnClickNextPage(GameObject go)
    {
        PageNum++;
        GuildManager.Instance.IsPageClick = true;
        GuildManager.Instance.GetGuildList(PageNum);
    }
    private void OnClickPreviousPage(GameObject go)
    {
        PageNum--;
        // From page 0 the decrement gives -1, which fails this test, is set back to 0 and shows
        // the first-page message instead of sending a request.
        if (PageNum >= 0)
        {
            GuildManager.Instance.IsPageClick = true;
            GuildManager.Instance.GetGuildList(PageNum);
        }
        else
        {
            PageNum = 0;
            UIFontEffectManager.AddFontEffect("IsFirstPage");
        }
    }

    private void OnClickSearch(GameObject go)
    {
        //查找玩家所在的联盟信息
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SEARCH_GUILD_FRAME, null);
    }
    private void OnClickApplyJoin(GameObject go)
    {
        // A guildID of -1 is treated as having no guild; players already in a guild get the
        // NotEnterGuild message.
        if (Hero.MyHero.RoleLoginData.guildID == -1)
        {
            //直接加入联盟
            if (GuildManager.Instance.SelectGuildID != -1)
            {
                //申请加入不须检测等级
                if (Hero.MyHero.myRoleData.mFightPower >= GuildManager.Instance.dic_GuildList[GuildManager.Instance.SelectGuildID].m_autoJoinCombat)
                {
                    // Reached only when power is at or above the selected guild's m_autoJoinCombat
                    // read from dic_GuildList, so the selected ID must be a key there.
                    GuildManager.Instance.JoinGuild(GuildManager.Instance.SelectGuildID);
                }
                else
                {
                    UIFontEffectManager.AddFontEffect("NotEnoughPower");
                }
            }
            else
            {
                // Shown when no slot has been clicked since the last fill or activation.
                UIFontEffectManager.AddFontEffect("NotSelectUnion");
            }
        }
        else
        {
            UIFontEffectManager.AddFontEffect("NotEnterGuild");
        }
    }
}

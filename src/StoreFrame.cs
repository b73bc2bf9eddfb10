/*
 * Shows an NPC shop's goods filtered for the hero and keeps currency labels current. UpdateItems
 * takes the sell list, NPC ID and a view mode. It keeps only equipment and wings the hero's role
 * can use, filters by level for the chosen mode, and fills the dynamic panel with UIStore rows. It
 * also attaches hint keys to the buy buttons of a few listed item IDs. The all button switches
 * between the hero's level band and all levels by calling UpdateItems again with the stored list.
 * Currency labels refresh when Hero raises onAttrDataChanged, and OnDestroy removes that handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreFrame : IFrame
{
    public UIEventListener OneKeySell_click;

    public enum STORE_TYPE
    {
        MY_LEVEL,
        ALL_LEVEL,
    }

    public UIDynamicListDragPannel dyPannel;
    public UIEventListener btn_All;
    public UILocalize lb_btn_key;

    public GameObject[] Moneys;

    private List<SellItem> mSellItems;
    private STORE_TYPE mCurType;
    private int NpcId = -1;

    public UILabel lb_GuildMerit;
    public UILabel lb_Gold;
    public UILabel lb_Energy;
    public UILabel lb_Dimand;
    public UILabel lb_Shuijing;
    public UILabel lb_AP;

    protected override void Start()
    {
        base.Start();

        btn_All.onClick += OnAll;
        OneKeySell_click.onClick += OnOneKeySell;

        // Called once directly so the labels are filled before the first change event;
        // OnAttrUpdate does not read its type argument.
        OnAttrUpdate(Hero.E_ATTR_DATA.GEM);

        Hero.onAttrDataChanged += OnAttrUpdate;
    }

    void OnDestroy()
    {
        Hero.onAttrDataChanged -= OnAttrUpdate;
    }

    void OnAttrUpdate(Hero.E_ATTR_DATA type)
    {
        string _gold = string.Empty;
        // Above 10,000,000 the value is shown in thousands, e.g. 12,345,000 becomes 12345K.
        if (Hero.MyHero.Gold > 10000000)
        {
            _gold = (Hero.MyHero.Gold / 1000).ToString() + "K";
        }
        else
        {
            _gold = Hero.MyHero.Gold.ToString();
        }
        if (_gold != lb_Gold.text)
        {
            lb_Gold.text = _gold;
        }

        string _dimand = string.Empty;
        if (Hero.MyHero.Gem > 10000000)
        {
            _dimand = (Hero.MyHero.Gem / 1000).ToString() + "K";
        }
        else
        {
            _dimand = Hero.MyHero.Gem.ToString();
        }
        if (_dimand != lb_Dimand.text)
        {
            lb_Dimand.text = _dimand;
        }

        lb_Energy.text = Hero.MyHero.myRoleData.Energy.ToString();
        lb_Shuijing.text = Hero.MyHero.CourageMedal.ToString();
        lb_AP.text = Hero.MyHero.myRoleData.ArenaPoint.ToString();
        lb_GuildMerit.text = Hero.MyHero.RoleLoginData.GuildcCrrency.ToString();
    }

    void OnAll(GameObject go)
    {
        // Toggles the mode and redraws from the stored list and NPC ID.
        switch (mCurType)
        {
            case STORE_TYPE.ALL_LEVEL:
                UpdateItems(mSellItems, STORE_TYPE.MY_LEVEL,NpcId);
                break;
            case STORE_TYPE.MY_LEVEL:
                UpdateItems(mSellItems, STORE_TYPE.ALL_LEVEL, NpcId);
                break;
        }
    }

    void OnOneKeySell(GameObject go)
    {
        UIOneKeySell.instance.Show();
    }

    void UpdateBtn()
    {
        switch (mCurType)
        {
            case STORE_TYPE.ALL_LEVEL:
                // The label names the mode a click switches to, not the current one.
                lb_btn_key.Key = "btn_CurrentLevel";
                break;
            case STORE_TYPE.MY_LEVEL:
                lb_btn_key.Key = "btn_AllItem";
                break;
        }
    }

    public void UpdateItems(List<SellItem> items, STORE_TYPE type, int npc = 0)
    {
        // NpcId is set even when items is null, in which case nothing else changes.
        NpcId = npc;

        if (items == null)
        {
            return;
        }

        SetMoneyVisible();
        
        mCurType = type;
        mSellItems = items;
        UpdateBtn();
        List<SellItem> showItems = new List<SellItem>();
        foreach (SellItem item in mSellItems)
        {
            //显示等级小于等级并符合装备规则
            if (!itemconfig.dic.ContainsKey(item.ItemID))
            {
                UTools.__LogError("itemerror = " + item.ItemID);
                continue;
            }
            itemconfig cfg = itemconfig.dic[item.ItemID];
            // Items that are not equipment, pets or wings skip every role and level check.
            if (cfg.type != (byte)ItemBase.ItemType.ITEM_EQUIP_TYPE &&
                cfg.type != (byte)ItemBase.ItemType.ITEM_PET_TYPE &&
                cfg.type != (byte)ItemBase.ItemType.ITEM_WING_TYPE)
            {
                showItems.Add(item);
                continue;
            }

            // limitrole is a bit mask with one bit per role type, starting at bit 0 for role type
            // 1; e.g. role type 3 needs bit value 4.
            if ((cfg.type == (byte)ItemBase.ItemType.ITEM_EQUIP_TYPE || cfg.type == (byte)ItemBase.ItemType.ITEM_WING_TYPE) &&
                ((cfg.limitrole & (1 << ((int)Hero.MyHero.RoleType - 1))) == 0))
            {
                continue;
            }

            // maxdis is how many levels above the hero's band an item may be: 5 for ring, neck and
            // medal slots, 10 for other slots.
            int maxdis = 0;
            switch ((ItemBase.Slot)(int)cfg.EQslot)
            {
                case ItemBase.Slot.Ring:
                case ItemBase.Slot.Neck:
                case ItemBase.Slot.Medal:
                    maxdis = 5;
                    break;
                default:
                    maxdis = 10;
                    break;
            }
            switch (mCurType)
            {
                case STORE_TYPE.ALL_LEVEL:
                    // All-level mode only drops items above the game's maximum level.
                    if (cfg.limitlevel <= SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_MaxLv))
                    {
                        showItems.Add(item);
                    }
                    break;
                case STORE_TYPE.MY_LEVEL:
                    if (cfg.type == (byte)ItemBase.ItemType.ITEM_EQUIP_TYPE || cfg.type == (byte)ItemBase.ItemType.ITEM_WING_TYPE)
                    {
                        // The band starts at the hero's level rounded down to a multiple of ten.
                        // E.g. level 37 with a ring gives 30 to 35, while level 5 gives 0 to 5,
                        // raised to 10, or to 20 for red quality.
                        int equipGroup = Hero.MyHero.Level / 10;
                        equipGroup *= 10;
                        int max = equipGroup + maxdis;
                        if (cfg.quality == (byte)Pack.Quality.RED)
                        {
                            if (max < 20)
                            {
                                max = 20;
                            }
                        }
                        else
                        {
                            if (max < 10)
                            {
                                max = 10;
                            }
                        }

                        if (cfg.limitlevel <= max && cfg.limitlevel >= equipGroup && cfg.limitlevel <= SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_MaxLv))
                        {
                            showItems.Add(item);
                        }
                    }
                    else
                    {
                        int level = Hero.MyHero.Level;
                        // Other items show up to the hero's level, but pets are treated as if the
                        // hero were at least level 25.
                        if (cfg.type == (byte)ItemBase.ItemType.ITEM_PET_TYPE && level < 25)
                        {
                            level = 25;
                        }

                        if (cfg.limitlevel <= level && cfg.limitlevel <= SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_MaxLv))
                        {
                            showItems.Add(item);
                        }
                    }
                    break;
            }
        }
        dyPannel.Create(showItems.Count);
        List<GameObject> childs = dyPannel.Childs;
        // Rows are filled by index from showItems, with the NPC ID copied into each.
        for (int i = 0; i < childs.Count; i++)
        {
            GameObject obj = childs[i];
            UIStore pack = obj.GetComponent<UIStore>();
            pack.SellItem = showItems[i];
            pack.NpcID = npc;

            // Only the listed item IDs get a hint key on their buy button; each of the three
            // groups of IDs shares one key.
            if(showItems[i].ItemID == 110083)
            {
                UIHintManager.AddHintBtn("Buy" + showItems[i].ItemID, pack.btn_buy);
            }
            else if (showItems[i].ItemID == 501101 || showItems[i].ItemID == 502101 || showItems[i].ItemID == 503101)
            {
                UIHintManager.AddHintBtn("BuyPrint", pack.btn_buy);
            }
            else if (showItems[i].ItemID == 120123 || showItems[i].ItemID == 120223 || showItems[i].ItemID == 120323)
            {
                UIHintManager.AddHintBtn("BuyEquip", pack.btn_buy);
            }
            else if (showItems[i].ItemID == 340310)
            {
                UIHintManager.AddHintBtn("BuyRefreshStone", pack.btn_buy);
            }
        }
        dyPannel.ResetPosition();
    }

    public void SetMoneyVisible()
    {
        // For NPC 10004 only the first money object is shown; for any other NPC the first is
        // hidden and the next five shown, so Moneys needs at least six entries.
        if (NpcId == 10004)
        {
            Moneys[0].SetActive(true);
            Moneys[1].SetActive(false);
            Moneys[2].SetActive(false);
            Moneys[3].SetActive(false);
            Moneys[4].SetActive(false);
            Moneys[5].SetActive(false);
            return;
        }
        Moneys[0].SetActive(false);
        Moneys[1].SetActive(true);
        Moneys[2].SetActive(true);
        Moneys[3].SetActive(true);
        Moneys[4].SetActive(true);
        Moneys[5].SetActive(true);
    }
}

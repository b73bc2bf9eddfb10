/*
 * Shows a two-recipe crafting activity. OnActive looks up the selected activity's config and picks
 * from Collect.dic the type-1 recipes with cost type 1 and 2. ShowInfo then draws each recipe's
 * two ingredient counts, its gift icon and its currency cost. Missing ingredients switch on
 * go_mask overlays, and each icon is reassigned only when its sprite name changes, through an
 * atlas lookup with its own callback. The two craft buttons check ingredients, and gems for the
 * second recipe, before sending NewYearActive with recipe number 1 or 2. collent1, collent2 and
 * _activityConfig are set only in OnActive, which must run before ShowInfo or any click.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class MakeRiceDumplingFrame : IFrame {

    /// <summary>
    /// Static handle to this frame, assigned in Awake; holds the most recently awakened instance.
    /// </summary>
    public static MakeRiceDumplingFrame Instance;

    /// <summary>
    /// First digit is the recipe, second the ingredient: lb_num11 shows collent1.ItemID[0],
    /// lb_num22 shows collent2.ItemID[1].
    /// </summary>
    public UILabel lb_num11;
    public UILabel lb_num12;
    public UILabel lb_num21;
    public UILabel lb_num22;

    /// <summary>
    /// Entries 0 and 1 are ingredient icons; entry 2 is the recipe's gift icon.
    /// </summary>
    public UISprite[] sp1_icon;
    public UISprite[] sp2_icon;

    public UILabel moneyNum1;
    public UILabel moneyNum2;

    public UISprite moneySp1;
    public UISprite moneySp2;

    public UIEventListener btn_Free;
    public UIEventListener btn_UseDamound;

    public UIEventListener btn_close;

    public UIEventListener[] btn_items;

    /// <summary>
    /// Order: recipe 1 ingredients 0 and 1, then recipe 2 ingredients 0 and 1.
    /// </summary>
    public GameObject[] go_mask;


    /// <summary>
    /// collent1 is the cost-type-1 recipe behind btn_Free; collent2 is the cost-type-2 recipe
    /// behind btn_UseDamound, which also costs gems.
    /// </summary>
    private Collect collent1;
    private Collect collent2;

    private SingleActivity makeRiceDumplingSingleActivity;

    private ActivityConfig _activityConfig;

    private void Awake()
    {
        Instance = this;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (bActive)
        {
            makeRiceDumplingSingleActivity = ActivityManager.MyActivityManager.m_SelectAc;

            // Without a config entry, _activityConfig keeps whatever value it had before.
            if (ActivityConfig.dic.ContainsKey(makeRiceDumplingSingleActivity.m_nID))
            {
                _activityConfig = ActivityConfig.dic[makeRiceDumplingSingleActivity.m_nID];
            }
            
            // If several entries match a cost type, the last one enumerated is kept.
            foreach (KeyValuePair<int, Collect> c in Collect.dic)
            {
                if (c.Value.Type == 1 && c.Value.CostType == 1)
                {
                    collent1 = c.Value;
                }

                if (c.Value.Type == 1 && c.Value.CostType == 2)
                {
                    collent2 = c.Value;
                }
            }
            ShowInfo();
        }
    }
    public void RefreshBagPack()
    {
        // Invoke looks up ShowInfo by its name string, so renaming that method breaks this call
        // without a compile error.
        Invoke("ShowInfo", 0.3f);
    }

    void ShowInfo()
    {
        // A mask is shown when the backpack holds fewer than required, e.g. holding 2 of a needed
        // 5 turns mask 0 on.
        if (ItemNumInPack(collent1.ItemID[0]) < collent1.ItemNum[0])
        {
            go_mask[0].SetActive(true);
        }
        else
        {
            go_mask[0].SetActive(false);
        }

        if (ItemNumInPack(collent1.ItemID[1]) < collent1.ItemNum[1])
        {
            go_mask[1].SetActive(true);
        }
        else
        {
            go_mask[1].SetActive(false);
        }

        if (ItemNumInPack(collent2.ItemID[0]) < collent2.ItemNum[0])
        {
            go_mask[2].SetActive(true);
        }
        else
        {
            go_mask[2].SetActive(false);
        }

        if (ItemNumInPack(collent2.ItemID[1]) < collent2.ItemNum[1])
        {
            go_mask[3].SetActive(true);
        }
        else
        {
            go_mask[3].SetActive(false);
        }

        // An id of -1 marks an unused ingredient slot; the label is blanked and no icon lookup
        // happens.
        if (collent1.ItemID[0] != -1)
        {
            lb_num11.text = ItemNumInPack(collent1.ItemID[0]).ToString() + "/" + collent1.ItemNum[0].ToString();

            // The sprite name is set at once, then the atlas is looked up; OnAtlasLoaded1 assigns
            // the atlas and sets the name again.
            if(sp1_icon[0].spriteName!=itemconfig.dic[(ObscuredInt)collent1.ItemID[0]].iconName)
            {
				sp1_icon[0].spriteName = itemconfig.dic[(ObscuredInt)collent1.ItemID[0]].iconName;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(itemconfig.dic[(ObscuredInt)collent1.ItemID[0]].iconName, OnAtlasLoaded1);
            }
        }
        else
        {
            lb_num11.text = string.Empty;
        }

        if (collent1.ItemID[1] != -1)
        {
            lb_num12.text = ItemNumInPack(collent1.ItemID[1]).ToString() + "/" + collent1.ItemNum[1].ToString();
            if (sp1_icon[1].spriteName != itemconfig.dic[(ObscuredInt)collent1.ItemID[1]].iconName)
            {
                sp1_icon[1].spriteName = itemconfig.dic[(ObscuredInt)collent1.ItemID[1]].iconName;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(itemconfig.dic[(ObscuredInt)collent1.ItemID[1]].iconName, OnAtlasLoaded2);
            }
        }
        else
        {
            lb_num12.text = string.Empty;
        }


        if (collent2.ItemID[0] != -1)
        {
            lb_num21.text = ItemNumInPack(collent2.ItemID[0]).ToString()+"/"+collent2.ItemNum[0].ToString();
            if (sp2_icon[0].spriteName != itemconfig.dic[(ObscuredInt)collent2.ItemID[0]].iconName)
            {
                sp2_icon[0].spriteName = itemconfig.dic[(ObscuredInt)collent2.ItemID[0]].iconName;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(itemconfig.dic[(ObscuredInt)collent2.ItemID[0]].iconName, OnAtlasLoaded4);
            }
        }
        else
        {
            lb_num21.text = string.Empty;
        }
        
        if (collent2.ItemID[1] != -1)
        {
           
            lb_num22.text = ItemNumInPack(collent2.ItemID[1]).ToString() + "/" + collent2.ItemNum[1].ToString();
            if (sp2_icon[1].spriteName != itemconfig.dic[(ObscuredInt)collent2.ItemID[1]].iconName)
            {
                sp2_icon[1].spriteName = itemconfig.dic[(ObscuredInt)collent2.ItemID[1]].iconName;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(itemconfig.dic[(ObscuredInt)collent2.ItemID[1]].iconName, OnAtlasLoaded5);
            }
        }
        else
        {
            lb_num22.text = string.Empty;
        }

        // Usetype -1 means the recipe has no currency cost, so icon and amount are hidden;
        // otherwise Gem is the displayed cost.
        if (collent1.Usetype == -1)
        {
            moneySp1.gameObject.SetActive(false);
            moneyNum1.gameObject.SetActive(false);
        }
        else
        {
            moneySp1.gameObject.SetActive(true);
            moneyNum1.gameObject.SetActive(true);

            moneyNum1.text = collent1.Gem.ToString();

        }
       
        if (collent2.Usetype == -1)
        {
            moneySp2.gameObject.SetActive(false);
            moneyNum2.gameObject.SetActive(false);
        }
        else
        {
            moneySp2.gameObject.SetActive(true);
            moneyNum2.gameObject.SetActive(true);

            moneyNum2.text = collent2.Gem.ToString();
        }

        if (sp1_icon[2].spriteName != collent1.GiftIcon)
        {
            sp1_icon[2].spriteName = collent1.GiftIcon;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(collent1.GiftIcon, OnAtlasLoaded3);
        }

        if (sp2_icon[2].spriteName != collent2.GiftIcon)
        {
            sp2_icon[2].spriteName = collent2.GiftIcon;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(collent2.GiftIcon, OnAtlasLoaded6);
        }
        // Usetype is an item id whose icon serves as the currency sprite.
        if (collent1.Usetype != -1 && moneySp1.spriteName != itemconfig.dic[(ObscuredInt)collent1.Usetype].iconName)
        {
            
            moneySp1.spriteName = itemconfig.dic[(ObscuredInt)collent1.Usetype].iconName;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(itemconfig.dic[(ObscuredInt)collent1.Usetype].iconName, OnAtlasLoaded7);
        }
        if (collent2.Usetype != -1 && moneySp2.spriteName != itemconfig.dic[(ObscuredInt)collent2.Usetype].iconName)
        {
            moneySp2.spriteName = itemconfig.dic[(ObscuredInt)collent2.Usetype].iconName;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(itemconfig.dic[(ObscuredInt)collent2.Usetype].iconName, OnAtlasLoaded8);
        }
    }

    /// <summary>
    /// Subscribes the three buttons and every ingredient or gift button.
    /// </summary>
    void Start()
    {
        btn_Free.onClick += OnClickBtnFree;
        btn_UseDamound.onClick += OnClickBtnUseDamound;
        btn_close.onClick += OnClickBtnClose;

        for (int i = 0; i < btn_items.Length; i++)
        {
            btn_items[i].onClick += OnClickItems;
        }
    }

    /// <summary>
    /// Each icon has its own callback because the callback carries no target widget; the name is
    /// re-read from the current recipe rather than taken from the spriteName argument.
    /// </summary>
    void OnAtlasLoaded1(UIAtlas atlas, string spriteName)
    {
        sp1_icon[0].atlas = atlas;
        sp1_icon[0].spriteName = itemconfig.dic[(ObscuredInt)collent1.ItemID[0]].iconName;
    }

    void OnAtlasLoaded2(UIAtlas atlas, string spriteName)
    {
        sp1_icon[1].atlas = atlas;
        sp1_icon[1].spriteName = itemconfig.dic[(ObscuredInt)collent1.ItemID[1]].iconName;
    }

    /// <summary>
    /// Gift icons use the recipe's GiftIcon name directly instead of an itemconfig entry.
    /// </summary>
    void OnAtlasLoaded3(UIAtlas atlas, string spriteName)
    {
        sp1_icon[2].atlas = atlas;
        sp1_icon[2].spriteName = collent1.GiftIcon;
    }

    void OnAtlasLoaded4(UIAtlas atlas, string spriteName)
    {
        sp2_icon[0].atlas = atlas;
        sp2_icon[0].spriteName = itemconfig.dic[(ObscuredInt)collent2.ItemID[0]].iconName;
    }

    void OnAtlasLoaded5(UIAtlas atlas, string spriteName)
    {
        sp2_icon[1].atlas = atlas;
        sp2_icon[1].spriteName = itemconfig.dic[(ObscuredInt)collent2.ItemID[1]].iconName;
    }

    void OnAtlasLoaded6(UIAtlas atlas, string spriteName)
    {
        sp2_icon[2].atlas = atlas;
        sp2_icon[2].spriteName = collent2.GiftIcon;
    }
    void OnAtlasLoaded7(UIAtlas atlas, string spriteName)
    {
        moneySp1.atlas = atlas;
        moneySp1.spriteName = itemconfig.dic[(ObscuredInt)collent1.Usetype].iconName;
    }
    void OnAtlasLoaded8(UIAtlas atlas, string spriteName)
    {
        moneySp2.atlas = atlas;
        moneySp2.spriteName = itemconfig.dic[(ObscuredInt)collent2.Usetype].iconName;
    }
    /// <summary>
    /// Requires both ingredient amounts for recipe 1; when either is short, a message is shown and
    /// no request is sent.
    /// </summary>
    void OnClickBtnFree(GameObject go)
    {
        if (ItemNumInPack(collent1.ItemID[0]) < collent1.ItemNum[0] || ItemNumInPack(collent1.ItemID[1]) < collent1.ItemNum[1])
        {
            UIFontEffectManager.AddFontEffect("NotEnoughItem", null, true, 3f, 0.2f, 0f, 0.3f, 0f,false,false,0,20,20);

            return;
        }
        // Recipe number 1 and the activity id from _activityConfig go to the server.
        NetLogic.Instance.NewYearActive(1, _activityConfig.nDActiveID);
    }

    void OnClickBtnUseDamound(GameObject go)
    {
        if (ItemNumInPack(collent2.ItemID[0]) < collent2.ItemNum[0] || ItemNumInPack(collent2.ItemID[1]) < collent2.ItemNum[1])
        {
            UIFontEffectManager.AddFontEffect("NotEnoughItem", null, true, 3f, 0.2f, 0f, 0.3f, 0f,false,false,0,20,20);

            return;
        }
        // Recipe 2 also needs at least collent2.Gem gems, checked after the ingredients.
        if (Hero.MyHero.Gem<collent2.Gem)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem", null, true, 3f, 0.2f, 0f, 0.3f, 0f,false,false,0,20,20);

            return;
        }
       
        NetLogic.Instance.NewYearActive(2, _activityConfig.nDActiveID);

    }


    /// <summary>
    /// Requests fresh activity information and calls onShaLou(true) only when something is
    /// subscribed to it.
    /// </summary>
    void OnClickBtnClose(GameObject go)
    {
       
        ActivityManager.MyActivityManager.ApplyActivitiesInfo();
        if (GlobalTools.Instance.onShaLou != null)
            GlobalTools.Instance.onShaLou(true);
    }
    /// <summary>
    /// Button names map to texts: item11 and item12 are recipe 1's ingredients, item14 its gift,
    /// and item21, item22 and item24 the same for recipe 2; other names show no tooltip.
    /// </summary>
    void OnClickItems(GameObject go)
    {
        string description = null;
        if (go.name == "item11")
        {
            description = ItemDesc(collent1.ItemID[0]);
        }
        else if (go.name == "item12")
        {
            description = ItemDesc(collent1.ItemID[1]);
        }
        else if (go.name == "item14")
        {
            description = collent1.GiftDesc;
        }
        else if (go.name == "item21")
        {
            description = ItemDesc(collent2.ItemID[0]);
        }
        else if (go.name == "item22")
        {
            description = ItemDesc(collent2.ItemID[1]);
        }
        else if (go.name == "item24")
        {
            description = collent2.GiftDesc;
        }
        if (description != null)
        {
            ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, description, false);
        }
    }

    /// <summary>
    /// Returns the localised description, or null for an unknown id, which suppresses the tooltip
    /// in OnClickItems.
    /// </summary>
    public string ItemDesc(int itemId)
    {
        if (itemconfig.dic.ContainsKey(itemId))
        {
            return Localization.instance.Get(itemconfig.dic[itemId].description);
        }

        return null;
    }
    /// <summary>
    /// Counts come from the hero's backpack.
    /// </summary>
    public int ItemNumInPack(int itemId)
    {
        return Hero.MyHero.HeroBackpack.CountItemNum(itemId);
    }
}

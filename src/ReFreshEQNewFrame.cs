/*
 * Drives the equipment-refresh panel. It shows the selected item's current extra attributes beside
 * the pending rerolled values with signed differences. It lets the player pick one of four refresh
 * modes and shows the gold, diamond and material cost of the chosen mode. All display methods read
 * UIRefreshEQSlot.s_Item, while RefreshManager holds the chosen mode, the cost lookup and how many
 * mode buttons are unlocked. Manager, slot and hero events subscribed in OnLoad lead into
 * UpdateAttr, which rebuilds both attribute columns and then calls HideAndShowCheckBox to re-apply
 * the remembered mode through ChooseByIndex.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
public class ReFreshEQNewFrame : IFrame
{
    public UIEventListener btn_ReFresh;
    public UIEventListener btn_Save;

    /// <summary>
    /// Key/value rows for the current attributes, cleared and refilled by UpdateAttr.
    /// </summary>
    public UIKeyValue[] kvs;
    /// <summary>
    /// Pending value per attribute, indexed in parallel with lb_ContrastAttrs and with the item's
    /// pending attribute list, so both arrays need at least as many entries as that list.
    /// </summary>
    public UILabel[] lb_AfterAttrs;
    public UILabel[] lb_ContrastAttrs;

    /// <summary>
    /// Mode buttons in order normal, gem, upgrade gem, pure stone; OnLoad wires indices 0 to 3 and
    /// HideAndShowCheckBox grays them, so at least four entries are required.
    /// </summary>
    public UIEventListener[] btn_DeftTypes;
    public UILabel[] lb_DeftTypes;
    // 对号按钮列表
    public UISprite[] sp_DeftTypes;

    public GameObject go_Gold;
    public GameObject go_Diamond;
    public GameObject go_Refine;
    public UILabel lb_Gold;
    public UILabel lb_Diamond;
    public UILabel lb_RefineNum;
    public UILabel lb_RefineName;

    public BoxCollider2D[] boxs;
    public UIGrid grid;
    public UILabel lb_energy;
    public UISprite sp_ItemIcon;
    public UIEventListener btn_BackToBag;

    /// <summary>
    /// Unlock level copied from RefreshManager.RefreshButtonOpen in HideAndShowCheckBox: 0 allows
    /// normal mode only, 1 adds gem mode, 2 adds upgrade mode.
    /// </summary>
    private int buttonOpen=0;
    /// <summary>
    /// Costs written through ref by GetRefreshCost for the current mode, then shown in the labels
    /// and passed to RefreshConsume.
    /// </summary>
    private int money;
    private int gem;
    private int stone;
	/// <summary>
	/// Cost material returned by GetRefreshCost; its name, icon and pack count fill the material
	/// row, and OnAtlasLoaded reads its icon name later.
	/// </summary>
	private InvGameItem item;
    /// <summary>
    /// Last successfully chosen mode (0 to 3), set at the end of each choose handler and replayed
    /// by ChooseByIndex when the bag, hero attributes or unlock level change.
    /// </summary>
    private int index =0;
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (bActive)
        {
            UIRefreshEQSlot.s_Item = null;
            UpdateAttr();
            UpdateAtrrAfterDeft();
            HideorShoeConsumeItem(false);
            ShowUI(false);
            lb_energy.text = Hero.MyHero.Energy.ToString();
        }
    }
    /// <summary>
    /// 重置Label大小变化
    /// </summary>
    void ResetScale()
    {
        // Shrinks every result and difference label to zero scale; only rows that
        // UpdateAtrrAfterDeft tweens back become visible again, so rows past the pending list stay
        // hidden. lb_ContrastAttrs must be at least as long as lb_AfterAttrs.
        for (int i = 0; i < lb_AfterAttrs.Length; i++)
        {
            lb_AfterAttrs[i].gameObject.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
            lb_ContrastAttrs[i].gameObject.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
        }
    }
    /// <summary>
    /// Wires the buttons and subscribes to manager, slot and hero events; OnDestroy removes the
    /// same event handlers, so the two lists must be kept in step.
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();
        // Refresh and save act only while an item is selected; their results come back through
        // OnRefreshAttrResult and OnKeepItemTempAttr, both handled by UpdateAttr.
        btn_ReFresh.onClick += (GameObject go) =>
        {
            if (UIRefreshEQSlot.s_Item != null)
            {
                RefreshManager.MyRefreshManager.RefreshEquipment(UIRefreshEQSlot.s_Item);
            }
            
        };
        
        btn_Save.onClick += (GameObject go) =>
        {
            if (UIRefreshEQSlot.s_Item != null)
            {
                RefreshManager.MyRefreshManager.KeepEquipmentTempAttr(UIRefreshEQSlot.s_Item);
            }
        };

        btn_BackToBag.onClick += (GameObject go) =>
            {
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null, false);
            };
        //刷新更新消耗的UI
        GlobalTools.Instance.onUpdateRefreshCost += UpdateAttr;
        // 刷新更新属性的UI
        RefreshManager.MyRefreshManager.OnRefreshAttrResult += UpdateAttr;
        RefreshManager.MyRefreshManager.OnUpdateRefreshButton += HideAndShowCheckBox;
        RefreshManager.MyRefreshManager.OnKeepItemTempAttr += UpdateAttr;
        UIRefreshEQSlot.OnEquipRefresh += UpdateAttr;
        Hero.onAttrDataChanged += OnAttrDataChanged;

        // Each handler ignores its sender argument, which lets ChooseByIndex call the same
        // handlers with null.
        btn_DeftTypes[0].onClick += OnChooseNormal;
        btn_DeftTypes[1].onClick += OnChooseHigh;
        btn_DeftTypes[2].onClick += OnChooseTop;
        btn_DeftTypes[3].onClick += OnChooseThird;

        // A bag change can alter the owned count of the cost material, so the current mode is
        // re-applied to redraw it.
        Hero.onBagChanged += CheckAgain;
    }
    /// <summary>
    /// Callback for FindAtlasBySpriteName: assigns the found atlas and sets the icon from whatever
    /// cost item is current when the callback runs.
    /// </summary>
    void OnAtlasLoaded(UIAtlas atlas, string spriteName)
    {
        sp_ItemIcon.atlas = atlas;
        sp_ItemIcon.spriteName = item.baseItem.iconName;
    }
    void CheckAgain()
    {
        if (bActive)
        {
            //刷新物品的时候有可能会出现变更，所以改变物品之后要重新检索消耗物品的数量，更新状态
            ChooseByIndex(index);
        }
    }
    /// <summary>
    /// 为显示每种类型，准备相对应的消耗品个数，格式为[00FF00]（X）[-]，主要返回str
    /// </summary>
    /// <param name="Num">拥有的个数</param>
    /// <returns>返回str</returns>
    string ReturnNeededStr(int Num)
    {
        // Wraps the owned count in NGUI color markup; Num 5 gives " [00ff00](5)[-]".
        string NeededStr = " [00ff00](" + Num +")" + "[-]";
        return NeededStr;
        
    }
    /// <summary>
    /// Normal mode, allowed for any non-negative unlock level: shows the check mark, sets the mode
    /// on the manager, fetches its costs and shows gold and material but not diamonds.
    /// </summary>
    private void OnChooseNormal(GameObject go)
    {
        if (buttonOpen >= 0)
        {
            ShowCheckMark(0);
            RefreshManager.MyRefreshManager.m_RefreshEQType = RefreshEQType.RefreshEQType_Normal;
            RefreshManager.MyRefreshManager.GetRefreshCost(out item, ref stone, ref money, ref gem);
            HideorShoeConsumeItem(true);


            go_Gold.SetActive(true);
            go_Refine.SetActive(true);
            go_Diamond.SetActive(false);


            lb_Gold.text = money.ToString();
            lb_RefineName.text = Localization.instance.Get(item.name);
            // Needed count followed by the owned count in the pack, e.g. 3 needed and 5 owned
            // reads "3 [00ff00](5)[-]".
            lb_RefineNum.text = stone.ToString() + ReturnNeededStr(Hero.MyHero.ItemNumInPack((int)item.baseItem.uid));
            // The atlas lookup runs only when the icon changes; the sprite name is set here first
            // and again by OnAtlasLoaded once the atlas is found.
            if (sp_ItemIcon.spriteName != item.baseItem.iconName)
            {
                sp_ItemIcon.spriteName = item.baseItem.iconName;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(sp_ItemIcon.spriteName, OnAtlasLoaded);
            }
            // Called after the rows are shown, so any cost of 0 hides its row again; for example,
            // a mode with money 0 ends with the gold row hidden.
            RefreshConsume(stone, money, gem);
            index = 0;
        }
    }
    /// <summary>
    /// Gem mode needs an unlock level of at least 1 and shows all three cost rows; otherwise the
    /// RefreshTip effect is shown and index keeps the previous mode.
    /// </summary>
    private void OnChooseHigh(GameObject go)
    {
        if (buttonOpen >= 1)
        {
            ShowCheckMark(1);
            RefreshManager.MyRefreshManager.m_RefreshEQType = RefreshEQType.RefreshEQType_Gem;
            RefreshManager.MyRefreshManager.GetRefreshCost(out item, ref stone, ref money, ref gem);

            HideorShoeConsumeItem(true);

            go_Gold.SetActive(true);
            go_Refine.SetActive(true);
            go_Diamond.SetActive(true);
            lb_Gold.text = money.ToString();
            lb_RefineName.text = Localization.instance.Get(item.name);
            if (sp_ItemIcon.spriteName != item.baseItem.iconName)
            {
                sp_ItemIcon.spriteName = item.baseItem.iconName;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(sp_ItemIcon.spriteName, OnAtlasLoaded);
            }
            lb_RefineNum.text = stone.ToString() + ReturnNeededStr(Hero.MyHero.ItemNumInPack((int)item.baseItem.uid));
            lb_Diamond.text = gem.ToString();
            RefreshConsume(stone, money, gem);
            index = 1;
        }
        else
        {
            UIFontEffectManager.AddFontEffect("RefreshTip");
        }
    }
    
    /// <summary>
    /// 进阶宝石精华
    /// </summary>
    /// <param name="go"></param>
    private void OnChooseTop(GameObject go)
    {
		// Upgrade mode needs an unlock level of exactly 2, and it shows all three cost rows like
		// gem mode.
		if (buttonOpen == 2)
        {
            ShowCheckMark(2);
            RefreshManager.MyRefreshManager.m_RefreshEQType = RefreshEQType.RefreshEQType_UpgradeGem;
            RefreshManager.MyRefreshManager.GetRefreshCost(out item, ref stone, ref money, ref gem);

            HideorShoeConsumeItem(true);

            go_Gold.SetActive(true);
            go_Refine.SetActive(true);
            go_Diamond.SetActive(true);

            lb_Gold.text = money.ToString();
            lb_RefineName.text = Localization.instance.Get(item.name);
            lb_RefineNum.text = stone.ToString() + ReturnNeededStr(Hero.MyHero.ItemNumInPack((int)item.baseItem.uid));
            if (sp_ItemIcon.spriteName != item.baseItem.iconName)
            {
                sp_ItemIcon.spriteName = item.baseItem.iconName;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(sp_ItemIcon.spriteName, OnAtlasLoaded);
            }
            lb_Diamond.text = gem.ToString();
            RefreshConsume(stone, money, gem);
            index = 2;
        }
        else
        {
            UIFontEffectManager.AddFontEffect("RefreshTip");
        }
    }
    /// <summary>
    /// 进阶宝石
    /// </summary>
    /// <param name="go"></param>
    private void OnChooseThird(GameObject go)
    {
        // Pure-stone mode is not gated by the unlock level. It needs a selected item with a
        // non-null attribute list. With no item or a null list nothing happens, not even a tip,
        // and diamonds stay hidden for this mode.
        if (UIRefreshEQSlot.s_Item != null)
        {
            List<ExtraAttr> tempExAttr = UIRefreshEQSlot.s_Item.m_ExAttr;
            if (                tempExAttr != null)
            {
                if (tempExAttr.Count >= 0)
                {
                    ShowCheckMark(3);
                    RefreshManager.MyRefreshManager.m_RefreshEQType = RefreshEQType.RefreshEQType_PureStone;
                    RefreshManager.MyRefreshManager.GetRefreshCost(out item, ref stone, ref money, ref gem);

                    HideorShoeConsumeItem(true);

                    go_Gold.SetActive(true);
                    go_Refine.SetActive(true);
                    go_Diamond.SetActive(false);

                    lb_Gold.text = money.ToString();
                    lb_RefineName.text = Localization.instance.Get(item.name);
                    lb_RefineNum.text = stone.ToString() + ReturnNeededStr(Hero.MyHero.ItemNumInPack((int)item.baseItem.uid));
                    if (sp_ItemIcon.spriteName != item.baseItem.iconName)
                    {
                        sp_ItemIcon.spriteName = item.baseItem.iconName;
                        GameConfig.Instance.IconSet.FindAtlasBySpriteName(sp_ItemIcon.spriteName, OnAtlasLoaded);
                    }
                    RefreshConsume(stone, money, gem);
                    index = 3;
                }
                else
                {
                    UIFontEffectManager.AddFontEffect("RefreshThirdTip");
                }
            }
        }
       
    }
    /// <summary>
    /// Removes the handlers OnLoad added to GlobalTools, RefreshManager, UIRefreshEQSlot and Hero.
    /// </summary>
    void OnDestroy()
    {
        GlobalTools.Instance.onUpdateRefreshCost -= UpdateAttr;
        RefreshManager.MyRefreshManager.OnRefreshAttrResult -= UpdateAttr;
        RefreshManager.MyRefreshManager.OnUpdateRefreshButton -= HideAndShowCheckBox;
        RefreshManager.MyRefreshManager.OnKeepItemTempAttr -= UpdateAttr;
        UIRefreshEQSlot.OnEquipRefresh -= UpdateAttr;
        Hero.onAttrDataChanged -= OnAttrDataChanged;
        Hero.onBagChanged -= CheckAgain;
    }
    /// <summary>
    /// 角色属性变化
    /// </summary>
    /// <param name="type"></param>
    void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        // Ignored while inactive; an energy change updates the label, and any attribute change
        // re-applies the mode so costs and owned counts are redrawn.
        if (!bActive) return;
        if (type == Hero.E_ATTR_DATA.ENERGY)
        {
            lb_energy.text = Hero.MyHero.Energy.ToString();
        }
        ChooseByIndex(index);
    }
    /// <summary>
    /// 刷新转换前属性
    /// </summary>
    void UpdateAttr()
    {
        // Result labels go to zero scale before the rebuild, and UpdateAtrrAfterDeft scales back
        // only the rows it fills.
        ResetScale();
        if (UIRefreshEQSlot.s_Item != null)
        {
            List<ExtraAttr> tempExAttr = UIRefreshEQSlot.s_Item.m_ExAttr;
            // An item whose attribute list is empty gets blank rows and a blank result column;
            // HideAndShowCheckBox is not reached, so the mode buttons keep their last state.
            if (tempExAttr != null && tempExAttr.Count <= 0)
            {
                for (int i = 0; i < kvs.Length; i++)
                {
                    kvs[i].key.Key = string.Empty;
                    kvs[i].value.text = string.Empty;
                }
                // 刷新转换后属性
                UpdateAtrrAfterDeft();
                return;
            }
            // Slot position follows list position, so an attribute with value 0 or less leaves its
            // row empty; kvs needs at least as many entries as the list.
            for (int i = 0; i < kvs.Length; i++)
            {
                kvs[i].key.Key = string.Empty;
                kvs[i].value.text = string.Empty;
            }
            // Local index shadows the field: here it counts list position, not the selected mode.
            int index = 0;
            if (tempExAttr != null)
            {
                foreach (ExtraAttr ea in tempExAttr)
                {
                    // Example: values 10, 0, 7 fill rows 0 and 2 and leave row 1 blank.
                    if (ea.m_Attr > 0)
                    {
                        UIKeyValue uk = kvs[index];
                        // Name is looked up by the attribute's m_Index, and both the key label and
                        // the value label take the attribute's quality color.
                        uk.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)ea.m_Index);
                        UILabel lb = uk.key.gameObject.GetComponent<UILabel>();
						lb.color = ea.QualityColor;
                        uk.value.text = ea.m_Attr.ToString();
                        uk.value.color = ea.QualityColor;
                    }
                    index++;
                }
            }
        }
        else
        {
            // No selected item: clear every row, blank the result column, and hide the cost rows
            // and mode buttons.
            for (int i = 0; i < kvs.Length; i++)
            {
                kvs[i].key.Key = string.Empty;
                kvs[i].value.text = string.Empty;
            }
            UpdateAtrrAfterDeft();
            HideorShoeConsumeItem(false);
            ShowUI(false);
            return;
        }
        // On the normal paths the result column is rebuilt after the current rows; the null-item
        // path returns before this, so the mode buttons hidden by ShowUI(false) stay hidden.
        UpdateAtrrAfterDeft();
        HideAndShowCheckBox();
    }
    /// <summary>
    /// 刷新转换后属性
    /// </summary>
    void UpdateAtrrAfterDeft()
    {
        // Pairs pending entry i from m_TempExAttr with current entry i from m_ExAttr, so the
        // current list must be at least as long as the pending one.
        if (UIRefreshEQSlot.s_Item != null)
        {
            List<ExtraAttr> tempExAttrAfterDeft = UIRefreshEQSlot.s_Item.m_TempExAttr;
            List<ExtraAttr> tempExAttr = UIRefreshEQSlot.s_Item.m_ExAttr;
            // If either list exists but is empty, the column is blanked and no tween runs.
            if ((tempExAttrAfterDeft != null && tempExAttrAfterDeft.Count <= 0) || (tempExAttr != null && tempExAttr.Count <= 0))
            {
                for (int i = 0; i < lb_AfterAttrs.Length; i++)
                {
                    lb_AfterAttrs[i].text = string.Empty;
                    lb_ContrastAttrs[i].text = string.Empty;
                }
                return;
            }
            int index = 0;
            // If either list is null, nothing is written and earlier text stays on the labels.
            if (tempExAttrAfterDeft != null && tempExAttr != null)
            {
                for (; index < tempExAttrAfterDeft.Count; index++)
                {
                    // An attribute at its cap shows MAX in the quality-6 color and no difference.
                    if (tempExAttrAfterDeft[index].AttrMax)
                    {
                        lb_AfterAttrs[index].text = "MAX";
                        lb_AfterAttrs[index].color = InvGameItem.GetItemColorByQuality(6);
                        lb_ContrastAttrs[index].text = string.Empty;
                    }
                    else
                    {
                        lb_AfterAttrs[index].text = tempExAttrAfterDeft[index].m_Attr.ToString();
                        lb_AfterAttrs[index].color = tempExAttrAfterDeft[index].QualityColor;
                        // dif is current minus pending. Current 50 with pending 42 gives dif 8 and
                        // shows -8 in the quality-6 color. Current 42 with pending 50 gives dif -8
                        // and shows +8 in the quality-1 color. Equal values show nothing.
                        int dif = tempExAttr[index].m_Attr - tempExAttrAfterDeft[index].m_Attr;

                        if (dif > 0)
                        {
                            lb_ContrastAttrs[index].text = "-" + Mathf.Abs(dif).ToString();
                            lb_ContrastAttrs[index].color = InvGameItem.GetItemColorByQuality(6);
                        }
                        else if (dif == 0)
                        {
                            lb_ContrastAttrs[index].text = string.Empty;
                        }
                        else
                        {
                            lb_ContrastAttrs[index].text = "+" + Mathf.Abs(dif).ToString();
                            lb_ContrastAttrs[index].color = InvGameItem.GetItemColorByQuality(1);
                        }
                    }
                    // Each filled row tweens to scale 18 over 0.3 seconds; after ResetScale this
                    // grows it from zero into view.
                    TweenScale.Begin(lb_AfterAttrs[index].gameObject, 0.3f, new Vector3(18f, 18f, 1f));
                    TweenScale.Begin(lb_ContrastAttrs[index].gameObject, 0.3f, new Vector3(18f, 18f, 1f));
                }
            }
        }
        else
        {
            for (int i = 0; i < lb_AfterAttrs.Length; i++)
            {
                lb_AfterAttrs[i].text = string.Empty;
                lb_ContrastAttrs[i].text = string.Empty;
            }
        }
    }
    /// <summary>
    /// Only hides rows: any row whose amount is 0 is switched off after the handler showed it. It
    /// then asks the grid to reposition so the remaining rows close up.
    /// </summary>
    void RefreshConsume(int stone, int money, int gem)
    {
        if (money == 0)
        {
            go_Gold.SetActive(false);
        }
        if (gem == 0)
        {
            go_Diamond.SetActive(false);
        }
        if (stone == 0)
        {
            go_Refine.SetActive(false);
        }
        grid.repositionNow = true;
    }
    /// <summary>
    /// 是否显示 钻石、金币、道具消耗
    /// </summary>
    /// <param name="isShow"></param>
    void HideorShoeConsumeItem(bool isShow)
    {
        // Each row is null-checked, so an unassigned reference is skipped.
        if (null != go_Diamond)
        {
            go_Diamond.SetActive(isShow);
        }
        if (null != go_Gold)
        {
            go_Gold.SetActive(isShow);
        }
        if (null != go_Refine)
        {
            go_Refine.SetActive(isShow);
        }
        
    }
    /// <summary>
    /// 是否显示选择框
    /// </summary>
    /// <param name="isShow"></param>
    void ShowUI(bool isShow)
    {
        // Shows or hides all mode buttons together; within this class only HideAndShowCheckBox
        // shows them.
        for (int i = 0; i < btn_DeftTypes.Length; i++)
        {
            btn_DeftTypes[i].gameObject.SetActive(isShow);
        }
    }
    /// <summary>
    /// 刷新按钮的状态
    /// </summary>
    void HideAndShowCheckBox()
    {
        // Shows the mode buttons, copies the unlock level and grays the first three buttons above
        // that level. It then re-applies the remembered mode if unlocked, otherwise normal mode,
        // unless pure-stone mode was remembered.
        ShowUI(true);
        buttonOpen = RefreshManager.MyRefreshManager.RefreshButtonOpen;
        // Any level other than 0, 1 or 2 matches no branch, leaving the first three buttons and
        // labels as they were.
        if (buttonOpen == 0)
        {
            // Ungrayed buttons get label color ChooseColor(8) and grayed ones ChooseColor(7) in
            // every branch.
            NGUITools.GrayGameObject(btn_DeftTypes[0].gameObject, false);
            NGUITools.GrayGameObject(btn_DeftTypes[1].gameObject, true);
            NGUITools.GrayGameObject(btn_DeftTypes[2].gameObject, true);
            lb_DeftTypes[0].color = NGUITools.ChooseColor(8);
            lb_DeftTypes[1].color = NGUITools.ChooseColor(7);
            lb_DeftTypes[2].color = NGUITools.ChooseColor(7);
            if (buttonOpen >= index)
            {
                ChooseByIndex(index);
            }
            // 如果是宝石精华不更改默认选择
            else if (index != 3) 
            {
                // 默认选择第一个
                ChooseByIndex(0);
            }
        }
        else if (buttonOpen == 1)
        {
            // Example at level 1: a remembered index of 2 fails 1 >= 2 and is not 3, so normal
            // mode is chosen; index 3 is left for the pure-stone check below.
            NGUITools.GrayGameObject(btn_DeftTypes[0].gameObject, false);
            NGUITools.GrayGameObject(btn_DeftTypes[1].gameObject, false);
            NGUITools.GrayGameObject(btn_DeftTypes[2].gameObject, true);
            lb_DeftTypes[0].color = NGUITools.ChooseColor(8);
            lb_DeftTypes[1].color = NGUITools.ChooseColor(8);
            lb_DeftTypes[2].color = NGUITools.ChooseColor(7);
            
            // 如果点击的是不能刷新类型的按钮，默认选择可消耗类型的第一个按钮
            if (buttonOpen >= index)
            {
                ChooseByIndex(index);
            }
            // 如果是宝石精华不更改默认选择
            else if (index != 3) 
            {
                // 默认选择第一个
                ChooseByIndex(0);
            }
        }
        else if (buttonOpen == 2)
        {
            NGUITools.GrayGameObject(btn_DeftTypes[0].gameObject, false);
            NGUITools.GrayGameObject(btn_DeftTypes[1].gameObject, false);
            NGUITools.GrayGameObject(btn_DeftTypes[2].gameObject, false);
            lb_DeftTypes[0].color = NGUITools.ChooseColor(8);
            lb_DeftTypes[1].color = NGUITools.ChooseColor(8);
            lb_DeftTypes[2].color = NGUITools.ChooseColor(8);
            if (buttonOpen >= index)
            {
                ChooseByIndex(index);
            }
            // 如果是宝石精华不更改默认选择
            else if (index != 3) 
            {
                // 默认选择第一个
                ChooseByIndex(0);
            }
        }

        // 初始化 神秘闪光
        if (UIRefreshEQSlot.s_Item != null)
        {
            // With a selected item and a non-null attribute list, the fourth button is ungrayed
            // and a mode is applied again. This means ChooseByIndex can run twice in one call:
            // once in the level branch and once here.
            List<ExtraAttr> tempExAttr = UIRefreshEQSlot.s_Item.m_ExAttr;
            if (tempExAttr != null)
            {
                if (tempExAttr.Count >= 0)
                {
                    NGUITools.GrayGameObject(btn_DeftTypes[3].gameObject, false);
                    lb_DeftTypes[3].color = NGUITools.ChooseColor(8);
                    // A remembered pure-stone mode is kept; otherwise the remembered mode is used
                    // if unlocked, else normal mode.
                    if (index == 3)
                    {
                        ChooseByIndex(index);
                    }
                    else if (buttonOpen >= index)
                    {
                        ChooseByIndex(index);
                    }
                    else
                    {
                        ChooseByIndex(0);
                    }
                }
                else
                {
                    NGUITools.GrayGameObject(btn_DeftTypes[3].gameObject, true);
                    lb_DeftTypes[3].color = NGUITools.ChooseColor(7);
                    if (buttonOpen >= index)
                    {
                        ChooseByIndex(index);
                    }
                    else
                    {
                        ChooseByIndex(0);
                    }
                    kvs[2].key.Key = string.Empty;
                    kvs[2].value.text = string.Empty;
                }
            }
        }
        else
        {
            // With no selected item the fourth button is grayed and no mode is re-applied here.
            NGUITools.GrayGameObject(btn_DeftTypes[3].gameObject, true);
            lb_DeftTypes[3].color = NGUITools.ChooseColor(7);
        }
    }
    ////////////参数是给择一个类型。并提供相应的消耗（金钱和宝石或者精华）
    void ChooseByIndex(int index)
    {
        // Calls the handler for modes 0 to 3 with a null sender, and any other value does nothing.
        // Each handler checks its own unlock rule, so a locked mode keeps the previous selection
        // and may show a tip.
        switch (index)
        {
            case 0:
                OnChooseNormal(null);
                break;
            case 1:
                OnChooseHigh(null);
                break;
            case 2:
                OnChooseTop(null);
                break;
            case 3:
                OnChooseThird(null);
                break;
        }
    }
    //////////显示勾选对号
    void ShowCheckMark(int num = -1)
    {
        // With the default -1 every check mark is hidden; otherwise only the mark at num is
        // enabled. Null entries are skipped.
        for (int i = 0; i < sp_DeftTypes.Length; i++)
        {
            if (num == -1)
            {
                if (null != sp_DeftTypes[i])
                {
                    sp_DeftTypes[i].enabled = false;
                }
            }
            else
            {
                
                if (i == num)
                {
                    if (null != sp_DeftTypes[i])
                    {
                        sp_DeftTypes[i].enabled = true;
                    }
                }
                else
                {
                    if (null != sp_DeftTypes[i])
                    {
                        sp_DeftTypes[i].enabled = false;
                    }
                }
            }
        }
    }
}

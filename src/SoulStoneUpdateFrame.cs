/*
 * Lets the player feed chosen soul stones into one target soul stone to raise its experience. The
 * target and the chosen stones live in the shared static UISoulStoneParamsPassing (PassingItem,
 * choosedItemList, TotalExp). This frame reads that state, clears it on activation and empties it
 * after a level-up request. Activation rebuilds the stone list from the hero's role data, shows
 * the target's name, level and experience bar, and resets scrolling and the green filter. The
 * level-up button checks its inputs and asks for confirmation when the gain would pass the maximum
 * experience; it then sends the chosen item UIDs to SoulManager.ApplyUpStone.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoulStoneUpdateFrame : IFrame
{
    public UIEventListener btn_Close;
    public UIEventListener btn_UpdateSkill;
    public UIEventListener btn_Cancel;
    public UILocalize loc_ObtainedExp;               //根据提供经验值获取的升级获得的表达数值
    public UILabel lb_ObtainedExp;
    public UICheckbox cb_AllGreenSkill;

    public UIDynamicListDragPannel dyContentPanel;
    public UILocalize loc_ItemName;

    public UILabel lb_ItemLevel;
    public UILabel lb_Exp;
    public UISlider slider_Exp;

    public GameObject go_Elem;   //模板
    public UIGrid grid;
    public GameObject offset;

    public UICheckbox cb_Green;

    public GameObject go_ExpBK;
    public UIScrollBar scrollBar;
	protected override void Start()
    {
        base.Start();
        btn_Close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideTop();
        };

        btn_UpdateSkill.onClick += delegate(GameObject go)
        {

            // Nothing happens unless both the target and the chosen list exist.
            if (UISoulStoneParamsPassing.choosedItemList != null && UISoulStoneParamsPassing.PassingItem != null)
            {
                // Checks run in order: the hero must own soul stones, then at least one must be
                // chosen; each failure shows a tip and stops.
                if (Hero.MyHero.myRoleData.SoulStones.Count <= 0)
                {
                    UIFontEffectManager.AddFontEffect("NotEnoughSoulStoneTip", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                    return;
                }
                if (UISoulStoneParamsPassing.choosedItemList.Count <= 0)
                {
                    UIFontEffectManager.AddFontEffect("ChooseSoulNull", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                    return;
                }
                int GotLvUpExp = SoulManager.MySoulManager.CanGetExp(UISoulStoneParamsPassing.choosedItemList);
                int MaxExp = UISoulStoneParamsPassing.PassingItem.mSoulStone.MaxExp;
                //升级经验大于满级经验弹窗提示
                if (UISoulStoneParamsPassing.PassingItem.mSoulStone.m_nExp + GotLvUpExp > MaxExp)
                {
                    // With 80 current exp, a gain of 50 and MaxExp 120, the total of 130 is over
                    // 120 and leads here. OnApplyLevelUp then sends the request only if the box is
                    // confirmed; a total of exactly 120 takes the else branch.
                    MessageBox.Show("tip", "SoulStoneFullLevelUpTip", null, null, OnApplyLevelUp);
                }
                else
                {
                    UTools.__LogInfo("wipeoutbooks::" + UISoulStoneParamsPassing.choosedItemList.Count);
                    // UIDs are copied into an array before the list is emptied, because
                    // ApplyUpStone is called only after the removal loop.
                    int[] id = new int[UISoulStoneParamsPassing.choosedItemList.Count];
                    int c = UISoulStoneParamsPassing.choosedItemList.Count;
                    for (int i = 0; i < c; i++)
                    {
                        id[i] = UISoulStoneParamsPassing.choosedItemList[i].ItemUID;
                    }
                    // Removing the first element c times empties the shared list; the Count check
                    // skips removal once it is already empty.
                    for (int i = 0; i < c; i++)
                    {
                        if (UISoulStoneParamsPassing.choosedItemList.Count != 0)
                        {
                            UISoulStoneParamsPassing.choosedItemList.Remove(UISoulStoneParamsPassing.choosedItemList[0]);

                        }
                    }
                    UTools.__LogInfo("wipeoutbooks::" + UISoulStoneParamsPassing.choosedItemList.Count);
                    SoulManager.MySoulManager.ApplyUpStone(UISoulStoneParamsPassing.PassingItem.ItemUID, id);
                    CommonUIManager.Instance.HideTop();

                    // With the list now empty, this recomputes the pending experience, which the
                    // label then shows.
                    UISoulStoneParamsPassing.TotalExp = SoulManager.MySoulManager.CanGetExp(UISoulStoneParamsPassing.choosedItemList);
                    lb_ObtainedExp.text = UISoulStoneParamsPassing.TotalExp.ToString();

                    dyContentPanel.RemoveAll();
                }
            }
        };

        btn_Cancel.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideTop();
        };
	}
    /// <summary>
    /// Confirm callback of the over-maximum MessageBox. It runs the same sequence as the direct
    /// branch of the level-up button.
    /// </summary>
    void OnApplyLevelUp(object[] args)
    {
        UTools.__LogInfo("wipeoutbooks::" + UISoulStoneParamsPassing.choosedItemList.Count);
        int[] id = new int[UISoulStoneParamsPassing.choosedItemList.Count];
        int c = UISoulStoneParamsPassing.choosedItemList.Count;
        for (int i = 0; i < c; i++)
        {
            id[i] = UISoulStoneParamsPassing.choosedItemList[i].ItemUID;
        }
        for (int i = 0; i < c; i++)
        {
            if (UISoulStoneParamsPassing.choosedItemList.Count != 0)
            {
                UISoulStoneParamsPassing.choosedItemList.Remove(UISoulStoneParamsPassing.choosedItemList[0]);

            }
        }
        UTools.__LogInfo("wipeoutbooks::" + UISoulStoneParamsPassing.choosedItemList.Count);
        SoulManager.MySoulManager.ApplyUpStone(UISoulStoneParamsPassing.PassingItem.ItemUID, id);
        CommonUIManager.Instance.HideTop();

        UISoulStoneParamsPassing.TotalExp = SoulManager.MySoulManager.CanGetExp(UISoulStoneParamsPassing.choosedItemList);
        lb_ObtainedExp.text = UISoulStoneParamsPassing.TotalExp.ToString();

        dyContentPanel.RemoveAll();          
    }
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            
            // The list and the target's details are drawn before the previous selection is cleared
            // and its experience recomputed for the empty list.
            UpdateSoulStoneList();
            UpdateUI();
            UISoulStoneParamsPassing.choosedItemList.Clear();
            UISoulStoneParamsPassing.TotalExp = SoulManager.MySoulManager.CanGetExp(UISoulStoneParamsPassing.choosedItemList);
            lb_ObtainedExp.text = UISoulStoneParamsPassing.TotalExp.ToString();

            cb_Green.isChecked = false;
            // The fixed offset and spring target move the content back to its starting scroll
            // position, and grid.repositionNow makes the grid lay out its children again.
            offset.gameObject.transform.localPosition = new Vector3(-172.65f, 0, 0);
            grid.repositionNow = true;
            SpringPanel.Begin(dyContentPanel.gameObject, new Vector3(-47.02f, 48.89f, -1.0f),13.0f);
        }
    }
    void UpdateUI()
    {
        // Without a target stone, the labels and bar keep whatever they showed before.
        if (UISoulStoneParamsPassing.PassingItem != null)
        {
            loc_ItemName.Key = UISoulStoneParamsPassing.PassingItem.name;
            UILabel l = loc_ItemName.gameObject.GetComponent<UILabel>();
            l.color = InvGameItem.GetItemColorByQuality(UISoulStoneParamsPassing.PassingItem.ItemQuality);
            lb_ItemLevel.text = "LV." + UISoulStoneParamsPassing.PassingItem.mSoulStone.m_nLevel;
            lb_Exp.text = UISoulStoneParamsPassing.PassingItem.mSoulStone.m_nExp + "/" + UISoulStoneParamsPassing.PassingItem.mSoulStone.LvUpExp;
            lb_Exp.color = InvGameItem.GetItemColorByQuality(0);
            go_ExpBK.gameObject.SetActive(true);
            // The bar is the fraction of the current level, e.g. 30 of 120 exp gives 0.25; a
            // LvUpExp of 0 leaves the slider untouched instead of dividing by zero.
            if (UISoulStoneParamsPassing.PassingItem.mSoulStone.LvUpExp != 0)
            {
                slider_Exp.sliderValue = (float)UISoulStoneParamsPassing.PassingItem.mSoulStone.m_nExp / (float)UISoulStoneParamsPassing.PassingItem.mSoulStone.LvUpExp;
            }
        
        }
    }

    void UpdateSoulStoneList()
    {
        List<InvGameItem> SoulStoneList = Hero.MyHero.myRoleData.SoulStones;
        // A null or empty stone list leaves the panel as it was.
        if (SoulStoneList != null && SoulStoneList.Count != 0)
        {
            dyContentPanel.RemoveAll();
            dyContentPanel.Create(SoulStoneList.Count);
            List<GameObject> childs = dyContentPanel.Childs;

            for (int i = 0; i < SoulStoneList.Count; i++)
            {
                GameObject obj = childs[i];
                obj.SetActive(true);
                UIUpdateSoulStoneElement ele = obj.GetComponent<UIUpdateSoulStoneElement>();
                // Each element only receives its index i, which is its position in the hero's
                // SoulStones list.
                ele.m_nIndex = i;
            }
        }
    }
    static void Display(List<InvGameItem> list)
    {
        foreach (InvGameItem item in list)
        {
            UTools.__LogInfo("ItemQuality = " + item.ItemQuality);
        }
    }
    /// <summary>
    /// Orders non-null items by ascending ItemQuality; two nulls compare equal, and a single null
    /// on either side returns -1.
    /// </summary>
    int CompareByQuality(InvGameItem x, InvGameItem y)
    {
        if (x == null)
        {
            if (y == null)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if (y == null)
                return -1;
            else
                return x.ItemQuality.CompareTo(y.ItemQuality);
        }
    }
    void OnAllGreenChecked()
    {
        // Selection is changed through each slot's UICheckbox. Apart from creating choosedItemList
        // when it is null, the method does not touch the list itself.
        UISoulStoneUpdateSlot[] slots = this.gameObject.GetComponentsInChildren<UISoulStoneUpdateSlot>();

        for (int i = 0; i < slots.Length; i++)
        {
            if (cb_Green.isChecked)
            {
                // Checking selects stones of quality 2 or lower, and unchecking clears the same
                // stones.
                if (slots[i].ObservedItem != null && 2 >= slots[i].ObservedItem.mSoulStone.m_SoulAttr.Quality)
                {
                    if (UISoulStoneParamsPassing.choosedItemList == null)
                    {
                        UISoulStoneParamsPassing.choosedItemList = new List<InvGameItem>();
                    }
                    UICheckbox cb = slots[i].gameObject.GetComponent<UICheckbox>();
                    cb.isChecked = true;
                }
            }
            else
            {
                if (slots[i].ObservedItem != null && UISoulStoneParamsPassing.choosedItemList != null && 2 >= slots[i].ObservedItem.mSoulStone.m_SoulAttr.Quality)
                {
                    UICheckbox cb = slots[i].gameObject.GetComponent<UICheckbox>();
                    cb.isChecked = false;
                }
            }
        }

    }

}

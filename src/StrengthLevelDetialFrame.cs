/*
 * Shows the detail panel for one soul strengthening slot (stars, equipped item, level, current and
 * next attribute bonus, upgrade cost) and drives single and one-key upgrades. ShowSlot sets m_slot
 * and calls UpdateSlot, which reads all values from Hero.MyHero.myRoleData and builds the bonus
 * text through szCurEffect and szNexEffect. Refreshes also arrive through the GlobalTools
 * OnRefreshSoulUI event, subscribed in Start and removed in OnDestroy. Auto-upgrade state is held
 * in SoulManager.MySoulManager.m_bIsAutoUpdating. Update copies that state onto the one-key button
 * label every frame, and deactivating the frame clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class StrengthLevelDetialFrame : IFrame
{
    

    /// <summary>
    /// UpdateSlot points its slot at the equipment slot linked to m_slot. Whether ObservedItem is
    /// null decides, for every section, between the item bonus text and the generic part
    /// description.
    /// </summary>
    public UIEquipmentSlot equipSlot;
    public UILocalize name;
    public UILocalize part;
    public UILocalize level;
    public UILabel currentEffect;
    public UILabel nextEffect;
    public UILabel cost;
    public UIEventListener btn_upLevel;
    public GameObject nextGo;
    public GameObject curGo;
    public GameObject costGo;
    /// <summary>
    /// The slot on display. Only ShowSlot assigns it, and it is cast to int to index
    /// mSoulUpdateStar, mSoulUpdate and SoulUpdate.dic, so it must be a valid index there before
    /// UpdateSlot runs.
    /// </summary>
    SoulSlot m_slot;
    public UILocalize Loc_NoSlotCur;
    public UILocalize Loc_NoSlotNext;

    /// <summary>
    /// One sprite per possible star. UpdateSlot fades the ones beyond the current star count
    /// instead of hiding them.
    /// </summary>
    public UISprite[] sp_Stars;

    /// <summary>
    /// Effect objects hidden in Start and on every activation. OnSoulEQLvUP resets the entry at
    /// index 4, so the array needs at least five entries.
    /// </summary>
    public GameObject[] go_Fx;
    public UILocalize loc_Btn_OnkeyUpLevel;
    public UIEventListener btn_OneKeyUpLevel;

    #region Unity function
    /// <summary>
    /// Wires both buttons and both global events, then hides every effect. btn_upLevel may be left
    /// unassigned, which is why it alone is null-checked.
    /// </summary>
    protected override void Start()
    {
        if (null != btn_upLevel)
        {
            btn_upLevel.onClick += new UIEventListener.VoidDelegate(OnLevelUp);
        }
        // UpdateSlot runs on each OnRefreshSoulUI raise. OnDestroy removes this handler, so the
        // global event stops calling into a destroyed frame.
        GlobalTools.Instance.OnRefreshSoulUI += UpdateSlot;
        foreach (var item in go_Fx)
        {
            item.SetActive(false);
        }
        btn_OneKeyUpLevel.onClick +=OnOneKey;
        GlobalTools.Instance.OnSoulEQLvUP += OnSoulEQLvUP;
        base.Start();
    }

    /// <summary>
    /// Passes the current slot to SoulManager. Update shows the label "OneUpStop" while
    /// m_bIsAutoUpdating is true, so the same button serves to start and to stop.
    /// </summary>
    private void OnOneKey(GameObject go)
    {
        SoulManager.MySoulManager.AutoUpdateSoulEq(m_slot);
    }

    /// <summary>
    /// Only level-up notifications whose value is 3 or more replay the fifth effect object; smaller
    /// values show nothing here.
    /// </summary>
    private void OnSoulEQLvUP(int i)
    {
        if (i >=3)
        {
            NGUITools.ResetGameObject(go_Fx[4]);
        }
    }

    void OnDestroy()
    {
        GlobalTools.Instance.OnRefreshSoulUI -= UpdateSlot;
        GlobalTools.Instance.OnSoulEQLvUP -= OnSoulEQLvUP;
    }
    /// <summary>
    /// Redraws only when SoulUpdate reports success. On failure the panel keeps its old values.
    /// </summary>
    void OnLevelUp(GameObject go)
    {
        if (Hero.MyHero.myRoleData.SoulUpdate(m_slot))
        {
            ShowSlot(m_slot);
        }
    }

    /// <summary>
    /// Rebuilds every widget from role data for m_slot. It runs from ShowSlot and from each
    /// OnRefreshSoulUI, so it must stay cheap and free of side effects on game state.
    /// </summary>
    void UpdateSlot()
    {
        int iStars = Hero.MyHero.myRoleData.mSoulUpdateStar[(int)m_slot];
        for (int i = 0; i < sp_Stars.Length; i++)
        {
            Color _c = sp_Stars[i].color;
            // Example: with 5 sprites and iStars = 2, sprites 0 and 1 get alpha 1 and sprites 2 to
            // 4 get alpha 0.15.
            _c.a = (i < iStars) ? 1f : 0.15f;
            sp_Stars[i].color = _c;
        }

        // The slot is set before any ObservedItem check below, so those checks see the item for
        // the new m_slot.
        equipSlot.slot = Hero.MyHero.myRoleData.GetSlotbySoulSlot(m_slot);
        if (null != equipSlot.ObservedItem)
        {
            name.Key = equipSlot.ObservedItem.name;
            name.gameObject.GetComponent<UILabel>().color = equipSlot.ObservedItem.ItemColor;
        }
        else
        {
            name.Key = string.Empty;
        }
        part.Key = SoulUpdate.dic[(int)m_slot].PartName;
        // The level number goes into RepacleText before Key is set, so the "InsertLV" text is
        // built with the new value.
        level.RepacleText = new string[] { Hero.MyHero.myRoleData.mSoulUpdate[(int)m_slot].ToString() };
        level.Key = "InsertLV";



        // With an item, the current bonus lists its attributes. Without one, Loc_NoSlotCur shows
        // "StrengthLevelDes" filled with the localized part name and SoulEffect(m_slot)[0]
        // followed by "%".
        if (null != equipSlot.ObservedItem)
        {
            currentEffect.gameObject.SetActive(true);
            currentEffect.text = szCurEffect;
            Loc_NoSlotCur.gameObject.SetActive(false);
        }
        else
        {
            Loc_NoSlotCur.gameObject.SetActive(true);
            currentEffect.gameObject.SetActive(false);
            Loc_NoSlotCur.RepacleText = new string[] { Localization.instance.Get(SoulUpdate.dic[(int)m_slot].PartName), Hero.MyHero.myRoleData.SoulEffect(m_slot)[0].ToString() + "%" };
            Loc_NoSlotCur.Key = "StrengthLevelDes";
        }
        // SoulEffect(m_slot)[1] is the percentage that szNexEffect and Loc_NoSlotNext display. At
        // zero or below the whole next-level block is hidden.
        int effectValue = Hero.MyHero.myRoleData.SoulEffect(m_slot)[1];
        if (effectValue > 0)
        {
            nextGo.SetActive(true);
            if (null != equipSlot.ObservedItem)
            {
                nextEffect.gameObject.SetActive(true);
                nextEffect.text = szNexEffect;
                Loc_NoSlotNext.gameObject.SetActive(false);
            }
            else
            {
                nextEffect.gameObject.SetActive(false);
                Loc_NoSlotNext.gameObject.SetActive(true);
                Loc_NoSlotNext.RepacleText = new string[] { Localization.instance.Get(SoulUpdate.dic[(int)m_slot].PartName), Hero.MyHero.myRoleData.SoulEffect(m_slot)[1].ToString() + "%" };
                Loc_NoSlotNext.Key = "StrengthLevelDes";
            }
        }
        else
        {
            nextGo.SetActive(false);
        }

        // A cost of zero or less hides the cost row rather than showing "0".
        int costVale = Hero.MyHero.myRoleData.GetSoulUpdateCost(m_slot);
        if (costVale > 0)
        {
            costGo.SetActive(true);
            cost.text = costVale.ToString();
        }
        else
        {
            costGo.SetActive(false);
        }
    }

    /// <summary>
    /// Activation hides leftover effects. Deactivation sets the global auto-upgrade flag to false,
    /// so closing the panel ends the one-key run.
    /// </summary>
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            foreach (var item in go_Fx)
            {
                item.SetActive(false);
            }
        }
        else
        {
            SoulManager.MySoulManager.m_bIsAutoUpdating = false;
        }
    }

    /// <summary>
    /// The key is compared before being assigned, so UILocalize is refreshed only when the
    /// auto-upgrade state actually changes, not every frame.
    /// </summary>
    protected override void Update()
    {
        base.Update();

        if (SoulManager.MySoulManager.m_bIsAutoUpdating)
        {
            if (loc_Btn_OnkeyUpLevel.key != "OneUpStop")
            {
                loc_Btn_OnkeyUpLevel.Key = "OneUpStop";
            }
        }
        else
        {
            if (loc_Btn_OnkeyUpLevel.key != "OneUpLevel")
            {
                loc_Btn_OnkeyUpLevel.Key = "OneUpLevel";
            }
        }
    }
    #endregion

    #region Mono Function

    //下一级属性加成提示
    string szNexEffect
    {
        // Builds one line per attribute with a positive value from GetBaseAttrDataForRoleEX. Each
        // line is tagged with the next-level percentage SoulEffect(m_slot)[1]. Returns an empty
        // string when no item is equipped.
        get
        {
            if (null == equipSlot.ObservedItem) return string.Empty;


            StringBuilder sb = new StringBuilder();
            InvGameItem slotItem = equipSlot.ObservedItem;
            Dictionary<string, string> slotDict = new Dictionary<string, string>();
            slotDict.Clear();

            //选择部位栏上的装备
            
            int noExtAttrValue = 0;
            // Each attribute is stored under the property name for a fixed EquipPropertyDefine id.
            // Values of zero or less are skipped, and two ids with the same name would overwrite
            // each other.
            noExtAttrValue = slotItem.GetBaseAttrDataForRoleEX(ItemAddAttr.ItemAttr_Attack);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(5)] = noExtAttrValue.ToString();


            noExtAttrValue = slotItem.GetBaseAttrDataForRoleEX(ItemAddAttr.ItemAttr_ArmorClass);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(6)] = noExtAttrValue.ToString();
          
            noExtAttrValue = slotItem.GetBaseAttrDataForRoleEX(ItemAddAttr.ItemAttr_HP);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(22)] = noExtAttrValue.ToString();
           
            noExtAttrValue = slotItem.GetBaseAttrDataForRoleEX(ItemAddAttr.ItemAttr_AllRes);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(7)] = noExtAttrValue.ToString();
            
            noExtAttrValue = slotItem.GetBaseAttrDataForRoleEX(ItemAddAttr.ItemAttr_FireRes);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(9)] = noExtAttrValue.ToString();
            
            noExtAttrValue = slotItem.GetBaseAttrDataForRoleEX(ItemAddAttr.ItemAttr_WaterRes);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(8)] = noExtAttrValue.ToString();
           
            noExtAttrValue = slotItem.GetBaseAttrDataForRoleEX(ItemAddAttr.ItemAttr_LightRes);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(10)] = noExtAttrValue.ToString();
       
            noExtAttrValue = slotItem.GetBaseAttrDataForRoleEX(ItemAddAttr.ItemAttr_PoisonRes);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(11)] = noExtAttrValue.ToString();
          
            noExtAttrValue = slotItem.GetBaseAttrDataForRoleEX(ItemAddAttr.ItemAttr_CriClass);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(13)] = noExtAttrValue.ToString();
           
            noExtAttrValue = slotItem.GetBaseAttrDataForRoleEX(ItemAddAttr.ItemAttr_DodgeClass);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(12)] = noExtAttrValue.ToString();




            // showIndex puts a "\n" before every line except the first, so the text has no leading
            // or trailing blank line.
            int showIndex = 0;
            foreach (var o in slotDict)
            {
                if ((0 != showIndex))
                {
                    sb.Append("\n");
                }

                string szKey = Localization.instance.Get(o.Key);
                sb.Append(szKey);
                sb.Append("  +" + o.Value);
                // NGUI colour markup: [00ff00] turns the percentage green and [-] restores the
                // colour. Example: attack 120 with next percentage 15 gives "<attack name>
                // +120(15%)" with "(15%)" in green.
                sb.Append("[00ff00](" + Hero.MyHero.myRoleData.SoulEffect(m_slot)[1].ToString() + "%)[-]");
                showIndex++;
            }
            return sb.ToString();
        }
    }


    //当前属性加成提示
    string szCurEffect
    {
        // Same layout as szNexEffect. It reads values from GetBaseAttrDataForRole(..., false) and
        // tags them with the current percentage SoulEffect(m_slot)[0].
        get
        {
            if (null == equipSlot.ObservedItem) return string.Empty;

            StringBuilder sb = new StringBuilder();
            InvGameItem slotItem = equipSlot.ObservedItem;
            Dictionary<string, string> slotDict = new Dictionary<string, string>();
            slotDict.Clear();

            //选择部位栏上的装备

            int noExtAttrValue = 0;
            // Attributes and EquipPropertyDefine ids are checked in the same order as in
            // szNexEffect, so the current and next texts list matching lines.
            noExtAttrValue = slotItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_Attack, false);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(5)] = noExtAttrValue.ToString();


            noExtAttrValue = slotItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_ArmorClass, false);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(6)] = noExtAttrValue.ToString();

            noExtAttrValue = slotItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_HP, false);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(22)] = noExtAttrValue.ToString();

            noExtAttrValue = slotItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_AllRes, false);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(7)] = noExtAttrValue.ToString();

            noExtAttrValue = slotItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_FireRes, false);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(9)] = noExtAttrValue.ToString();

            noExtAttrValue = slotItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_WaterRes, false);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(8)] = noExtAttrValue.ToString();

            noExtAttrValue = slotItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_LightRes, false);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(10)] = noExtAttrValue.ToString();

            noExtAttrValue = slotItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_PoisonRes, false);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(11)] = noExtAttrValue.ToString();

            noExtAttrValue = slotItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_CriClass, false);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(13)] = noExtAttrValue.ToString();

            noExtAttrValue = slotItem.GetBaseAttrDataForRole(ItemAddAttr.ItemAttr_DodgeClass, false);
            if (noExtAttrValue > 0)
                slotDict[EquipPropertyDefine.Instance.getEquipPropertyName(12)] = noExtAttrValue.ToString();




            int showIndex = 0;
            foreach (var o in slotDict)
            {
                if ((0 != showIndex))
                {
                    sb.Append("\n");
                }

                string szKey = Localization.instance.Get(o.Key);
                sb.Append(szKey);
                sb.Append("  +" + o.Value);
                sb.Append("[00ff00](" + Hero.MyHero.myRoleData.SoulEffect(m_slot)[0].ToString() + "%)[-]");
                showIndex++;
            }
            return sb.ToString();
        }
    }

    #endregion
    /// <summary>
    /// Entry point for picking a slot. It does nothing while the frame is inactive, so the next
    /// ShowSlot after activation is needed to fill the panel.
    /// </summary>
    public void ShowSlot(SoulSlot slot)
    {
       
        if (!bActive)
        {
            return;
        }
        // When the slot changes during an auto-upgrade run, AutoUpdateSoulEq is called with the
        // previous slot (the same call the one-key button makes) before m_slot is replaced.
        if (m_slot != slot && SoulManager.MySoulManager.m_bIsAutoUpdating == true)
        {
            SoulManager.MySoulManager.AutoUpdateSoulEq(m_slot);
        }
        m_slot = slot;
        UpdateSlot();
    }

}

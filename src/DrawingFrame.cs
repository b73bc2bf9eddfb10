/*
 * Drives the crafting panel for the item currently set up in ItemProduceManager: on activation it
 * shows the product, its role limit and up to two base attributes, and fills up to four material
 * slots with held and needed counts. The make button checks the hero level and IsCanProduce, locks
 * itself, runs a progress bar of random length and then asks the manager to produce. The manager's
 * onProduce event later closes the panel after endTime and unlocks the button. Deactivation and
 * destruction both call ClosePrint, and destruction also drops the onProduce subscription.
 */
using UnityEngine;
using System;
using System.Collections.Generic;




public class DrawingFrame : IFrame
{
    public UIDrawingItemSlot equiSlot;

    public UIDrawingItemSlot[] makingsSlot;

    public UIEventListener btn_Close;

    public UIEventListener btn_Make;

    public UILocalize loc_Title;

    public UISprite sp_btn_bk;

    public GameObject go_Effect;

    /// <summary>
    /// Seconds between the onProduce event and EndDraw closing the panel.
    /// </summary>
    public float endTime = 2f;

    public Transform m_progressAnchor;

    /// <summary>
    /// Lower and upper bounds, in seconds, for the random progress bar length.
    /// </summary>
    public Vector2 progressTime = new Vector2(0.4f,2f);

    public UILocalize loc_RoleType;


    public DrawingFrame()
    {

    }


    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            Refresh();


        }
        else
        {
            ItemProduceManager.MyItemProduceManager.ClosePrint();
        }
    }

    void OnDestroy()
    {
        ItemProduceManager.MyItemProduceManager.ClosePrint();
        // Removes the handler added in OnLoad so the manager no longer calls into this frame after
        // it is destroyed.
        ItemProduceManager.MyItemProduceManager.onProduce -= new ItemProduceManager.voidDelgate(OnProduce);
    }



    public override void OnLoad()
    {
        base.OnLoad();
        btn_Close.onClick += (go) =>
        {
            CommonUIManager.Instance.HideTop();

        };

        btn_Make.onClick += (go) =>
        {
            if (Hero.MyHero.Level < ItemProduceManager.MyItemProduceManager.PrintItem.ItemLimitLevel)
            {
                UIFontEffectManager.AddFontEffect("ItemLevelUnSatisfy", new string[] { Hero.MyHero.Level.ToString(), ItemProduceManager.MyItemProduceManager.PrintItem.baseItem.limitlevel.ToString() }, true, 3, 0.2f, 0, 0.3f, 0, false, false);
                return;
            }

            if (ItemProduceManager.MyItemProduceManager.IsCanProduce)
            {
                // Disabling the collider blocks repeated clicks while production runs; only
                // EndDraw enables it again.
                btn_Make.collider2D.enabled = false;
                ProgressFrame.m_Pos = m_progressAnchor.position;
                // With the default bounds the bar lasts a random 0.4 to 2 seconds before
                // ProgressMake runs.
                ProgressFrame.SetCall(ProgressMake, UnityEngine.Random.Range(progressTime.x, progressTime.y), "Compounding",new object[]{});
                NGUITools.ResetGameObject(go_Effect);
          
            }



        };

        ItemProduceManager.MyItemProduceManager.onProduce += new ItemProduceManager.voidDelgate(OnProduce);
    }


    private void ProgressMake(params object[] args)
    {
        go_Effect.SetActive(false);
        if (GlobalTools.Instance.onShaLou != null)
            GlobalTools.Instance.onShaLou(true);
        ItemProduceManager.MyItemProduceManager.ApplyProduceItem();
        UIFontEffectManager.AddFontEffect("makesessc", null, true, 3, 0.2f, 0, 0.3f, 0,false,false);
    }

    /// <summary>
    /// Runs when the manager raises onProduce; EndDraw is deferred by endTime seconds, 2 by
    /// default.
    /// </summary>
    private void OnProduce()
    {
        if (GlobalTools.Instance.onShaLou != null)
            GlobalTools.Instance.onShaLou(false);
        Hero.PlaySound(228);
        Invoke("EndDraw", endTime);


    }

    void EndDraw()
    {
        CommonUIManager.Instance.HideTop();
        btn_Make.collider2D.enabled = true;
    }


    private void ShowResult()
    {
        InvGameItem tmp = ItemProduceManager.MyItemProduceManager.GetProduct();
        // A null product is only logged and the slot is left as it is.
        if (tmp == null)
        {
            UTools.__LogInfo("ffffff");
            return;
        }
        loc_Title.Key = ItemProduceManager.MyItemProduceManager.GetPrintName();
        equiSlot.loc_Name.Key = tmp.name;
        string d = "fff7c2";
        // The role text gets the second markup color only when the item has a non-zero role limit
        // that differs from the hero's role type.
        if (tmp.ItemLimitRole != Hero.MyHero.RoleType && tmp.ItemLimitRole !=  0)
        {
            d = "ff0000";
        }
        // Role values start at 1 and map to proessions[role - 1], so role 2 reads entry 1; a value
        // of 0 reads entry 0.
        if (tmp.ItemLimitRole != 0)
        {
            loc_RoleType.RepacleText = new string[] { "[" + d + "]" + Localization.instance.Get(ProfessionDefine.proessions[tmp.ItemLimitRole-1]) + "[-]" };
        }
        else
        {
            loc_RoleType.RepacleText = new string[] { "[" + d + "]" + Localization.instance.Get(ProfessionDefine.proessions[0]) + "[-]" };
        }
        
        loc_RoleType.Key = "RoleType";
     
     (equiSlot.loc_Name.gameObject.GetComponent("UILabel") as UILabel).color = tmp.ItemColor;
        equiSlot.IconName = tmp.baseItem.iconName;
        equiSlot.sp_Quality.spriteName = UIItemSlot.GetQualityMaskName(tmp.ItemQuality);
        List<ExtraAttr> baseAttr = tmp.GetBaseAttrDataForRoleList(false);
        // Each of the two attribute labels is shown only when the list has an entry for it, so a
        // null or empty list hides both.
        if (baseAttr != null && baseAttr.Count >= 1)
        {
            equiSlot.lbs_attr[0].gameObject.SetActive(true);
            string desStr = EquipPropertyDefine.Instance.getEquipPropertyName((int)baseAttr[0].m_Index);
            equiSlot.lbs_attr[0].text =  Localization.instance.Get(desStr) + "  +" + baseAttr[0].m_Attr.ToString();
        }
        else
        {
            equiSlot.lbs_attr[0].gameObject.SetActive(false);
        }
        if (baseAttr != null && baseAttr.Count >= 2)
        {
            equiSlot.lbs_attr[1].gameObject.SetActive(true);
            string desStr = EquipPropertyDefine.Instance.getEquipPropertyName((int)baseAttr[1].m_Index);
            equiSlot.lbs_attr[1].text =  Localization.instance.Get(desStr) + "  +" + baseAttr[1].m_Attr.ToString();
        }
        else
        {
            equiSlot.lbs_attr[1].gameObject.SetActive(false);
        }


      
        equiSlot.lb_Num.text = string.Empty;
    }


    void Refresh()
    {
        go_Effect.SetActive(false);
        ShowResult();
        ShowMakings();

        NetLogic.Instance.GetIfGuidUIOpened(GuidUIType.Crafting);
    }


    void ShowMakings()
    {
        // Slots 0 to num - 1 are filled from the manager and the rest up to index 3 are hidden and
        // cleared. The code therefore expects num to be at most 4 and makingsSlot to hold four
        // entries.
        int num = ItemProduceManager.MyItemProduceManager.GetMaterialNum();
        int i = 0;
        UTools.__LogInfo("=====================:"+num.ToString());
        for (; i < num; i++)
        {
            makingsSlot[i].gameObject.SetActive(true);
            makingsSlot[i].IconName = ItemProduceManager.MyItemProduceManager.GetMaterialIcon(i);
            int nHaveNum = ItemProduceManager.MyItemProduceManager.GetMaterialNum(i);
            int nNeedNum = ItemProduceManager.MyItemProduceManager.GetMaterialNeedNum(i);
            // Counts where enough are held are wrapped in color markup. For example, 5 held of 3
            // needed shows as a colored 5/3, while 2 of 3 stays plain.
            if (nHaveNum >= nNeedNum)
                makingsSlot[i].lb_Num.text = "[00ff00]" + nHaveNum.ToString() + "/" + nNeedNum.ToString() + "[-]";
            else
                makingsSlot[i].lb_Num.text = nHaveNum.ToString() + "/" + nNeedNum.ToString();
            makingsSlot[i].index = i;
            makingsSlot[i].m_BWayPoint = true;
            int itemQ = 0;
            Color itemColor = ItemProduceManager.MyItemProduceManager.GetMaterialColor(i, ref itemQ);
            makingsSlot[i].sp_Quality.spriteName = UIItemSlot.GetQualityMaskName(itemQ);
            makingsSlot[i].loc_Name.Key = ItemProduceManager.MyItemProduceManager.GetMaterialName(i);
           
            (makingsSlot[i].loc_Name.gameObject.GetComponent("UILabel") as UILabel).color = itemColor;
        }
        for (int j = i; j < 4; j++)
        {
            makingsSlot[j].gameObject.SetActive(false);
            makingsSlot[j].sp_icon.atlas = null;
            makingsSlot[j].sp_icon.spriteName = string.Empty;
            makingsSlot[j].loc_Name.Key = string.Empty;
            makingsSlot[j].lb_Num.text = string.Empty;
        }
        
        Color tmp = sp_btn_bk.color;
        // The make button's background is fully opaque when production is possible and faded to
        // 0.15 alpha otherwise.
        tmp.a = ItemProduceManager.MyItemProduceManager.IsCanProduce ? 1f : 0.15f;
        sp_btn_bk.color = tmp;
    }
}

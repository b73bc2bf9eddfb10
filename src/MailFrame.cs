/*
 * Runs a shop-style item frame. ShowMenu selects a category tab, records it in MallManager,
 * rebuilds one pooled page dot per page and opens page 0. ShowPage asks MallManager for that
 * page's items and binds each to a child of the dynamic list panel as a UIMailItemSlot. Clicking a
 * slot marks it through its sp_h sprite and shows a tooltip. Preview and Detail then switch the
 * right-hand area between a dressed dummy and the tooltip. The dummy is built from a copy of the
 * hero's outfit taken in OnActive, so previews layer onto that snapshot.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class MailFrame : IFrame
{
    public UIEventListener[] btn_Menus;
    public UISprite[] sp_Menus;
    public List<UIMailItemSlot> slots;
    public UILabel lb_Dimand;
    public UIEventListener pointTemplate;
    public UIEventListener btn_Preview;
    public UITooltip tooltip;
    public InGameDummy dumyPreview;
    public UIEventListener btn_Detail;
    public GameObject go_Des;
    public UIGrid grid;
    public UILocalize loc_Des;
    public UIDynamicListDragPannel dyContentPanel;

    /// <summary>
    /// Horizontal spacing, in local units, between neighbouring page dots.
    /// </summary>
    float PointDistance = 50f;

    /// <summary>
    /// Highlight widget of each page dot, in the same order as m_Points; ShowPage enables only the
    /// entry at the shown page index.
    /// </summary>
    List<UIWidget> m_PointSps = new List<UIWidget>();
    List<GameObject> m_Points = new List<GameObject>();
    /// <summary>
    /// Working copy of the hero's six dressing model ids; OnPreview overwrites entries so the dummy
    /// wears the previewed item over the current outfit.
    /// </summary>
    int[] DressModels = new int[6];
    int WeaponId = -1;
    int WindId = -1;
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if(active)
        {
            // Re-taking the snapshot on each activation discards equipment written in by earlier
            // previews.
            for(int j=0; j<6; j++)
            {
                DressModels[j] = Hero.MyHero.DressingModels[j];
                WeaponId = Hero.MyHero.WeaponID;
                WindId = Hero.MyHero.WingModelID;
            }
            RefreshGem();
            ActivityManager.MyActivityManager.m_bGiftShine = false;
        }
    }
    public override void SetParam(int param)
    {
        base.SetParam(param);
        ShowMenu(param);
    }

    public void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        if (type == Hero.E_ATTR_DATA.GEM&&bActive)
        {
           RefreshGem();
        }
    }
    void RefreshGem()
    {
        string str = string.Empty;
        // Large balances are shortened by integer division, e.g. 12,345,678 becomes "12345K",
        // while exactly 10,000,000 is still shown in full.
        if (Hero.MyHero.Gem > 10000000)
        {
            str = (Hero.MyHero.Gem / 1000).ToString() + "K";
        }
        else
        {
            str = Hero.MyHero.Gem.ToString();
        }

        // Assigns only when the text actually differs.
        if (lb_Dimand.text != str)
        {
            lb_Dimand.text = str;
        }

    }
    /// <summary>
    /// Tab i gets the only enabled sp_Menus sprite and, unless i is 4, the description key
    /// "MailDesDetial" plus i, e.g. tab 2 gives "MailDesDetial2"; tab 4 keeps the previous key.
    /// </summary>
    void ShowMenu(int i)
    {
        MallManager.MyMallManager.m_CurrentPage = i;
        go_Des.SetActive(true);
        tooltip.gameObject.SetActive(false);
        dumyPreview.gameObject.SetActive(false);
        for (int j = 0; j < sp_Menus.Length; j++)
        {
            sp_Menus[j].enabled = j == i ? true : false;
            if (i != 4 && j == i)
            {
                loc_Des.Key = "MailDesDetial" + i;
            }
        }
        // Dots from the previous tab go back to the pool first, because the new tab may have a
        // different page count.
        foreach (GameObject point in m_Points)
        {
            ObjectPool.poolHandle.DestroyObject(point, false);
        }
        m_Points.Clear();
        m_PointSps.Clear();

        int PageNum = MallManager.MyMallManager.m_nPageNum;
        for (int j = 0; j < PageNum; j++)
        {
            GameObject point = ObjectPool.poolHandle.CreateObject(pointTemplate.gameObject, Vector3.zero, Quaternion.identity);
            // The dot's name holds its page index, which OnClickPage parses back with
            // Convert.ToInt32.
            point.name = j.ToString();
            m_Points.Add(point);
            UIEventListener ev = point.GetComponent<UIEventListener>();
            UIWegitSave ws = point.GetComponent<UIWegitSave>();
            m_PointSps.Add(ws.ws[0]);
            ev.onClick += OnClickPage;

            Transform spTrans = point.transform;
            spTrans.parent = pointTemplate.transform.parent;
            spTrans.localScale = Vector3.one;
            // Offsets are measured from the template's x. With three pages, j = 0, 1, 2 gives (j -
            // 1.5) * 50 = -75, -25 and 25.
            spTrans.localPosition = new Vector3((j - PageNum / 2f) * PointDistance + pointTemplate.transform.localPosition.x, pointTemplate.transform.localPosition.y, pointTemplate.transform.localPosition.z);
        }

        ShowPage(0);
        // Clears the highlight on every list child, so no item stays selected after a tab switch.
        foreach (GameObject _go in dyContentPanel.Childs)
        {
            UIMailItemSlot us = _go.GetComponent<UIMailItemSlot>();
            us.sp_h.enabled = false;
        }
    }

    /// <summary>
    /// Collects the slots currently in the panel and subscribes the item, preview, detail and tab
    /// buttons plus the static hero attribute event.
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();
        slots.Clear();
        foreach (GameObject _go in dyContentPanel.Childs)
        {
            UIMailItemSlot us = _go.GetComponent<UIMailItemSlot>();
            slots.Add(us);
            us.OnClickItem += OnClickItem;
            us.m_mf = this;
            BuyOffsetControl.my.m_mf = this;
        }
        btn_Preview.onClick += OnPreview;
        btn_Detail.onClick += OnDetail;
        foreach (UIEventListener ev in btn_Menus)
        {
            ev.onClick += OnChangePage;
        }
        Hero.onAttrDataChanged += OnAttrDataChanged;
    }

    void OnDestroy()
    {
        // Removes the static subscription so the hero event no longer reaches a destroyed frame.
        Hero.onAttrDataChanged -= OnAttrDataChanged;
    }

    public void NextPage()
    {
        // Page indices run from 0 to m_nPageNum - 1; at the last page this does nothing.
        if (MallManager.MyMallManager.nItemPage < MallManager.MyMallManager.m_nPageNum - 1)
            ShowPage(MallManager.MyMallManager.nItemPage + 1);
    }

    public void LastPage()
    {
        if (MallManager.MyMallManager.nItemPage > 0)
            ShowPage(MallManager.MyMallManager.nItemPage - 1);
    }

    void OnChangePage(GameObject go)
    {
        // The last menu button is not a tab; it opens the exchange-code frame instead.
        if (go == btn_Menus[btn_Menus.Length-1].gameObject)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_EXCHANGE_CODE_FRAME, null, false);
        }
        else
        {
            for (int j = 0; j < btn_Menus.Length; j++)
            {
                if (btn_Menus[j].gameObject == go)
                {
                    // Clicking the tab that is already selected does nothing, because its sprite
                    // is the enabled one.
                    if (!sp_Menus[j].enabled)
                        ShowMenu(j);
                }
            }
        }
    }

    /// <summary>
    /// Uses the first highlighted slot whose item is equipment, a ring or a pet; if none matches,
    /// nothing changes.
    /// </summary>
    void OnPreview(GameObject go)
    {
        InvGameItem item = null;
        foreach (GameObject _go in dyContentPanel.Childs)
        {
            UIMailItemSlot us = _go.GetComponent<UIMailItemSlot>();
            if (us.m_MailItem != null && (us.sp_h.enabled))
            {
                if (us.m_MailItem.IsEquipment() || us.m_MailItem.baseItem.type==(int)ItemType.Ring||us.m_MailItem.baseItem.type==(int)ItemType.PET)
                {
                    item = us.m_MailItem;
                    break;
                }
            }
        }
        if (item != null)
        {
            go_Des.SetActive(false);
            // Three branches: equipment puts one piece on the dummy, a ring dresses the whole set
            // it belongs to, and a pet shows the pet model.
            if (item.baseItem.type !=(int)ItemType.Ring&& item.baseItem.type!=(int)ItemType.PET)
            {
                dumyPreview.gameObject.SetActive(true);
                tooltip.gameObject.SetActive(false);
                ItemBase.Slot slot = item.baseItem.slot;
                EquipPart equipPart = ItemBase.ConvertFromSlot(slot);
                // A weapon replaces WeaponId; any other slot is converted to an EquipPart and used
                // as the index into DressModels.
                if (slot != ItemBase.Slot.Weapon)
                {
                    DressModels[(int)equipPart] = (int)item.baseItem.eqpartID;
                }
                else
                {
                    WeaponId = (int)item.baseItem.eqpartID;
                }
                dumyPreview.ClearData();
                dumyPreview.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex, DressModels, WeaponId, WindId);
            }
            else if (item.baseItem.type==(int)ItemType.Ring)
            {
                dumyPreview.gameObject.SetActive(true);
                tooltip.gameObject.SetActive(false);
                // Every piece of the ring's set except weapon and belt is written into
                // DressModels, and the dummy is then scaled to 1.3.
                SingleSet set = item.GetSetBelongto;
                List<InvGameItem> equips = set.Equipments;
                foreach (InvGameItem equip in equips)
                {
                    ItemBase.Slot slot = equip.baseItem.slot;
                    EquipPart equipPart = ItemBase.ConvertFromSlot(slot);
                    if (slot != ItemBase.Slot.Weapon && slot != ItemBase.Slot.Belt)
                    {
                        DressModels[(int)equipPart] = (int)equip.baseItem.eqpartID;
                    }
                }
                dumyPreview.ClearData();
                dumyPreview.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex, DressModels, WeaponId, WindId);
                dumyPreview.mDummyPosition.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            }
            else 
            {
                dumyPreview.gameObject.SetActive(true);
                tooltip.gameObject.SetActive(false);
                // The item's EffectTime value is used as the PetConfig key, which gives the prefab
                // id to display.
                int petConfigId = (int)item.baseItem.EffectTime;
                int petId = PetConfig.dic[petConfigId].nPetPrefab;
                dumyPreview.SetPet(petId);
                // Resets the scale, which the ring branch may have enlarged.
                dumyPreview.mDummyPosition.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Shows the tooltip for the first highlighted slot; the preview button is visible only for
    /// equipment, rings and pets.
    /// </summary>
    void OnDetail(GameObject go)
    {
        go_Des.SetActive(false);
        dumyPreview.gameObject.SetActive(false);
        tooltip.gameObject.SetActive(true);
        foreach (GameObject _go in dyContentPanel.Childs)
        {
            UIMailItemSlot us = _go.GetComponent<UIMailItemSlot>();
            if (us.sp_h.enabled)
            {
                tooltip.ShowToolTip(Vector3.zero, false, us.m_MailItem, null, null, false, false, false, false);
                btn_Preview.gameObject.SetActive(us.m_MailItem.IsEquipment() || us.m_MailItem.baseItem.type == (int)ItemType.Ring||us.m_MailItem.baseItem.type==(int)ItemType.PET);
                break;
            }
        }
    }
    /// <summary>
    /// index addresses both slots and the panel children; ShowPage fills slots in child order, so
    /// the two line up. Empty slots are ignored.
    /// </summary>
    public void OnClickItem(int index)
    {
        if (slots[index].m_MailItem == null)
        {
            return;
        }
        int ii = 0;
        foreach (GameObject _go in dyContentPanel.Childs)
        {
            UIMailItemSlot us = _go.GetComponent<UIMailItemSlot>();
            us.sp_h.enabled = index == ii ? true : false;
            ii++;
        }
        if (slots[index].m_MailItem.IsEquipment() || slots[index].m_MailItem.baseItem.type == (int)ItemType.Ring||slots[index].m_MailItem.baseItem.type==(int)ItemType.PET)
        {
            // While the dummy is open, clicking another previewable item updates the preview
            // instead of switching to the tooltip.
            if (dumyPreview.gameObject.activeSelf)
            {
                OnPreview(null);
                return;
            }
        }

        go_Des.SetActive(false);
        dumyPreview.gameObject.SetActive(false);
        tooltip.gameObject.SetActive(true);
        tooltip.ShowToolTip(Vector3.zero, false, slots[index].m_MailItem, null, null, false, false, false, false);
        btn_Preview.gameObject.SetActive(slots[index].m_MailItem.IsEquipment() || slots[index].m_MailItem.baseItem.type == (int)ItemType.Ring||slots[index].m_MailItem.baseItem.type==(int)ItemType.PET);

    }

    void OnClickPage(GameObject go)
    {
        int page = Convert.ToInt32(go.name);
        ShowPage(page);
    }

    void ShowPage(int page)
    {
        // Each page rebinds from scratch: the slot list and the panel's child list are cleared,
        // and the dots are highlighted for the new page.
        slots.Clear();
        dyContentPanel.Childs.Clear();
        for (int j = 0; j < m_PointSps.Count; j++)
        {
            m_PointSps[j].enabled = j == page ? true : false;
        }
        MallManager.MyMallManager.SetPage(page);
        int childscount = dyContentPanel.Childs.Count;
        int mailitemcount = MallManager.MyMallManager.m_CurrentPageItems.Count;
        // The panel only grows; when it has more children than items, the extra children are
        // hidden by the final loop.
        if (childscount < mailitemcount)
        {
            dyContentPanel.Create(mailitemcount - childscount);
        }
        List<GameObject> MailChilds = dyContentPanel.Childs;
        int i = 0;
        for (; i < MallManager.MyMallManager.m_CurrentPageItems.Count; i++)
        {
            // Each binding is guarded separately, so one failing child is logged and the remaining
            // items still bind.
            try
            {
                UIMailItemSlot uis = MailChilds[i].GetComponent<UIMailItemSlot>();
                uis.gameObject.SetActive(true);
                uis.m_Index = i;
                uis.m_MailItem = MallManager.MyMallManager.m_CurrentPageItems[i];
                uis.OnClickItem = OnClickItem;
                uis.m_mf = this;
                slots.Add(uis);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
        // Here i equals the item count, so every child from that position on is hidden.
        for (int j = i; j < MailChilds.Count; j++)
        {
            MailChilds[j].gameObject.SetActive(false);
        }
    }

}

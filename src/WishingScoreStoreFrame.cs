/*
 * Score store for the wishing activity: shows WishingScoreManager's items one page at a time, with
 * page dots built from a pooled template and a tooltip or character preview for the clicked item.
 * On activation the hero's dressing models, weapon and wing ids are copied into local fields and
 * page 0 is shown. OnPreview changes those copies, not the hero, so preview changes build up until
 * the next activation resets them. ShowMenu rebuilds the dots and calls ShowPage, which loads the
 * page through the manager and fills the slots. The static My points at the last awakened
 * instance, and RefreshScore writes a score into the label.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class WishingScoreStoreFrame : IFrame
{
    public static WishingScoreStoreFrame My;
    /// <summary>
    /// Horizontal spacing between page dots in local units.
    /// </summary>
    private float PointDistance = 50;
    public UIWishingStoreItemSlot[] m_Slot;
    public UIEventListener pointTemplate;
    public UITooltip tooltip;

    public UIEventListener btn_Preview;
    public InGameDummy dumyPreview;
    public UIEventListener btn_Detail;

    public GameObject go_Des;

    public UILabel lb_score;

    /// <summary>
    /// Preview copies of the hero's six dressing models, weapon id and wing id, passed to the
    /// preview dummy.
    /// </summary>
    int[] DressModels = new int[6];
    int WeaponId = -1;
    int WindId = -1;
    List<GameObject> m_Points = new List<GameObject>();
    List<UIWidget> m_PointSps = new List<UIWidget>();

    void Awake()
    {
        My = this;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active)//初始化预览角色
        {
            for (int i = 0; i < 6; ++i )
            {
                DressModels[i] = Hero.MyHero.DressingModels[i];
                WeaponId = Hero.MyHero.WeaponID;
                WindId = Hero.MyHero.WingModelID;
            }
            ShowMenu(0);
        }
    }

    public void RefreshScore(int nScore)
    {
        lb_score.text = nScore.ToString();
    }

    public override void OnLoad()
    {
        base.OnLoad();

        foreach (UIWishingStoreItemSlot slot in m_Slot)
        {
            slot.OnClickItem += OnClickItem;
            // Registers this frame with UIWishingStoreBuyOffsetControl.my; the same value is
            // assigned once per slot.
            UIWishingStoreBuyOffsetControl.my.m_wf = this;
        }
    }

    public void ShowMenu(int i)
    {
        WishingScoreManager.Instance.m_CurrentPage = i;
        go_Des.SetActive(true);
        tooltip.gameObject.SetActive(false);
        dumyPreview.gameObject.SetActive(false);

        // Old dots go back to the pool before new ones are made, because the page count can differ
        // between calls.
        foreach (GameObject go in m_Points)
        {
            ObjectPool.poolHandle.DestroyObject(go);
        }
        m_Points.Clear();
        m_PointSps.Clear();

        int num = WishingScoreManager.Instance.m_nPageNum;
        for (int j = 0; j < num; j++)
        {
            GameObject point = ObjectPool.poolHandle.CreateObject(pointTemplate.gameObject, Vector3.zero, Quaternion.identity);
            // The dot's name is its page index, which OnClickPage parses back.
            point.name = j.ToString();
            m_Points.Add(point);
            UIEventListener listen = point.GetComponent<UIEventListener>();
            UIWegitSave s = point.GetComponent<UIWegitSave>();
            // The first widget saved on the dot is its highlight, which ShowPage turns on only for
            // the current page.
            m_PointSps.Add(s.ws[0]);
            listen.onClick += OnClickPage;
            Transform cxtans = point.transform;
            cxtans.parent = pointTemplate.transform.parent;
            cxtans.localScale = Vector3.one;
            // Dots are centred on the template's x: with 3 pages the offsets are -75, -25 and 25.
            cxtans.localPosition = new Vector3((j - num / 2.0f) * PointDistance + pointTemplate.transform.localPosition.x, pointTemplate.transform.localPosition.y, pointTemplate.transform.localPosition.z);
        }
        // The score comes from the selected activity's first temporary value and is left unchanged
        // when no activity is selected.
        if (ActivityManager.MyActivityManager.m_SelectAc != null)
        lb_score.text = ActivityManager.MyActivityManager.m_SelectAc.m_TempValue[0].ToString();

        foreach (UIWishingStoreItemSlot clot in m_Slot)
        {
            clot.sp_h.enabled = false;
        }

        ShowPage(i);
    }

    public void NextPage()
    {
        if (WishingScoreManager.Instance.nItemPage < WishingScoreManager.Instance.m_nPageNum - 1)
        {
            ShowPage(WishingScoreManager.Instance.nItemPage + 1);
        }
    }

    public void LastPage()
    {
        if (WishingScoreManager.Instance.nItemPage > 0)
        {
            ShowPage(WishingScoreManager.Instance.nItemPage - 1);
        }
    }

    

    public void OnClickItem(int index)
    {
        int i = 0;

        foreach (UIWishingStoreItemSlot slot in m_Slot)
        {
            // Only the clicked slot keeps its highlight, and OnPreview uses that highlight to find
            // the selected item.
            if (index == i)
            {
                slot.sp_h.enabled = true;
            }
            else
            {
                slot.sp_h.enabled = false;
            }
            i++;
        }
        // For a previewable item while the preview is already visible, the preview switches to the
        // new item instead of the tooltip.
        if (m_Slot[index].Item.IsEquipment() || (EItemType)(int)m_Slot[index].Item.baseItem.type == EItemType.WINGNEW || (EItemType)(int)m_Slot[index].Item.baseItem.type == EItemType.SUIT)
        {
            if (dumyPreview.gameObject.activeSelf == true)
            {
                OnPreview(null);
                return;
            }
        }

        go_Des.SetActive(false);
        dumyPreview.gameObject.SetActive(false);
        tooltip.gameObject.SetActive(true);
        tooltip.ShowToolTip(Vector3.zero, false, m_Slot[index].Item);

        // The preview button appears only for equipment, WINGNEW and SUIT items.
        btn_Preview.gameObject.SetActive(m_Slot[index].Item.IsEquipment() || (EItemType)(int)m_Slot[index].Item.baseItem.type == EItemType.WINGNEW || (EItemType)(int)m_Slot[index].Item.baseItem.type == EItemType.SUIT);
    }

    void OnPreview(GameObject go)
    {
        InvGameItem item = null;
        // Takes the first highlighted slot whose item is previewable; without one the method
        // changes nothing.
        foreach (UIWishingStoreItemSlot slot in m_Slot)
        {
            if (slot.Item != null)
            {
                if (slot.sp_h.enabled == true)
                {
                    if (slot.Item.IsEquipment() || (EItemType)(int)slot.Item.baseItem.type == EItemType.WINGNEW || (EItemType)(int)slot.Item.baseItem.type == EItemType.SUIT)
                    {
                        item = slot.Item;
                        break;
                    }
                }
            }
        }

        if (item != null)
        {
            go_Des.SetActive(false);
            if ((EItemType)(int)item.baseItem.type != EItemType.WINGNEW && (EItemType)(int)item.baseItem.type != EItemType.SUIT)
            {
                dumyPreview.gameObject.SetActive(true);
                tooltip.gameObject.SetActive(false);

                ItemBase.Slot eqSlot = item.baseItem.slot;
                EquipPart part = ItemBase.ConvertFromSlot(eqSlot);

                // A non-weapon piece replaces the dressing model of its part, and a weapon
                // replaces WeaponId. The dummy is then rebuilt from all the preview copies.
                if (eqSlot != ItemBase.Slot.Weapon)
                {
                    DressModels[(int)part] = (int)item.baseItem.eqpartID;
                }
                else
                {
                    WeaponId = (int)item.baseItem.eqpartID;
                }
                dumyPreview.ClearData();
                dumyPreview.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex, DressModels, WeaponId, WindId);
            }
            else if ((EItemType)(int)item.baseItem.type == EItemType.SUIT)
            {
                dumyPreview.gameObject.SetActive(true);
                tooltip.gameObject.SetActive(false);

                SingleSet set = item.GetSetBelongto;
                List<InvGameItem> items = set.Equipments;

                foreach (InvGameItem gi in items)
                {
                    ItemBase.Slot eqSlot = gi.baseItem.slot;
                    EquipPart part = ItemBase.ConvertFromSlot(eqSlot);

                    // Every piece of the suit except weapon and belt replaces its part's model,
                    // and the dummy is scaled to 1.3.
                    if (eqSlot != ItemBase.Slot.Weapon && eqSlot != ItemBase.Slot.Belt)
                    {
                        DressModels[(int)part] = (int)gi.baseItem.eqpartID;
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

                // A WINGNEW item is previewed as a pet: its EffectTime value is the PetConfig key,
                // and that entry's prefab is shown at scale 1.
                int PetIndex = (int)item.baseItem.EffectTime;
                int resId = PetConfig.dic[PetIndex].nPetPrefab;
                dumyPreview.SetPet(resId);
                dumyPreview.mDummyPosition.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
        }
    }

    void OnClickPage(GameObject go)
    {
        int page = Convert.ToInt32(go.name);
        ShowPage(page);
    }

    void ShowPage(int page)
    {
        for (int j = 0; j < m_PointSps.Count; j++)
        {
            if (j == page)
                m_PointSps[j].enabled = true;
            else
                m_PointSps[j].enabled = false;
        }

        WishingScoreManager.Instance.SetPage(page);
        int i = 0;
        // Page items fill slots in order, so m_Slot needs at least as many entries as a page
        // holds; the remaining slots are hidden.
        for (; i < WishingScoreManager.Instance.m_CurrentPageItems.Count; i++)
        {
            m_Slot[i].gameObject.SetActive(true);
            m_Slot[i].Item = WishingScoreManager.Instance.m_CurrentPageItems[i];
            m_Slot[i].m_wf = this;
        }

        for (int j = i; j < m_Slot.Length; j++)
        {
            m_Slot[j].gameObject.SetActive(false);
        }
    }
}

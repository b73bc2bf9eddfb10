/*
 * Shows one wardrobe outfit set, chosen by an index into
 * FashionManager.MyFashionManager.m_CurrentSet. It displays the set's name, six summed attribute
 * bonuses and the child UIFashionArmoireSlot components that show its pieces. Assigning m_nIndex
 * re-runs UpdateUI, which switches the panel to the parts view and tags each active child slot
 * with the set index and its own position. The toggle button swaps between the parts view and
 * either the attribute list or a tip. It picks the tip when no piece in the set is active and
 * either permanent or unexpired. The change button passes the request to the set's own
 * OneKeyChange.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIFashionArmoireElement : MonoBehaviour {

    public UILabel lb_FashionName;

    public UIEventListener btn_ChangeFashion;
    public UIEventListener btn_PartsAndAttr;

    public GameObject go_parts;
    public GameObject go_attrs;
    public GameObject go_Tip;

    public UILocalize loc_Tip;
    /// <summary>
    /// Holds the localisation key for the toggle label. It reads "FashionParts" while the
    /// attributes or tip are up and "AddedAttr" while the parts are up, so the label names the view
    /// the next click opens.
    /// </summary>
    public UILocalize loc_PartsAndAttrs;
    /// <summary>
    /// Needs at least six entries. UpdateUI fills slots 0 to 5 with ItemAttr_ArmorClass,
    /// ItemAttr_HP, ItemAttr_DodgeClass, ItemAttr_Attack, ItemAttr_AllRes and ItemAttr_CriClass, in
    /// that order.
    /// </summary>
    public UILabel[] lb_attrs;

    /// <summary>
    /// Backs m_nIndex. Every lookup in this class uses it to index m_CurrentSet directly, so it has
    /// to be within that list's range before a refresh or a click.
    /// </summary>
    int nIndex = 0;
    void Start()
    {
        btn_ChangeFashion.onClick += OnChangeFashion;
        btn_PartsAndAttr.onClick += OnShowPartsAndAttrs;
    }
    /// <summary>
    /// The setter always redraws, even when the value is unchanged, and so it also resets the panel
    /// to the parts view.
    /// </summary>
    public int m_nIndex
    {
        get
        {
            return nIndex;
        }
        set
        {
            nIndex = value;
            UpdateUI();
        }
    }

    void OnChangeFashion(GameObject go)
    {

        // Only a null entry is handled here; the index itself is expected to be in range.
        SingleSet set = FashionManager.MyFashionManager.m_CurrentSet[m_nIndex];

        if (set != null)
        {
            set.OneKeyChange();
        }
    }

    void OnShowPartsAndAttrs(GameObject go)
    {
        // Moves from the parts view to the attribute side. UpdateUI runs first because it
        // recomputes the labels and also forces go_parts on and go_attrs off. The SetActive calls
        // below therefore have to come after it.
        if (go_parts.activeSelf == true && go_attrs.activeSelf == false)
        {
            UpdateUI();
            go_parts.SetActive(false);
            loc_PartsAndAttrs.Key = "FashionParts";
            // When no piece passes bHaveTotalAtrr, the tip takes the place of the attribute list.
            if (bHaveTotalAtrr())
            {
                go_attrs.SetActive(true);
                go_Tip.SetActive(false);
            }
            else
            {
                go_attrs.SetActive(false);
                go_Tip.SetActive(true);
            }
            
        }
        else if (go_attrs.activeSelf == true || go_Tip.activeSelf == true)
        {
            // Returns to the parts view only when parts are hidden. If parts happen to be active
            // at the same time as the attributes or tip, the click changes nothing.
            if (go_parts.activeSelf == false)
            {
                go_Tip.SetActive(false);
                go_attrs.SetActive(false);
                loc_PartsAndAttrs.Key = "AddedAttr";
                go_parts.SetActive(true);
            }
        }
        
        
    }
    #region UI
    void UpdateUI()
    {
        SingleSet set = FashionManager.MyFashionManager.m_CurrentSet[m_nIndex];
        go_parts.SetActive(true);
        go_attrs.SetActive(false);
        // GetComponentsInChildren without includeInactive skips inactive objects. Slot numbers
        // therefore follow the order of the active children only.
        UIFashionArmoireSlot[] sp = transform.GetComponentsInChildren<UIFashionArmoireSlot>();
        for (int i = 0; i < sp.Length; ++i)
        {
            sp[i].index = m_nIndex;
            sp[i].slot = i;
        }
        // When the set entry is null, the name and attribute labels keep whatever they showed
        // before.
        if (set != null)
        {
            lb_FashionName.text = set.SetName;
            // Zero shows "--" and any other total gets a plus sign. For example, an ItemAttr_HP
            // total of 35 shows "+35". A nonzero total is fetched twice from TotalAddAttr.
            if (set.TotalAddAttr(ItemAddAttr.ItemAttr_ArmorClass) == 0)
            {
                lb_attrs[0].text = "--";
            }
            else
            {
                lb_attrs[0].text = "+" + set.TotalAddAttr(ItemAddAttr.ItemAttr_ArmorClass).ToString();
            }
            if (set.TotalAddAttr(ItemAddAttr.ItemAttr_HP) == 0)
            {
                lb_attrs[1].text = "--";
            }
            else
            {
                lb_attrs[1].text = "+" + set.TotalAddAttr(ItemAddAttr.ItemAttr_HP).ToString();
            }
            if (set.TotalAddAttr(ItemAddAttr.ItemAttr_DodgeClass) == 0)
            {
                lb_attrs[2].text = "--";
            }
            else
            {
                lb_attrs[2].text = "+" + set.TotalAddAttr(ItemAddAttr.ItemAttr_DodgeClass).ToString();
            }
            if (set.TotalAddAttr(ItemAddAttr.ItemAttr_Attack) == 0)
            {
                lb_attrs[3].text = "--";
            }
            else
            {
                lb_attrs[3].text = "+" + set.TotalAddAttr(ItemAddAttr.ItemAttr_Attack).ToString();
            }
            if (set.TotalAddAttr(ItemAddAttr.ItemAttr_AllRes) == 0)
            {
                lb_attrs[4].text = "--";
            }
            else
            {
                lb_attrs[4].text = "+" + set.TotalAddAttr(ItemAddAttr.ItemAttr_AllRes).ToString();
            }
            if (set.TotalAddAttr(ItemAddAttr.ItemAttr_CriClass) == 0)
            {
                lb_attrs[5].text = "--";
            }
            else
            {
                lb_attrs[5].text = "+" + set.TotalAddAttr(ItemAddAttr.ItemAttr_CriClass).ToString();
            }


            

        }

    }
    #endregion
    /// <summary>
    /// Counts pieces that are active and either have an end time equal to DateTime.MaxValue or are
    /// flagged unexpired. It returns true when at least one qualifies, and false for a null set or
    /// an empty list. Each list entry is dereferenced, so entries must not be null.
    /// </summary>
    bool bHaveTotalAtrr()
    {
        int nNum = 0;
        SingleSet set = FashionManager.MyFashionManager.m_CurrentSet[m_nIndex];
        if (set != null)
        {

            List<InvGameItem> items = set.Equipments;
            for (int i = 0; i < items.Count; i++)
            {
                {
                    InvGameItem iv = items[i];
                    if (iv.m_bActive == true)
                    {
                        if (DateTime.MaxValue == iv.m_EndTime || iv.m_bUnexpired)
                        {
                            nNum++;
                        }
                    }
                }

            }

        }
        if (nNum >= 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}

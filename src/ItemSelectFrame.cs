/*
 * Modal list for picking one item. SetItems fills a dynamic panel with one UIWingSlot per item,
 * each paired with its checkbox, and marks the initial choice. The confirm button reports the
 * chosen item and index through onSelectOk and then closes the frame. The other two buttons close
 * it without any report.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemSelectFrame : IFrame
{
    public UILocalize loc_Des;
    public UILocalize loc_Title;
    public UIEventListener[] btns;
    public UIDynamicListDragPannel dyPannel;
    public UIEventListener btn_Close;
    public delegate void ItemSelectDelegate(InvGameItem item, int index);
    public ItemSelectDelegate onSelectOk;

    /// <summary>
    /// m_cb[i] is the checkbox of the slot showing m_item[i].
    /// </summary>
    List<UICheckbox> m_cb = new List<UICheckbox>();
    InvGameItem[] m_item;
    bool isReSelect = false;
    int m_select;

    public override void OnLoad()
    {
        base.OnLoad();
        btn_Close.onClick += (GameObject go) =>
            {
                CommonUIManager.Instance.HideTop();
            };

        btns[1].onClick += (GameObject go) =>
           {
               CommonUIManager.Instance.HideTop();
           };

        btns[0].onClick += delegate(GameObject go)
        {
            CallBack();
        };
    }

    /// <summary>
    /// The selection requested by SetItems is applied here once, in the next LateUpdate after the
    /// call: it checks m_select and clears every other box.
    /// </summary>
    void LateUpdate()
    {
        if (isReSelect)
        {
            isReSelect = false;
            for (int i = 0; i < m_cb.Count; i++)
            {
                UICheckbox cb = m_cb[i];
                if (i == m_select)
                {
                    cb.isChecked = true;
                }
                else
                {
                    cb.isChecked = false;
                }
            }
        }
    }

    void CallBack()
    {
        // With no box checked, the result falls back to the first item and index 0; otherwise the
        // first checked box wins.
        InvGameItem retItem = m_item[0];
        int index = 0;
        for (int i = 0; i < m_cb.Count; i++)
        {
            if (m_cb[i].isChecked)
            {
                index = i;
                retItem = m_item[i];
                break;
            }
        }

        if (onSelectOk != null)
        {
            onSelectOk(retItem, index);
        }

        CommonUIManager.Instance.HideTop();
    }

    public void SetItems(string szkey, string szDes,InvGameItem[] items, int select = 0)
    {
        m_select = select;
        m_cb.Clear();
        loc_Title.Key = szkey;
        loc_Des.Key = szDes;
        // Create receives the item count, and childs[i] must hold both a UIWingSlot and a
        // UICheckbox for items[i].
        dyPannel.Create(items.Length);
        List<GameObject> childs = dyPannel.Childs;
        for (int i = 0; i < items.Length; ++i)
        {
            UIWingSlot uislot = childs[i].GetComponent<UIWingSlot>();
            uislot.contentItem = items[i];
            uislot.loc_Name.Key = items[i].name;
            UICheckbox radio = childs[i].GetComponent<UICheckbox>();
            m_cb.Add(radio);
        }

        m_item = items;
        isReSelect = true;
    }
}

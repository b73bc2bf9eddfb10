/*
 * Item preview popup that fills a fixed set of slots, either from an activity's gift at an index
 * or from a given item list. Items beyond the slot count are ignored, and slots beyond the item
 * count are emptied. Both the OK and close buttons hide the popup and then run the optional
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class BagContentFrame : IFrame
{
    #region 成员変数
    public UIEventListener btn_Close;

    public UIEventListener btn_Ok;

    public UILocalize loc_Title;

    public delegate void CallBack(params object[] args);

    public UIBagContentSlot[] slots;

    private CallBack m_callBack;

    /// <summary>
    /// Both Set overloads reset this to null and do not store their arg parameters.
    /// </summary>
    private object[] m_args;

    #endregion

    #region 函数
    void Start()
    {
        this.btn_Ok.onClick += ((go) =>
        {
            CommonUIManager.Instance.HideTop();
            if (m_callBack != null)
            {
                m_callBack(m_args);
            }
        });

        this.btn_Close.onClick += ((go) =>
        {
            CommonUIManager.Instance.HideTop();
            if (m_callBack != null)
            {
                m_callBack(m_args);
            }
        });

    }

    public void Set(SingleActivity ac , int index , CallBack callBack = null , params object[] arg)
    {
        m_args = null;
		m_callBack = callBack;
        this.loc_Title.Key = "BagContengPreview";

        int extType;
        // GetGiftItem also returns extType. Each shown item gets extra attributes from extType and
        // generated display sockets before it goes into a slot.
        List<InvGameItem> items = ac.GetGiftItem(index, out extType);

        for (int i = 0; i < items.Count; i++)
        {
            if (i < this.slots.Length)
            {
                GlobalTools.MakeItemExattr(items[i], extType);
                items[i].ItemSocketGenerate_ForShow();
                this.slots[i].contentItem = items[i];
            }
        }

        // Empties the leftover slots. When items.Count is at least the slot count, this loop does
        // not run.
        for (int i = items.Count; i < this.slots.Length; i++)
        {
            this.slots[i].contentItem = null;
        }
    }

    public void Set(List<InvGameItem> items , CallBack callBack = null , int nShowType = 0 , params object[] arg)
    {
        m_args = null;
		m_callBack = callBack;
        // nShowType 1 shows the ten-draw title, and any other value shows the generic preview
        // title.
        if (nShowType == 1)
        {
            this.loc_Title.Key = "btn_Ten_Lot";
        }
        else
        {
            this.loc_Title.Key = "BagContengPreview";   
        }

        int i = 0;
        for ( ; i < items.Count; i++)
        {
            if (i < this.slots.Length)
            {
                this.slots[i].contentItem = items[i];
            }
        }

        for (int j = i; j < this.slots.Length; j++)
        {
            this.slots[j].contentItem = null;
        }
    }
    #endregion
}

/*
 * Fills a fixed array of slots with a preview of reward items and clears any slots left over; both
 * buttons just hide the top frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class CopyGiftContentFrame : IFrame 
{
	public UIEventListener btn_Close;
	public UIEventListener btn_Ok;
	public UILocalize loc_Title;

	public CopyGiftSlot[] slots;

	public override void OnLoad()
	{
		base.OnLoad();
		
		btn_Ok.onClick += (GameObject go)=>
		{
			CommonUIManager.Instance.HideTop (); 
		};
		btn_Close.onClick += (GameObject go)=>
		{
			CommonUIManager.Instance.HideTop (); 
		};
	}

	public void RefrushItem(List<InvGameItem> items,List<int> awardNum)
	{
		loc_Title.Key = "BagContengPreview";
		// Items beyond the slot count are skipped; awardNum is read in parallel, so it needs an
		// entry for each item.
		for (int i = 0; i < items.Count; i++) 
		{
            if (i < slots.Length)
            {
                slots[i].contentItem = items[i];

                // Only counts above 1 replace the item's own m_ItemNum.
                if (awardNum[i] > 1)
                {
                    slots[i].contentItem.m_ItemNum = awardNum[i];
                }
            }
		}
		// Clears the slots past the last item; when items outnumber slots this loop does not run.
		for (int i = items.Count; i < slots.Length; i++) 
		{
			slots[i].contentItem = null;
		}
	}
}

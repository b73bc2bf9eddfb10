/*
 * Wing bag screen. Start numbers each child UIWingBagSlot from 0 in GetComponentsInChildren order
 * and links it back to this frame, and the optional sort button sorts the hero's feather pack.
 */
using UnityEngine;

public class WingBagFrame : IFrame {

    public UIEventListener sort_btn;

	UIWingBagSlot[] slots;

	protected override void Start ()
	{
        if (null != sort_btn)
        {
            sort_btn.onClick += OnSort;
        }
		slots = gameObject.GetComponentsInChildren<UIWingBagSlot>();
		int num = 0;
		foreach(UIWingBagSlot slot in slots)
		{
			slot.bagFrame = this;
			slot.slot = num;
			num++;
		}
		base.Start ();
	}

    private void OnSort(GameObject go)
    {
        WingManager.MyWingManager.m_HeroFeatherPack.SortItems();
    }
}

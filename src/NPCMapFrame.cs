/*
 * Lists every entry of NpcMap.dic in a drag panel, one slot per entry, each time the frame becomes
 * active. Each slot is registered with the hint manager under "MapNpc" plus its NPC id. The close
 * button hides all common UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCMapFrame:IFrame
{
    public UIDynamicListDragPannel dyPannel;
    
    public UIEventListener btn_Close;
	public override void OnLoad ()
	{
		base.OnLoad ();
        btn_Close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideAll(false);
        };
	}
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (bActive == true)
        {
            RefreshNpc();
        }
    }
    private void RefreshNpc()
    {
        int num = NpcMap.dic.Count;
        // Slot i is paired with the i-th dictionary entry in enumeration order. This needs Childs
        // to hold at least as many objects as the count.
        dyPannel.Create(num);
        List<GameObject> objs = dyPannel.Childs;

        int i = 0;
        foreach (KeyValuePair<int, NpcMap> pair in NpcMap.dic)
        {
            UINPCMapSlot slot = objs[i].GetComponent<UINPCMapSlot>();
            slot.map = pair.Value;
            int nID = pair.Value.NpcId;
            UIEventListener btnNpc = slot.gameObject.GetComponent<UIEventListener>();
            // Adds a listener when the slot has none, so that the hint always gets a button.
            if (null == btnNpc)
            {
                btnNpc = slot.gameObject.AddComponent<UIEventListener>();
            }
            UIHintManager.AddHintBtn("MapNpc" + nID, btnNpc);
            ++i;
        }
    }
}

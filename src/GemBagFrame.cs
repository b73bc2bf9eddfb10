using UnityEngine;

/// <summary>
/// Frame for ID_GEM_BAG_FRAME: the hero's gem pack, one UIGemBagSlot per place.
/// </summary>
public class GemBagFrame : IFrame
{
    public UIGemBagSlot[] slots;
    public UIEventListener btn_Close;

    public override void OnLoad()
    {
        base.OnLoad();
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].slot = i;
        }
        btn_Close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideAll(false);
        };
    }
}

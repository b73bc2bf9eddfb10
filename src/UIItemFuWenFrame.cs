/*
 * Sets up a rune list frame: an optional bag button opens the bag frame, and each activation
 * rebuilds the list with eight cards numbered by position.
 */
using UnityEngine;


public class UIItemFuWenFrame : IFrame
{
    public UIEventListener btn_bag;
    public UIDynamicListDragPannel dyPannel;
    protected override void Start()
    {
        // The bag button is optional; without it no handler is attached.
        if (null != btn_bag)
        {
            btn_bag.onClick += OnShowBag;
        }
        base.Start();
    }

    private void OnShowBag(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FUWEN_BAG_FRAME, null, false);
        // The bag button is hidden once the bag opens; it is shown again when this frame reactivates.
        btn_bag.gameObject.SetActive(false);
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        // Checks bActive, which base.OnActive has just updated.
        if (bActive)
        {
            if (null != btn_bag)
            {
                btn_bag.gameObject.SetActive(true);
            }
            // The list is rebuilt with eight entries on every activation, and each card receives
            // its position, 0–7, as its slot.
            dyPannel.Create(8);

            var items = dyPannel.Childs;

            for (int i = 0; i < items.Count; i++)
            {
                items[i].GetComponent<UIItemFuwenCard>().slot = i;
            }

            dyPannel.ResetPosition();


        }

    }
    
}

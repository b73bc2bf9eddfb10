/*
 * Shows announcement text in a draggable panel whose close button hides the top frame. Each
 * activation sets m_Reset, so the next Update scrolls the panel back to its start.
 */
using UnityEngine;

public class AnouncementFrame : IFrame
{
    public UILocalize loc_Contents;
    public UIDraggablePanel dp;
    public UIEventListener btn_Close;
    private bool m_Reset;

    public AnouncementFrame()
    {
    }

    public override void OnLoad()
    {
        base.OnLoad();
        this.btn_Close.onClick += delegate (GameObject go) {
            CommonUIManager.Instance.HideTop();
        };
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            this.m_Reset = true;
        }
    }

    protected override void Update()
    {
        base.Update();
        if (this.m_Reset)
        {
            // Clearing the flag first limits the reset to once per activation.
            this.m_Reset = false;
            this.dp.ResetPosition();
        }
    }
}

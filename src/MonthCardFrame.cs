/*
 * Shows the month card price, whether the card has been bought and how many cards remain,
 * refreshing each time the frame opens.
 */
using UnityEngine;

public class MonthCardFrame : IFrame
{
    public UIEventListener btn_buycard;
    public UIEventListener btn_obtaincard;
    public UIEventListener btn_closed;

    public UISlider2 slid_cards;
    public UILabel lb_diamondcost;
    public UILabel lb_daysandcost;
    public UILabel lb_costRMB;

    public override void OnLoad()
    {
        base.OnLoad();

		// Each button is hooked only if it has been assigned.
		if(btn_closed != null)
        btn_closed.onClick += (GameObject go) =>
        {
            CommonUIManager.Instance.HideAll(false);
        };
		
		if(btn_obtaincard != null)		
        btn_obtaincard.onClick += OnObtainCard;
		if(btn_buycard != null)
        btn_buycard.onClick += OnBugCard;
    }

    void OnBugCard(GameObject go)
    {
    }

    void OnObtainCard(GameObject go)
    {
        MonthCardManager.Instance.ApplyObtainCard();
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active)
        {
            RefreshUI();

        }
    }

    void RefreshUI()
    {
        
        // The price label is fixed text, not read from MonthCardManager.
        lb_costRMB.text = "￥ 50";
		
        if (MonthCardManager.Instance.isbuycard)
        {
            GrayBtn(btn_buycard.gameObject, true);
            slid_cards.gameObject.SetActive(true);
            GrayBtn(btn_obtaincard.gameObject, !MonthCardManager.Instance.iscanobtaincards);
            // Shows the remaining cards against a total of 30.
            slid_cards.Set(MonthCardManager.Instance.leftcards, 30);

        }
        else
        {
            slid_cards.gameObject.SetActive(false);
            GrayBtn(btn_obtaincard.gameObject, true);
            GrayBtn(btn_buycard.gameObject, false);

        }
    }

    /// <summary>
    /// Graying only sets the alpha of every child widget to 0.15, or back to 1; click handlers stay
    /// attached.
    /// </summary>
    void GrayBtn(GameObject go, bool isgray)
    {
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget widget in widgets)
        {
            Color color = widget.color;
            color.a = isgray ? 0.15f : 1;
            widget.color = color;
        }
    }
}

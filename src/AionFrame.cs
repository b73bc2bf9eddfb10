/*
 * Shows the floor-selection window for the tower challenge. Each activation localizes the labels,
 * including the highest cleared floor, and rebuilds the scrolling list with elemNum entries. Each
 * entry gets its index, and the first entry also gets a hint button. The list panel then springs
 * into place. The buttons close every UI, go back to the choose frame, or open the SMTower rank
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class AionFrame : IFrame
{
	public AionFrame()
	{
	}

	protected override void Start()
	{
		base.Start();
		// Start triggers activation itself so the labels and list are filled the first time the
		// frame appears.
		this.OnActive(true);
		this.btn_Close.onClick += this.CloseWindow;
		this.btn_ReturnListener.onClick += this.ReturnToAionChoose;
		this.btn_Rank.onClick += this.ShowRank;
	}

	private void OnDestory()
	{
	}

	protected override void OnActive(bool active)
	{
		base.OnActive(active);
		if (active)
		{
			this.UpdateText();
		}
	}

	private void UpdateText()
	{
		this.lb_title.text = Localization.instance.Get("Aion");
		this.lb_ClearanceLayerNum.text = string.Format(Localization.instance.Get("ClearanceLayerNum"), CopyManager.MyCopyManager.m_nHighestFloor);
		this.lb_Rank.text = Localization.instance.Get("btn_Rank");
		this.lb_Return.text = Localization.instance.Get("Return");
		// Create builds elemNum (10) children. Their indices 0 to 9 are assigned in child order,
		// which is what RefreshHint relies on to find the first entry.
		this.dyContentPanel.Create(this.elemNum);
		List<GameObject> childs = this.dyContentPanel.Childs;
		for (int i = 0; i < childs.Count; i++)
		{
			GameObject go = childs[i];
			UIAionElement component = go.GetComponent<UIAionElement>();
			component.m_nIndex = i;
			this.RefreshHint(component.m_nIndex, go);
		}
		// Springs the list panel toward offsetAdjust with strength 13.
		SpringPanel.Begin(this.dyContentPanel.gameObject, this.offsetAdjust, 13f);
	}

	private void ReturnToAionChoose(GameObject go)
	{
		CommonUIManager.Instance.HideAll(false);
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_AION_CHOOSE_FRAME, null, false);
	}

	private void ShowRank(GameObject go)
	{
		ListManager.MyListManager.ApplyOpenUI(ListType.List_SMTower);
	}

	private void CloseWindow(GameObject go)
	{
		CommonUIManager.Instance.HideAll(false);
	}

	public void RefreshHint(int index, GameObject ob)
	{
		// Only index 0 registers a "TowerFirstLevel" hint on its listener; every other index does
		// nothing.
		if (index == 0)
		{
			UIEventListener component = ob.GetComponent<UIEventListener>();
			UIHintManager.AddHintBtn("TowerFirstLevel", component);
		}
	}

	public UIDynamicListDragPannel dyContentPanel;

	public UILabel lb_ClearanceLayerNum;

	public UILabel lb_Rank;

	public UILabel lb_Return;

	public UILabel lb_title;

	public UIEventListener btn_ReturnListener;

	public UIEventListener btn_Close;

	public UIEventListener btn_Rank;

	public Vector3 offsetAdjust = new Vector3(5f, 26.91f, -20f);

	private int elemNum = 10;
}

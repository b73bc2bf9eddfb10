/*
 * Builds a road menu from PowerfulRoadManager each time the frame activates and shows the first
 * road's entries. These are laid out either as progress rows or as an icon grid, depending on that
 * road's UI type. Each menu entry gets its index and a back-reference to this frame, and
 * ShowSingle switches the right-hand view and moves the selection highlight.
 */
using UnityEngine;

public class PowerfulWayFrame : IFrame {
	public UIEventListener btn_Close;
	public UIDyGridPannel menuPanel;
	public UIDyGridPannel expPannel;
	public UIDyGridPannel iconPannel;
	public GameObject go_Icon;
	public GameObject go_Exp;
	public override void OnLoad ()
	{
		base.OnLoad ();
		btn_Close.onClick += delegate(GameObject go) {
			CommonUIManager.Instance.HideAll();
		};
	}
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if (bActive) 
		{
			Refresh();
		}
	}
	/// <summary>
	/// Both views are hidden first, so an empty menu (num 0) leaves nothing shown.
	/// </summary>
	void Refresh()
	{
		go_Exp.SetActive(false);
		go_Icon.SetActive(false);
		RefreshMenu();
	}
	public void ShowSingle(int index)
	{
		PowerfulRoadManager.UIType type = PowerfulRoadManager.MyRoadManager.GetSingleRoadUIType(index);
		// A type other than UI_Progress or UI_Rectangle changes neither view.
		switch (type) 
		{
		case PowerfulRoadManager.UIType.UI_Progress:
			RefreshProgress(index);
			break;
		case PowerfulRoadManager.UIType.UI_Rectangle:
			RefreshRectangle(index);
			break;
		}
		var menuChilds = menuPanel.Childs;
		for (int i = 0; i < menuChilds.Count; i++) 
		{
			UIPowerfulMenu menu = menuChilds[i].GetComponent<UIPowerfulMenu>();
			if(i == index)
			{
				menu.sp_select.enabled = true;
			}
			else
			{
				menu.sp_select.enabled = false;
			}
		}

		
	}
	/// <summary>
	/// Creates one child per entry on the road, binds each to its road and entry index, then flags
	/// the grid for layout; RefreshRectangle does the same for icons.
	/// </summary>
	void RefreshProgress(int index)
	{
		go_Icon.SetActive(false);
		go_Exp.SetActive(true);
		int num = PowerfulRoadManager.MyRoadManager.GetRoadContainsNum(index);
		expPannel.Create(num);
		var childs = expPannel.Childs;
		for (int i = 0; i < num; i++) 
		{
			UIPowerfulExp exp = childs[i].GetComponent<UIPowerfulExp>();
			exp.SetExp(index,i);
		}
		expPannel.root.gameObject.GetComponent<UIGrid>().repositionNow = true;
	}
	void RefreshRectangle(int index)
	{
		go_Icon.SetActive(true);
		go_Exp.SetActive(false);
		int num = PowerfulRoadManager.MyRoadManager.GetRoadContainsNum(index);
		iconPannel.Create(num);
		var childs = iconPannel.Childs;
		for (int i = 0; i < num; i++) 
		{
			UIPowerfulIcon exp = childs[i].GetComponent<UIPowerfulIcon>();
			exp.SetIndex(index,i);
		}
		iconPannel.root.gameObject.GetComponent<UIGrid>().repositionNow = true;

	}
	void RefreshMenu()
	{
		int num = PowerfulRoadManager.MyRoadManager.GetSingleRoadNum();
		menuPanel.Create(num);
		var childs = menuPanel.Childs;
		for (int i = 0; i < num; i++) 
		{
			UIPowerfulMenu menu = childs[i].GetComponent<UIPowerfulMenu>();
			menu.Index = i;
			menu.m_frame = this;
		}
		if (num > 0) 
		{
			ShowSingle(0);
		}
	}
}

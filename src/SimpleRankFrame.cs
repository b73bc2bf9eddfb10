/*
 * On activation it builds ArenaWardNum rows in dyContentPanel, hands each UISimpleRankElement its
 * index and springs the panel to offset. The close button hides the frame and removes all rows.
 */
using UnityEngine;

public class SimpleRankFrame : IFrame
{
    public UIEventListener btn_CloseWindow;
    public UIDynamicListDragPannel dyContentPanel;
	public Vector3 offset = new Vector3(-121.8024f, 122.7065f, 0);

    void Start()
    {
        btn_CloseWindow.onClick += go =>
        {
            CommonUIManager.Instance.HideTop();
            dyContentPanel.RemoveAll();
        };
    }


    protected override void OnActive(bool active)
    {        
        base.OnActive(active);
        if (active)
        {
	        UpdateRankList();

			// Springs the list panel to offset with strength 13.
			SpringPanel.Begin(dyContentPanel.gameObject, offset, 13);
        }

    }

    private void UpdateRankList()
    {
		int count =ArenaManager.MyArenaManager.ArenaWardNum;
		// A count of 0 creates no rows, so the list stays empty after the last close.
		if(count != 0)
		{
			//添加子对象显示列表;
			dyContentPanel.Create(count);
			
			System.Collections.Generic.List<UnityEngine.GameObject> childs = dyContentPanel.Childs;
			
			for (int i = 0; i < count; i++)
			{    
				GameObject go = childs[i];
				
				UISimpleRankElement element = go.GetComponent<UISimpleRankElement>();

				
				element.m_nIndex = i;
			}
		}
    }
}

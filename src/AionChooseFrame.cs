/*
 * Tower selection frame that shows the highest cleared floor and a list with one entry per ten
 * floors. OnLoad subscribes to CopyManager's open-tower event so the server's reply shows this
 * frame, and OnDestroy unsubscribes. UpdateText rebuilds the labels and the list on Start and on
 * every activation. The rules, rank and close buttons open the description frame, request the
 * tower ranking list, or hide every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class AionChooseFrame : IFrame {
	
	//统计到第几层
	public UILabel lb_txtNum;
	//统计的文本阐述部分
	public UILabel lb_txtGameDesc;
	
	public UILabel lb_Rank;
    
	public UIDynamicListDragPannel dyContentPanel;
	
	public UIEventListener rulesListener;
	public UIEventListener rankListener;
	public UIEventListener closeListener;
   
	public UILabel lb_title;
	
	/// <summary>
	/// This is the number of list entries, equal to the total floor count divided by ten and
	/// rounded up.
	/// </summary>
	private int elemNum;

    public float offsetAdjust = 77.49208f;
    // Use this for initialization
	protected override void Start () {
		base.Start();
		
		UpdateText();
		
		rulesListener.onClick+=(ShowRules);
		rankListener.onClick+=(ShowRank);
		closeListener.onClick+=(CloseWindow);
		
	}

	private void OnDestory()
	{
	}
	
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if(active)
		{
			UpdateText();
		}
	}

    private void UpdateText()
    {
		int highestLevel = CopyManager.MyCopyManager.m_nHighestFloor;
		int allFloor = CopyManager.MyCopyManager.m_nTotalFloor;
		
		lb_txtNum.text = string.Format(Localization.instance.Get("ClearanceLayerNum"),highestLevel.ToString());
		lb_txtGameDesc.text = Localization.instance.Get("RuleDesc");
		
		//拥有总楼层的层数
        int count = allFloor;
		//可供显示的项数
        int clanTemlateNumMax = 0;
		//如果总楼层为10的倍数则总项数就也是楼层数的1/10了
        int clanTemlateNumMin = count % 10;
        // For example, 25 floors gives 25 % 10 = 5, so 2 + 1 = 3 entries, while 30 floors gives
        // exactly 3.
        if (clanTemlateNumMin == 0)
        {
            clanTemlateNumMax = count / 10;
        }
        else
        {
            clanTemlateNumMax = count / 10 + 1;
        }
        elemNum = clanTemlateNumMax;		
		
		
		
        // The list only grows; when fewer entries are needed, the existing children are kept and
        // still indexed below.
        if (elemNum > this.dyContentPanel.Childs.Count)
        {
			this.dyContentPanel.Create(elemNum);
        }
		
		List<GameObject> childs = this.dyContentPanel.Childs;
		for (int i = 0; i < childs.Count; i++)
		{
			GameObject child = childs[i];
			// Names count down while indexes count up. With 3 children, index 0 is named "3_elem".
			child.name = (childs.Count - i) + "_elem";
			UIAionChooseElement aionElem = child.GetComponent<UIAionChooseElement>();
			aionElem.m_nIndex = i;
        }
		// The list root is put back at offsetAdjust on each update, so scrolling starts from the
		// same place.
		this.dyContentPanel.root.localPosition = new Vector3(0,offsetAdjust,0);
    }
	
	private void RefreshHint(int index,GameObject ob )
	{
		// Only the first entry gets the TowerFirstChapter hint.
		if( index == 0 )
		{
			UIEventListener listener = ob.GetComponent<UIEventListener>();
			UIHintManager.AddHintBtn("TowerFirstChapter",listener);
		}
	}
	
	private void ShowRules(GameObject go)
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_AION_DES_FRAME,null);
	}
	
	private void ShowRank(GameObject go)
	{
		ListManager.MyListManager.ApplyOpenUI (ListType.List_SMTower);
	}
	
	private void CloseWindow(GameObject go)
	{
		CommonUIManager.Instance.HideAll();
	}

    /// <summary>
    /// The server's tower overview (asked by CopyManager.ApplyOpenSMTUI) opens this frame.
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();
        CopyManager.MyCopyManager.OnOpenSMTUI += OnOpenSMTUI;
    }

    private void OnOpenSMTUI()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_AION_CHOOSE_FRAME);
    }

    private void OnDestroy()
    {
        CopyManager.MyCopyManager.OnOpenSMTUI -= OnOpenSMTUI;
    }
}

/*
 * Activity centre with three tabs, each listing the shown activities whose table ID matches the
 * selected tab. OnLoad makes the manager's open-UI event show this frame, and each tab button
 * changes ActivityType and rebuilds the frame. RefreshFrame sums gift counts into per-tab red
 * badges across all shown activities. It then reuses pooled rows, or clones new ones from the
 * template, for the current tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityCenterFrame : IFrame {
	
	public UIEventListener btn_close;
	public UIActivityCenterElement m_UIActivityCenterElement;
	public UIEventListener btn_act01;
	public UIEventListener btn_act02;
	public UIEventListener btn_act03;
	
	public UISprite[] sp_btnbk;
	
	public UIPanel m_offset;
	
	public GameObject act1;
	public GameObject act2;
	public GameObject act3;
	
	public UILabel lb_actnum1;
	public UILabel lb_actnum2;
	
	public UILabel lb_actnum3;
	
	/// <summary>
	/// ActivityType is 1 to 3 and is matched against GetTableID. Background sprite i is highlighted
	/// for type i+1.
	/// </summary>
	int ActivityType = 1;
	
	/// <summary>
	/// This row pool only grows; rows beyond the current count are hidden, not destroyed.
	/// </summary>
	List<UIActivityCenterElement> m_List = new List<UIActivityCenterElement>();
	
	
	public override void OnLoad ()
	{
		base.OnLoad ();
		// The activities' reply (ActivityManager's Activity_OpenUI) opens the centre.
		ActivityManager.MyActivityManager.onOpenUI += delegate { CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ACTIVITY_CENTER_FRAME); };
	}

	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if(active)
		{
			RefreshFrame();
		}
	}
	// Use this for initialization
	void Start () {
		btn_close.onClick += delegate (GameObject go)
		{
			CommonUIManager.Instance.HideAll();
		};
		
		btn_act01.onClick += delegate (GameObject go)
		{
			// Clicking the tab that is already selected does nothing.
			if(ActivityType==1)
				return;
			ActivityType = 1;
			RefreshFrame();
		};
		
		btn_act02.onClick += delegate (GameObject go)
		{
			if(ActivityType==2)
				return;
			ActivityType = 2;
			RefreshFrame();
		};
		
		btn_act03.onClick += delegate (GameObject go)
		{
			if(ActivityType==3)
				return;
			ActivityType = 3;
			RefreshFrame();
		};
	}
	
	void RefreshFrame()
	{
		SpringPanel.Begin(m_offset.gameObject,new Vector3(0,148,-40),13);
		
		SetBtnBk();
		
		act1.SetActive(false);
		act2.SetActive(false);
		act3.SetActive(false);
		
		int num1 = 0;
		int num2 = 0;
		int num3 = 0;
		
		UIActivityCenterElement newTemplate = null;
		int i = 0;
		foreach(SingleActivity act in  ActivityManager.MyActivityManager.m_Activities)
		{
			//读取红点数量
			if(act.m_bIsShow)
			{
				switch(act.GetTableID)
				{
				case 1:
					num1 = num1 + act.GiftNum;
					break;
				case 2:
					num2 = num2 + act.GiftNum;
					break;
				case 3:
					num3 = num3 + act.GiftNum;
					break;
				}
			}
			
			if(act.GetTableID!=ActivityType)
				continue;
			
			// A row is made only for shown activities that have an ActivityConfig entry; i counts
			// those rows.
			if(ActivityConfig.dic.ContainsKey(act.m_nID) && act.m_bIsShow==true)
			{
				if(i < m_List.Count)
				{
					m_List[i].gameObject.SetActive(true);
					m_List[i].m_SingleActivity = act;
					m_List[i].RefreshSelf();
				}
				else
				{
					// A new row is cloned under the template's parent and placed 160 units lower
					// for each index. For example, i=2 sits 320 below the template.
					newTemplate = MonoBehaviour.Instantiate(m_UIActivityCenterElement) as UIActivityCenterElement;
					newTemplate.transform.parent = m_UIActivityCenterElement.transform.parent;
				
					newTemplate.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
					newTemplate.transform.localPosition = new Vector3(m_UIActivityCenterElement.transform.localPosition.x,m_UIActivityCenterElement.transform.localPosition.y - i*160,m_UIActivityCenterElement.transform.localPosition.z);
				
					newTemplate.m_SingleActivity = act;
					newTemplate.RefreshSelf();
				
					m_List.Add(newTemplate);
				}
				
				i++;
			}
		}
		
		// Rows left over from a longer tab are hidden.
		for(;i<m_List.Count;i++)
		{
			m_List[i].gameObject.SetActive(false);
		}
		
		// Badges were switched off at the start, so a tab whose count drops to zero loses its
		// badge.
		if(num1>0)
		{
			act1.SetActive(true);
			lb_actnum1.text = num1.ToString();
		}
		
		if(num2>0)
		{
			act2.SetActive(true);
			lb_actnum2.text = num2.ToString();
		}
		
		if(num3>0)
		{
			act3.SetActive(true);
			lb_actnum3.text = num3.ToString();
		}
		
		// The panel position and clip range are reset to fixed values so the list starts at the
		// top.
		m_offset.gameObject.transform.localPosition = new Vector3(0,148,-40);
		m_offset.clipRange = new Vector4(0,-191,900,440);
	}
	
	void SetBtnBk()
	{
		for(int i=0;i<sp_btnbk.Length;i++)
		{
			sp_btnbk[i].gameObject.SetActive(ActivityType == (i+1));
		}
	}
}

/*
 * Shows an item or pet exchange activity along with its chest rewards and a countdown to its end.
 * Start reads the activity config, takes the item type from the first matching
 * ItemExchangeActivity, and writes the date range. It then starts a once-per-second RefreshTime
 * and builds the chest rows and the exchange rows. RefreshItem creates one controller per entry of
 * ExchangeActManager's list, in the item grid or the pet row depending on nItemType, and on later
 * calls refreshes the controllers already made for each index. A GlobalTools event triggers a
 * delayed refresh of every controller.
 */
using UnityEngine;
using System;
using System.Collections;
using Debug = UnityEngine.Debug;
using System.Collections.Generic;

/// <summary>
/// 碎片活动
/// </summary>
public class DebrisActivitiesFrame : IFrame
{
    public UIPanel petlist;
    public UIPanel itemlist;

    public UIEventListener m_btn_close;
    public UIEventListener m_btn_Recharge;

    public ExchangeItemController m_ExchangeItemController;
	public ExchangePetController 	m_ExchangePetController;
    public UIGrid m_Grid;

    public UILabel title;
    public UILabel title2;
    
    private SingleActivity m_ActivityConfig;

    private DateTime starttime;
    private DateTime endtime;

    public ChestConntroller m_ChestConntroller;

    public UILabel lab_time2;
    public UILabel lab_time;

    /// <summary>
    /// Controllers keyed by their index in ExchangeActManager's list, so a later RefreshItem reuses
    /// the controller at the same position.
    /// </summary>
    private Dictionary<int, ExchangeItemController> list = new Dictionary<int, ExchangeItemController>();
    private Dictionary<int, ExchangePetController> petItem = new Dictionary<int, ExchangePetController>();
    /// <summary>
    /// Static, so it keeps the value from an earlier instance until Start assigns it. With 0,
    /// RefreshItem shows neither list.
    /// </summary>
    private static int nItemType = 0;
    protected override void OnActive(bool active)
    {
        if (active)
        {
            ExchangeActManager.MyManager.UpdateItem();
			RefreshItem();
        }

        base.OnActive(active);
    }

    void Start()
    {
        // The frame hides itself and ShowSelf turns it back on 0.1 s later.
        gameObject.SetActive(false);
        Invoke("ShowSelf", 0.1f);
        m_btn_close.onClick += (GameObject gb) =>
        {
            CommonUIManager.Instance.HideAll();
        };

        // 活动配置
        m_ActivityConfig = ActivityManager.MyActivityManager.Get_ActivityConfig(14);

        // The first entry whose activity ID matches wins. If none matches, nItemType keeps its
        // previous value.
        foreach (ItemExchangeActivity temp in ItemExchangeActivity.dic.Values)
        {
            if (temp.nActivityID == m_ActivityConfig.m_nID)
            {
                nItemType = temp.nItemType;
                break;
            }
        }

        // Reading Value requires both times to be set on the config; a null nullable throws
        // InvalidOperationException.
        starttime = m_ActivityConfig.m_BeginTime.Value;
        endtime = m_ActivityConfig.m_EndTime.Value;
		// English uses month abbreviations; for example, March 5 to April 12 gives "EVENT
		// TIME:Mar-5 UNTIL Apr-12". Other languages pass the four numbers to the ActivityTime
		// format string.
		if("English" == Localization.instance.currentLanguage)
		{
			lab_time.text = "EVENT TIME:"+ShowMonthShort(starttime.Month)+"-"+starttime.Day.ToString()+" UNTIL "+ShowMonthShort(endtime.Month)+"-"+endtime.Day.ToString();
		}
		else
		{
        	lab_time.text = string.Format(Localization.Localize("ActivityTime"), starttime.Month.ToString(), starttime.Day.ToString(), endtime.Month.ToString(), endtime.Day.ToString());
		}
        // Runs RefreshTime at once and then every second.
        InvokeRepeating("RefreshTime", 0.0f, 1.0f);
        RefreshChest();
		
		RefreshItem();

        // Subscribed here and removed in OnDestroy.
        GlobalTools.Instance.onRefreshDebrisActivitiesFrame += onRefreshItemGiftNum;
    }

	/// <summary>
	/// Shows the month short.
	/// </summary>
	/// <returns>The month short.</returns>
	/// <param name="monthArab">Month arab.</param>
	private string ShowMonthShort(int monthArab)
	{
		// Months outside 1 to 12 fall to "N/A".
		string s;
		switch(monthArab)
		{
		case 1:
			s = "Jan";
			break;
		case 2:
			s = "Feb";
			break;
		case 3:
			s = "Mar";
			break;
		case 4:
			s = "Apr";
			break;
		case 5:
			s = "May";
			break;
		case 6:
			s = "Jun";
			break;
		case 7:
			s = "Jul";
			break;
		case 8:
			s = "Aug";
			break;
		case 9:
			s = "Sep";
			break;
		case 10:
			s = "Oct";
			break;
		case 11:
			s = "Nov";
			break;
		case 12:
			s = "Dec";
			break;
		default:
			s = "N/A";
			break;
		}
		return s;
	}
	
	/// <summary>
	///  开始活动框
	/// </summary>
	void ShowSelf()
    {
        gameObject.SetActive(true);
    }

    void RefreshItem()
    {
        List<ExchangeItems> itemExChanges = ExchangeActManager.MyManager.m_activities;
        // Type 1 uses the item grid and type 2 the pet row; any other value changes nothing.
        if (nItemType == 1)
        {
            itemlist.gameObject.SetActive(true);
            petlist.gameObject.SetActive(false); 
            ExchangeItemController item = null;
            if (null != itemExChanges && itemExChanges.Count > 0)
            {
                for (int i = 0; i < itemExChanges.Count; i++)
                {
                    if (list.ContainsKey(i))
                    {
                        list[i].Refresh();
                    }
                    else
                    {
                        // The clone is reparented and its local scale reset. Assigning
                        // transform.parent keeps the world transform, which would otherwise change
                        // the local scale.
                        item = Instantiate(m_ExchangeItemController) as ExchangeItemController;
                        item.gameObject.SetActive(true);
                        item.transform.parent = m_Grid.transform;
                        item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        item.m_ExchangeItems = itemExChanges[i];
                        list.Add(i, item);
                    }
                }
            }
        }
        else if (nItemType == 2)
        {
            itemlist.gameObject.SetActive(false);
            ExchangePetController pet = null;
            if (null != itemExChanges && itemExChanges.Count > 0)
            {
                for (int i = 0; i < itemExChanges.Count; i++)
                {
                    if (petItem.ContainsKey(i))
                    {
                        petItem[i].Refresh();
                    }
                    else
                    {
                        pet = Instantiate(m_ExchangePetController) as ExchangePetController;
                        pet.gameObject.SetActive(true);
                        // Pet rows are siblings of the template, spaced 290 units apart on x, so
                        // index 2 sits 580 to the right of the template.
                        pet.transform.parent = m_ExchangePetController.transform.parent;
                        pet.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        pet.transform.localPosition = new Vector3(m_ExchangePetController.transform.localPosition.x + i * 290,
                                                                    m_ExchangePetController.transform.localPosition.y,
                                                                    m_ExchangePetController.transform.localPosition.z);

						pet.m_ExchangeItems = itemExChanges[i];
                        petItem.Add(i, pet);
                    }
                }
            }
            // The pet panel is enabled only after its rows are built.
            petlist.gameObject.SetActive(true);
        }       
    }

    void onRefreshItemGiftNum()
    {
        StartCoroutine(RefreshItemGiftNum());
    }

    IEnumerator RefreshItemGiftNum() 
    {
        // Waits one second before refreshing every item and pet controller built so far.
        yield return new WaitForSeconds(1.0f);

        foreach (ExchangeItemController item in list.Values)
        {
            item.Refresh();
        }	

        foreach (ExchangePetController pet in petItem.Values)
        {
            pet.Refresh();
        }

    }

    void RefreshChest()
    {       
        if (m_ActivityConfig != null)
        {
            title.text =  Localization.Localize(m_ActivityConfig.GetName());
            title2.text = Localization.Localize(m_ActivityConfig.GetDesc());
            ChestConntroller chest = null;
            // One chest per gift, stacked downward 225 units per index. The gift IDs in
            // ActivityConfig.dic must have at least GetGiftNum entries, since index i reads
            // nGiftID[i]. The template is hidden afterwards.
            for(int i = 0; i < m_ActivityConfig.GetGiftNum(); i++)
            {
                chest = Instantiate(m_ChestConntroller) as ChestConntroller;
                chest.gameObject.SetActive(true);
                chest.transform.parent = m_ChestConntroller.transform.parent;
                chest.transform.localScale = new Vector3(1.0f, 1f, 1.0f);

                chest.transform.localPosition = new Vector3(m_ChestConntroller.transform.localPosition.x,
                                                            m_ChestConntroller.transform.localPosition.y - i * 225,
                                                            m_ChestConntroller.transform.localPosition.z);

                chest.mGift = ActivityConfig.dic[m_ActivityConfig.m_nID].nGiftID[i];
                chest.m_index = i;
            }
            m_ChestConntroller.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        GlobalTools.Instance.onRefreshDebrisActivitiesFrame -= onRefreshItemGiftNum;
    }

    void RefreshTime()
    {
		TimeSpan timeSpan = endtime - LocalTimeAdjustment.Localtimeadjustment.Now;
		// Once the end time has passed, the method returns early and the label keeps its last
		// text.
		if(LocalTimeAdjustment.Localtimeadjustment.Now > endtime) return;
        // Days are folded into hours, so 1 day 3 h 5 min 9 s shows as 27:05:09, with each part
        // padded to two digits.
        int hours = timeSpan.Days * 24 + timeSpan.Hours;
        lab_time2.text = Localization.Localize("RemainingTime") + (hours < 10 ? "0" + hours.ToString() : hours.ToString()) + ":" + (timeSpan.Minutes < 10 ? "0" + timeSpan.Minutes.ToString() : timeSpan.Minutes.ToString()) + ":" + (timeSpan.Seconds < 10 ? "0" + timeSpan.Seconds.ToString() : timeSpan.Seconds.ToString());
        if (hours < 24)
        {
            // The label turns red below 24 hours; nothing sets it back.
            lab_time2.color = Color.red;
        }
    }

}

/*
 * Shows a monthly sign-in calendar of DailyRegisterManager.days cells, cloned from the elem
 * template and cached by index in elements. Activation lays out and updates the grid and sets the
 * main button to sign in or renew. The manager's onRefreshUI event refreshes every cell, the
 * deadline, title and running-total labels, and the button state. Renewing works out the missed
 * days and opens a count frame whose callback caps the count at that number.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyRegisterFrame : IFrame 
{
	public UIListCreateChild contentPanel;
	public UIEventListener btn_GetGift;
	public UIEventListener btn_help;
	public UIEventListener btn_Close;
	public UIEventListener btn_Renew;
	public UILabel lb_sign;
	public UILabel deadlientime;
	public UILabel title;
	public UILabel registercumulative;

	public UIDailyRegisterElement elem;

	/// <summary>
	/// Keyed by day index 0 to days-1; cells are kept across activations and reused.
	/// </summary>
	private Dictionary<int, UIDailyRegisterElement> elements = new Dictionary<int, UIDailyRegisterElement>();
	
	public override void OnLoad()
	{
		base.OnLoad();
		DailyRegisterManager.MyManager.onRefreshUI += OnRefreshUI;
	}

	protected override void Start () 
	{
		base.Start();
		if(btn_Close)
		{
			btn_Close.onClick += OnClose;
		}
		if(btn_help)
		{
			// Assignment replaces any handlers already on the help button.
			btn_help.onClick = (GameObject go)=>
			{
				if(ActivityManager.MyActivityManager.m_SelectAc != null)
				{
					CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ACTIVITY_RULE_FRAME, null);
				}
			};
		}

		if (btn_Renew)
		{
			btn_Renew.onClick += OnRenew;
		}
	}

	private void OnDisable()
	{
		// Hiding the frame clears the first-login flag, as OnClose does.
		if (true == ActivityManager.MyActivityManager.m_bIsFirstLogin)
			ActivityManager.MyActivityManager.m_bIsFirstLogin = false;
	}

	/// <summary>
	/// Set by SignInState; chooses which path OnRenew takes.
	/// </summary>
	private bool isSignIn;
	private int renewCount;

	private void OnRenew(GameObject go)
	{
		if (isSignIn)
		{
			DailyRegisterManager.MyManager.ApplyGetGift();
		}
		else
		{
			int day = LocalTimeAdjustment.Localtimeadjustment.Now.Day;

			// Missed days are today's date minus the signed count, e.g. day 12 with m_Status 9
			// gives 3.
			renewCount = day - DailyRegisterManager.MyManager.m_Status;
			if (renewCount == 0)
			{
				UIFontEffectManager.AddFontEffect("NoNeedToRenew",null,true,3.0f,0.2f,0.0f,0.3f,0.0f,false,false);
				return;
			}

			// OnSetMaxAccout runs as the ShowUI callback and caps the count frame at renewCount.
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SET_ACCOUNT_FRAME,OnSetMaxAccout );
		}
	}

	private void OnSetMaxAccout()
	{
		SetCountFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SET_ACCOUNT_FRAME) as SetCountFrame;
		if (frame)
		{
			frame.setMaxCount (renewCount);
		}
	}

	private void OnClose(GameObject go)
	{
		if(true == ActivityManager.MyActivityManager.m_bIsFirstLogin)
			ActivityManager.MyActivityManager.m_bIsFirstLogin = false;
		CommonUIManager.Instance.HideAll(false);
	}

	private void OnDestroy()
	{
		DailyRegisterManager.MyManager.onRefreshUI -= OnRefreshUI;
	}

	protected override void OnActive(bool active)
	{
		base.OnActive(active);
		if (active)
		{
			Init();
			SignInState();
		}
	}
	
	private void OnRefreshUI()
	{
		foreach(UIDailyRegisterElement element in elements.Values)
		{
			element.UpdateElement();
		}

		// RegisterIndex must already be a key, so Init must have created that cell.
		elements[DailyRegisterManager.MyManager.RegisterIndex].UpgradeVipRefresh();

		string month = string.Empty;
		switch (DailyRegisterManager.MyManager.Month)
		{
			case 1:
				{
					month = "Jan";
					break;
				}
			case 2:
				{
					month = "Feb";
					break;
				}
			case 3:
				{
					month = "Mar";
					break;
				}
			case 4:
				{
					month = "Apr";
					break;
				}
			case 5:
				{
					month = "May";
					break;
				}
			case 6:
				{
					month = "Jun";
					break;
				}
			case 7:
				{
					month = "Jul";
					break;
				}
			case 8:
				{
					month = "Aug";
					break;
				}
			case 9:
				{
					month = "Sep";
					break;
				}
			case 10:
				{
					month = "Oct";
					break;
				}
			case 11:
				{
					month = "Nov";
					break;
				}
			case 12:
				{
					month = "Dec";
					break;
				}
			default:
				{
					month = "N/A";
					break;
				}
		}

		// English shows the month abbreviation; other languages show the month number.
		if ("English" == Localization.instance.currentLanguage)
		{
			deadlientime.text = string.Format(Localization.instance.Get("RegisterDeadline"), month, DailyRegisterManager.days);
		}
		else
		{
			deadlientime.text = string.Format(Localization.instance.Get("RegisterDeadline"), DailyRegisterManager.MyManager.Month, DailyRegisterManager.days);
		}

		registercumulative.text = string.Format(Localization.instance.Get("RegisterCumulativeDay"), DailyRegisterManager.MyManager.m_Status);
		title.text = string.Format(Localization.instance.Get("RegisterTitle"), DailyRegisterManager.MyManager.Month);

		SignInState();
	}

	private void Init()
	{
		UIDailyRegisterElement element = null;
		int i = 0;
		for(; i < DailyRegisterManager.days; i++)
		{
			if(elements.ContainsKey(i))
			{
				elements[i].gameObject.SetActive(true);
				elements[i].m_nIndex = i;
				elements[i].UpdateElement();
				continue;
			}
			element = Instantiate(elem) as UIDailyRegisterElement;
			
			element.transform.parent = elem.transform.parent;
			element.transform.localScale = new Vector3(1,1,1f);
			// Eight columns 95 units apart, with rows 100 units down: i = 10 lands in column 2,
			// row 1, at x + 190 and y - 100.
			element.transform.localPosition = new Vector3(elem.transform.localPosition.x + (i % 8) * 95, elem.transform.localPosition.y - (i / 8) * 100, elem.transform.localPosition.z );
			element.m_nIndex = i;
			element.UpdateElement();
			elements.Add(i ,element);
		}
		// Hides cached cells past this month's length, e.g. with 31 cached and days at 28, indices
		// 28 to 30 are hidden.
		for(;i < elements.Count; i++)
		{
			elements[i].gameObject.SetActive(false);
		}
	}

	private void SignInState()
	{
		int temp = 0;
		// Counts 1 only when RegisterIndex falls within the month and m_GotGift is 0; the button
		// then signs in, otherwise it renews.
		for (int i = 0; i < DailyRegisterManager.days; i++)
		{
			if (i == DailyRegisterManager.MyManager.RegisterIndex && DailyRegisterManager.MyManager.m_GotGift == 0)
			{
				temp++;
			}
		}
		if (temp == 0)
		{
			lb_sign.text = Localization.instance.Get("Renew");
			isSignIn = false;
		}
		else
		{
			lb_sign.text = Localization.instance.Get("SignIn");
			isSignIn = true;
		}
	}

}

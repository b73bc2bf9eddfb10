/*
 * Death screen with three revive buttons tied to bits of CopyManager.ReviveButton: bit 0 for free
 * revive, bit 1 for DoRevive(false) with a gem cost, and bit 2 for leaving the copy. While the
 * screen is active, UpdateTime runs each second and counts m_LeftSencds and mFreeTime down. When
 * the main count runs out the player leaves the copy, or is revived in guider mode. The hero's
 * revive event hides all UI 0.2 s later.
 */
using UnityEngine;

public class SecondDeadFrame : IFrame
{
	public UIEventListener[] btns;
	public UILabel lb_Counter;
	public UILabel lb_Gem;
	public UILocalize loc_Tip;
	public UIWegitSave[] grays;
	public GameObject go_cost;
	public UIEventListener btn_leave;
	public GameObject btns_go;

	public override void OnLoad()
	{
		base.OnLoad();

        btns[0].onClick += delegate(GameObject go)
        {
			int types = CopyManager.MyCopyManager.ReviveButton;
			// Free revive needs bit 0 and the free timer run down to zero. Guider mode skips both
			// checks. ReviveButton 5 (bits 0 and 2) allows this button and leaving, but not
			// btns[1].
			if((mFreeTime <= 0 &&  (types & 1 << 0) > 0) || Game.Instance.IsGuider)
			{
				Hero.MyHero.FreeRelive();
            }
        };
		btns[1].onClick += delegate (GameObject go)
		{
			int types = CopyManager.MyCopyManager.ReviveButton;
			// Never allowed in guider mode, and it needs a live hero object.
			if((types & 1 << 1) > 0 && !Game.Instance.IsGuider && Hero.MyHero.heroObj != null)
			{
				Hero.MyHero.m_Controller.DoRevive(false);
			}
		};
        btns[2].onClick += delegate (GameObject go)
        {
			int types = CopyManager.MyCopyManager.ReviveButton;
			if((types & 1 << 2) > 0 || Game.Instance.IsGuider)
			{
				CopyManager.MyCopyManager.LeaveCopy();
			}
        };
		// Assigned rather than added, so it replaces any earlier handler on btn_leave.
		btn_leave.onClick = OnLeave;
		Hero.onRieve += OnHeroRelive;
	}

	void OnLeave(GameObject go)
	{
		int types = CopyManager.MyCopyManager.ReviveButton;
		if((types & 1 << 2) > 0 || Game.Instance.IsGuider)
		{
			CopyManager.MyCopyManager.LeaveCopy();
		}
	}

	void OnDestroy()
	{
		Hero.onRieve -= OnHeroRelive;
	}

	void OnHeroRelive()
	{
		// Hides all UI 0.2 s after the revive event.
		Invoke("InvokeRelive", 0.2f);
	}

	void InvokeRelive()
	{
        CommonUIManager.Instance.HideAll(false);
        CommonUIManager.Instance.HideTop();
	}

	protected override void OnActive(bool active)
	{
        base.OnActive(active);
		if(active)
		{
			//野怪攻城封魂采集没有免费复活时.显示去复活按钮 
			if(CopyManager.MyCopyManager._GoblinLair)
			{
				btn_leave.gameObject.SetActive(true);
				btns_go.SetActive(false);
			}
			else
			{
				btn_leave.gameObject.SetActive(false);
				btns_go.SetActive(true);
			}

			GameTipManager.instance.PushTipReson(GameTipManager.TIP_RESON.DEATH);
			lb_Gem.text = CopyManager.MyCopyManager.GetReviveNeedGem().ToString();

			m_LeftSencds = CopyManager.MyCopyManager.GetReviveLeftTime();

			int types = CopyManager.MyCopyManager.ReviveButton;
			if(!Game.Instance.IsGuider)
			{
				mFreeTime = CopyManager.MyCopyManager.GetFreeReviveLeftTime();

				//原地复活没有时灰掉
				for(int i = 0; i < 3; i ++)
				{
					if(i != 0)
					{
						// Button i greys out when bit i is missing. Button 0 also stays grey while
						// free time remains.
						grays[i].Gray = (types & 1 << i) <= 0;
					}
					else
                    {
						grays[0].Gray = (types & 1 << i) <= 0 || mFreeTime > 0;
                    }
				}

				go_cost.SetActive((types & 1 << 1) > 0);
			}
			else
			{
				// In guider mode only the first two buttons are set, with button 1 grey, and the
				// counter is hidden.
				mFreeTime = 0;
				for(int i = 0; i < 2; i ++)
				{
					if(i != 1)
					{
						grays[i].Gray = false;
					}
					else
					{
						grays[i].Gray = true;
					}
				}
				lb_Counter.enabled = false;
			}

			UpdateTime();
			// Runs once at once and then each second, and is cancelled when the frame is hidden.
			InvokeRepeating("UpdateTime", 0, 1.0f);
		}
		else
		{
			CancelInvoke("UpdateTime");
		}
	}

	public float mFreeTime = 0;

	void UpdateTime()
	{
		int types = CopyManager.MyCopyManager.ReviveButton;
		if(!Game.Instance.IsGuider)
		{
			// Once the count reaches zero, the player leaves the copy.
			if(m_LeftSencds <= 0)
			{
				//回城
				CopyManager.MyCopyManager.LeaveCopy();
			}

			loc_Tip.RepacleText = new string[]{m_LeftSencds.ToString()};
			loc_Tip.Key = "DeadFrameTip";

			// The free timer is clamped at 0, and button 0 is enabled if bit 0 allows it. The
			// counter then shows the remaining free seconds in brackets, as "(3)".
			if(mFreeTime <= 0)
			{
				mFreeTime = 0;
				if((types & 1 << 0) > 0)
				{
					grays[0].Gray = false;
				}
			}
			if((types & 1 << 0) > 0)
			{
				if(!lb_Counter.enabled)
				{
					lb_Counter.enabled = true;
				}
				lb_Counter.text = "(" + mFreeTime.ToString() + ")";
			}
			else
			{
				if(lb_Counter.enabled)
				{
					lb_Counter.enabled = false;
				}
			}
		}
		else
		{
			if(m_LeftSencds <= 0)
			{
				Hero.MyHero.Relive();
			}
			
			loc_Tip.RepacleText = new string[]{m_LeftSencds.ToString()};
			loc_Tip.Key = "GuiderDeadTip";

			lb_Counter.text = "(0)";
		}

		// Both counts fall after display, so a start of 10 shows 10, then 9, and so on down to 0.
		// The tick that shows 0 is also the one that triggers leaving.
		m_LeftSencds -= 1;
		mFreeTime -= 1;
	}

	public float m_LeftSencds;
}

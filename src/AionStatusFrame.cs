/*
 * Shows the dungeon clear result: up to three stars and four score lines for time, kills, potions
 * and max combo. The scores count up from zero to their final values over TotoalTime seconds, with
 * a running total. SetScore starts the count-up and clears canClose. Update calls UpdateScore
 * every frame while canClose is false. Finish, invoked by name after TotoalTime, sets canClose
 * again so the close button works. On deactivation it loads the effect at SkillPrefabConfig key
 * 504 and, once loaded, spawns it at the hero as a FubenDoor.
 */
using System;
using UnityEngine;

public class AionStatusFrame : IFrame
{
	public AionStatusFrame()
	{
	}

	private void Start()
	{
		this.btn_Close.onClick += delegate(GameObject go)
		{
			// Closing is ignored until the count-up has finished.
			if (!this.canClose)
			{
				return;
			}
			UTools.__LogInfo("OK");
			CommonUIManager.Instance.HideTop();
		};
	}

	protected override void OnActive(bool active)
	{
		if (active)
		{
			this.UpdateUI();
			CopyEvaluation copyEvaluation = CopyManager.MyCopyManager.GetCopyEvaluation();
			this.SetScore(copyEvaluation.CopyTime, CopyManager.MyCopyManager.GetCurrentTimeScore(), copyEvaluation.CopyKillNum.ToString(), CopyManager.MyCopyManager.GetCurrentKillScore(), copyEvaluation.Potion, CopyManager.MyCopyManager.GetCurrentPotionScore(), copyEvaluation.CountAttack, CopyManager.MyCopyManager.GetCurrentCountScore());
		}
		else if (SkillPrefabConfig.dic.ContainsKey(504))
		{
			ResourceManager.MyResMgr.AddRequest(SkillPrefabConfig.dic[504].m_Name, "Effect", new ResourceManager.RequestDelegate(this.OnHideScore), null, false, true);
		}
	}

	private void UpdateUI()
	{
		// All three star sprites are hidden first. Then the first GetSMTStar entries are re-shown
		// with their particle objects restarted, so the star count must not exceed the lengths of
		// ps_stars and sp_Stars.
		for (int i = 0; i < 3; i++)
		{
			this.sp_Stars[i].gameObject.SetActive(false);
		}
		int sMTStar = CopyManager.MyCopyManager.GetSMTStar();
		for (int j = 0; j < sMTStar; j++)
		{
			this.ps_stars[j].SetActive(true);
			NGUITools.ResetGameObject(this.ps_stars[j]);
			this.sp_Stars[j].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Writes the final values at once with no count-up. The total is the sum of the four scores.
	/// </summary>
	private void SetScore2()
	{
		this.beginTime = Time.time;
		CopyEvaluation copyEvaluation = CopyManager.MyCopyManager.GetCopyEvaluation();
		this.lb_tgTime.text = copyEvaluation.CopyTime.ToString();
		this.lb_potionNum.text = copyEvaluation.Potion.ToString();
		this.lb_killedNum.text = copyEvaluation.CopyKillNum.ToString();
		this.lb_countAttackNum.text = copyEvaluation.CountAttack.ToString() + "Hits";
		int currentTimeScore = CopyManager.MyCopyManager.GetCurrentTimeScore();
		int currentPotionScore = CopyManager.MyCopyManager.GetCurrentPotionScore();
		int currentKillScore = CopyManager.MyCopyManager.GetCurrentKillScore();
		int currentCountScore = CopyManager.MyCopyManager.GetCurrentCountScore();
		this.lb_timeScore.text = this.addSymbol + currentTimeScore;
		this.lb_killedScore.text = this.addSymbol + currentKillScore;
		this.lb_potionScore.text = this.addSymbol + currentPotionScore;
		this.lb_countAttackScore.text = this.addSymbol + currentCountScore;
		this.lb_TotalPoint.text = (currentTimeScore + currentPotionScore + currentKillScore + currentCountScore).ToString();
	}

	private void SetScore(int time, int timeScore, string monsterKilled, int monsterKilledScore, int liquiedUsed, int liquidUsedScore, int maxBatter, int maxBatterScore)
	{
		this.beginTime = Time.time;
		this.canClose = false;
		this.m_TimeScore = timeScore;
		this.m_monsterKilledScore = monsterKilledScore;
		this.m_liquidUsedScore = liquidUsedScore;
		this.m_maxBatterScore = maxBatterScore;
		this.m_TimeScoreCur = 0;
		this.m_monsterKilledScoreCur = 0;
		this.m_liquidUsedScoreCur = 0;
		this.m_maxBatterScoreCur = 0;
		// The time is given in seconds and shown as two-digit minutes and seconds from the
		// TimeSpan. For example, 125 shows "02" and "05"; whole hours are not shown.
		TimeSpan timeSpan = new TimeSpan(0, 0, time);
		this.lb_tgTime.text = string.Format(Localization.instance.Get("PassFunemTime"), string.Format("{0:D2}", timeSpan.Minutes), string.Format("{0:D2}", timeSpan.Seconds));
		this.lb_timeScore.text = "+0";
		this.lb_killedNum.text = string.Format(Localization.instance.Get("FubenMonsterKilled"), monsterKilled);
		this.lb_killedScore.text = "+0";
		this.lb_potionNum.text = string.Format(Localization.instance.Get("FubenLiquidUsed"), liquiedUsed);
		this.lb_potionScore.text = "+0";
		this.lb_countAttackNum.text = string.Format(Localization.instance.Get("FubenMaxBatter"), maxBatter);
		this.lb_countAttackScore.text = "+0";
		this.lb_TotalPoint.text = string.Empty;
		// Finish is invoked by name, so renaming it would leave canClose false and the frame could
		// never be closed.
		base.Invoke("Finish", this.TotoalTime);
	}

	private void UpdateScore()
	{
		// num is the fraction of TotoalTime elapsed. With TotoalTime 3 and 1.5s passed, num is
		// 0.5, so a score of 200 shows 100. Past the end num exceeds 1, so each value is capped at
		// its target. A line whose target is zero never enters its branch.
		float num = (Time.time - this.beginTime) / this.TotoalTime;
		if (this.m_TimeScoreCur < this.m_TimeScore)
		{
			this.m_TimeScoreCur = (int)((float)this.m_TimeScore * num);
			if (this.m_TimeScoreCur > this.m_TimeScore)
			{
				this.m_TimeScoreCur = this.m_TimeScore;
			}
			this.lb_timeScore.text = "+" + this.m_TimeScoreCur.ToString();
			int num2 = this.m_TimeScoreCur + this.m_monsterKilledScoreCur + this.m_liquidUsedScoreCur + this.m_maxBatterScoreCur;
			this.lb_TotalPoint.text = num2.ToString();
		}
		if (this.m_monsterKilledScoreCur < this.m_monsterKilledScore)
		{
			this.m_monsterKilledScoreCur = (int)((float)this.m_monsterKilledScore * num);
			if (this.m_monsterKilledScoreCur > this.m_monsterKilledScore)
			{
				this.m_monsterKilledScoreCur = this.m_monsterKilledScore;
			}
			this.lb_killedScore.text = "+" + this.m_monsterKilledScoreCur.ToString();
			int num3 = this.m_TimeScoreCur + this.m_monsterKilledScoreCur + this.m_liquidUsedScoreCur + this.m_maxBatterScoreCur;
			this.lb_TotalPoint.text = num3.ToString();
		}
		if (this.m_liquidUsedScoreCur < this.m_liquidUsedScore)
		{
			this.m_liquidUsedScoreCur = (int)((float)this.m_liquidUsedScore * num);
			if (this.m_liquidUsedScoreCur > this.m_liquidUsedScore)
			{
				this.m_liquidUsedScoreCur = this.m_liquidUsedScore;
			}
			this.lb_potionScore.text = "+" + this.m_liquidUsedScoreCur.ToString();
			int num4 = this.m_TimeScoreCur + this.m_monsterKilledScoreCur + this.m_liquidUsedScoreCur + this.m_maxBatterScoreCur;
			this.lb_TotalPoint.text = num4.ToString();
		}
		if (this.m_maxBatterScoreCur < this.m_maxBatterScore)
		{
			this.m_maxBatterScoreCur = (int)((float)this.m_maxBatterScore * num);
			if (this.m_maxBatterScoreCur > this.m_maxBatterScore)
			{
				this.m_maxBatterScoreCur = this.m_maxBatterScore;
			}
			this.lb_countAttackScore.text = "+" + this.m_maxBatterScoreCur.ToString();
			int num5 = this.m_TimeScoreCur + this.m_monsterKilledScoreCur + this.m_liquidUsedScoreCur + this.m_maxBatterScoreCur;
			this.lb_TotalPoint.text = num5.ToString();
		}
		// The total is rewritten as the sum of the current values on every call.
		int num6 = this.m_TimeScoreCur + this.m_monsterKilledScoreCur + this.m_liquidUsedScoreCur + this.m_maxBatterScoreCur;
		this.lb_TotalPoint.text = num6.ToString();
	}

	protected void Update()
	{
		base.Update();
		if (!this.canClose)
		{
			this.UpdateScore();
		}
	}

	private void OnHideScore(UnityEngine.Object obj, object args)
	{
		// The door is not created if loading failed, the hero object is gone, or this frame's
		// transform is gone.
		if (null == obj)
		{
			return;
		}
		if (null == Hero.MyHero.heroObj)
		{
			return;
		}
		if (null == base.transform)
		{
			return;
		}
		GameObject gameObject = ObjectPool.poolHandle.CreateObject(obj as GameObject, Hero.MyHero.heroObj.transform.position, Hero.MyHero.heroObj.transform.rotation);
		if (gameObject != null)
		{
			FubenDoor fubenDoor = gameObject.AddComponent<FubenDoor>();
			if (fubenDoor != null)
			{
				gameObject.layer = 20;
				gameObject.tag = "UICode";
				// The default is an exit. On copy type 9 it becomes a next-floor door placed at
				// BeginPos, but only below the last floor: with m_nTotalFloor 5, floors 0 to 3 get
				// next-floor and floor 4 gets the exit.
				fubenDoor.m_type = FUBEN_DOOR_TYPE.EXIT;
				if (CopyManager.MyCopyManager.m_nCurrentCopyType == 9 && CopyManager.MyCopyManager.m_nCurrentFloor < CopyManager.MyCopyManager.m_nTotalFloor - 1)
				{
					fubenDoor.m_type = FUBEN_DOOR_TYPE.NEXT_FLOOR;
					fubenDoor.pos = CopyManager.MyCopyManager.m_MonsterCreator.BeginPos;
				}
			}
		}
	}

	private void Finish()
	{
		this.canClose = true;
	}

	public UISprite[] sp_Stars;

	public UILabel lb_tgTime;

	public UILabel lb_potionNum;

	public UILabel lb_killedNum;

	public UILabel lb_countAttackNum;

	public UILabel lb_timeScore;

	public UILabel lb_potionScore;

	public UILabel lb_killedScore;

	public UILabel lb_countAttackScore;

	public UILabel lb_TotalPoint;

	public UIEventListener btn_Close;

	/// <summary>
	/// Length of the score count-up in seconds, also used as the delay before Finish.
	/// </summary>
	public float TotoalTime = 3f;

	private float beginTime;

	public GameObject[] ps_stars;

	private int m_TimeScore;

	private int m_monsterKilledScore;

	private int m_liquidUsedScore;

	private int m_maxBatterScore;

	private int m_TimeScoreCur;

	private int m_monsterKilledScoreCur;

	private int m_liquidUsedScoreCur;

	private int m_maxBatterScoreCur;

	/// <summary>
	/// Starts true so the close button works before any score run begins.
	/// </summary>
	private bool canClose = true;

	private string addSymbol = "+";
}

/*
 * Shows the end-of-fight result screen for several kinds of duel and for dungeon copies.
 * ArenaManager's onEndBattle event opens the frame and calls OnResult. OnResult shows the panel
 * that matches m_PkType and passes the result to a per-type method, which fills the labels, plays
 * a sound and sets localization keys. When the frame is activated inside a copy (m_nCurrentCopyID
 * > 0), ShowResultCopy runs instead, and Update counts the shown experience up to the copy's final
 * value. All these paths share mCanClose, which keeps the close button inert until a result is
 * ready.
 */
using UnityEngine;
using System;
public class TournamentStatusFrame : IFrame
{
    public UIEventListener btn_close;
    public GameObject go_Result;
    public UILabel lb_gold_Num;
    public UILabel lb_AP_Num;
    public UILabel lb_PeerageNum;
    public UILocalize loc_text;
    public UILocalize loc_Copy_text;
    /// <summary>
    /// Gate for the close button. OnResult and a finished experience count set it to true, and
    /// opening a copy result sets it back to false.
    /// </summary>
    private bool mCanClose = false;

    public UILabel lb_Count;
    /// <summary>
    /// Countdown value for lb_Count, lowered once per finished tween by OnTimeEnd: from 3 it shows
    /// 2, 1 and 0, and at -1 the countdown ends.
    /// </summary>
    public int CurTime = 3;
    //-----------------坐标
    public Vector3 up = new Vector3(0, 400, 0);
    public Vector3 down = Vector3.zero;

    /// <summary>
    /// Seconds that UpdateScore takes to raise the copy experience from 0 to finalexp.
    /// </summary>
    private float TotoalTime = 3.0f;
    public GameObject go_ResultMine;
    public GameObject go_ResultTour;
    public GameObject go_ResultRob;
    public GameObject go_ResultCopy;
    public GameObject go_resultPk;
    public GameObject go_resultCastle;
    public GameObject go_resultGuild;
    public GameObject go_resultAngell;
    public UILocalize loc_RobResult;
    public UILocalize loc_RobObtain;
    public UILabel lb_MineGold;
    public UILabel lb_CopyExp;
    public UILocalize loc_MineText;
    public UILocalize loc_Title;

    public UILocalize loc_FightPassTime;
    public UILocalize loc_RankResult;
    public UILocalize loc_GuildResult;

    public UILocalize loc_FightPassRank;
    public UILocalize loc_FightPassTotal;
    public UILabel lb_FightPassTimeScore;
    public UILabel lb_FightPassRankScore;
    public UILabel lb_FightPassTotalScore;
    public UILabel lb_GuildScore;
    public UILocalize lb_Angellresult;
    public UILocalize lb_AngellGetItem;
    public UILocalize lb_CastleResult;
    public UILocalize lb_CastleScore;
    public UISprite _minegold;
    public UIEventListener btn_Share;

    /// <summary>
    /// Subscribes to the share button, the arena end-of-battle event and the close button;
    /// OnDestroy removes the arena subscription.
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();

        if (null != btn_Share)
        {
            btn_Share.onClick += OnShare;
        }
        ArenaManager.MyArenaManager.onEndBattle += OnEndBattle;

        // Clicks do nothing while mCanClose is false. Inside a copy the click only hides the top
        // frame; outside a copy it also ends the PK with ArenaManager.
        btn_close.onClick += delegate(GameObject go)
		{
			if (mCanClose)
			{
                if(CopyManager.MyCopyManager.m_nCurrentCopyID>0)
                {
                    CommonUIManager.Instance.HideTop();
                }
                else
                {
				    CommonUIManager.Instance.HideTop();
				    ArenaManager.MyArenaManager.EndPK();
                }
			}
		};
    }

    void OnShare(GameObject go)
    {
        SKBonjour.ShareVideo();
    }
    /// <summary>
    /// Unhooks OnEndBattle so ArenaManager stops calling into this frame once it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        ArenaManager.MyArenaManager.onEndBattle -= OnEndBattle;
    }

    /// <summary>
    /// A duel's end (ArenaManager.onEndBattle): its result shows on this screen, over the town.
    /// </summary>
    void OnEndBattle(PkResult re)
    {
        // The frame is shown before OnResult so that its panels are active when they are filled.
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_TOURNAMENT_STATUS, null, false);
        OnResult(re);
    }

    public bool begin = false;
    
    /// <summary>
    /// Tween-finished callback that steps the countdown. Recording starts only on the first call,
    /// while CurTime is still 3, and only for an arena fight with s_KamcordOpen equal to "1". Once
    /// CurTime drops below 0, the copy frame's speed control is enabled and this frame hides.
    /// Otherwise the label is moved back to up and tweened down again.
    /// </summary>
    void OnTimeEnd(UITweener t)
    {
        if (CurTime == 3 && ArenaManager.MyArenaManager.m_PkType == PKType.PK_Arena && SKBonjour.s_KamcordOpen == "1")
        {
            SKBonjour.StartRecord();
        }

        CurTime--;
        if (CurTime < 0)
        {
            TournaCopyFrame fm = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_TOURCOPY_FRAME) as TournaCopyFrame;
            if (null != fm)
            {
                fm.EnbaleSpeed = true;
                CommonUIManager.Instance.HideTop();
            }
            
            return;
        }
        lb_Count.text = CurTime.ToString();
        lb_Count.transform.localPosition = up;
        
        TweenPosition.Begin(lb_Count.gameObject, 1.0f, down);
        // Re-registers OnTimeEnd as the finish callback, so the countdown runs as a chain of
        // one-second tweens.
        t.method = UITweener.Method.EaseIn;
        t.callWhenFinished = "OnTimeEnd";
        t.eventReceiver = gameObject;
    }
        
    /// <summary>
    /// Time.time when the copy result opened; UpdateScore measures elapsed time from here.
    /// </summary>
    float beginTime;

    int exp;
    int finalexp;
    
	/// <summary>
	/// Activation inside a copy shows the copy result and locks closing until the experience count
	/// ends. Deactivation inside a copy requests the effect prefab under key 501 of
	/// SkillPrefabConfig, and OnHideScore places it once it has loaded.
	/// </summary>
	protected override void OnActive(bool active)
	{
		base.OnActive(active);
		
		if(bActive)
		{
            if(CopyManager.MyCopyManager.m_nCurrentCopyID>0)
            {
                ShowResultCopy();
                
                mCanClose = false;
                return;
            }
        }
        else
        {
            if(CopyManager.MyCopyManager.m_nCurrentCopyID>0)
            {
                if(SkillPrefabConfig.dic.ContainsKey(501))
                {
                    ResourceManager.MyResMgr.AddRequest(SkillPrefabConfig.dic[501].m_Name, "Effect", new ResourceManager.RequestDelegate(OnHideScore), null);
                }
            }
        }
	}

    /// <summary>
    /// The share button is visible only for the two Northern America publish versions, and only
    /// when s_KamcordOpen is not "0". Every other case hides it.
    /// </summary>
    void ShowVideoShareButton()
    {
        if (Game.Instance.m_Publish == PUBLISH_VERSION.NORTHERN_AMERICA_ANDROID || Game.Instance.m_Publish == PUBLISH_VERSION.NORTHERN_AMERICA_IOS)
        {
            if (SKBonjour.s_KamcordOpen == "0")
            {
                btn_Share.gameObject.SetActive(false);
            }
            else
            {
                btn_Share.gameObject.SetActive(true);
            }
        }
        else
        {
            btn_Share.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Load callback for the prefab requested in OnActive. It returns early if nothing loaded, if
    /// the hero has no object, or if this frame's transform is gone. Otherwise it spawns the prefab
    /// from the pool at the hero's position and rotation, adds a FubenDoor of type EXIT, and sets
    /// layer 20 and tag "UICode".
    /// </summary>
    void OnHideScore(UnityEngine.Object obj, object args)
    {
        if (null == obj)
        {
            return;
        }

        if (null == Hero.MyHero.heroObj)
        {
            return;
        }

        if (null == transform)
        {
            return;
        }

        GameObject go = ObjectPool.poolHandle.CreateObject((GameObject)obj, Hero.MyHero.heroObj.transform.position, Hero.MyHero.heroObj.transform.rotation);
        if(null!=go)
        {
            FubenDoor fd = go.AddComponent<FubenDoor>();
            if(null!=fd)
            {
                go.layer = 20;
                go.tag = "UICode";
                fd.m_type = FUBEN_DOOR_TYPE.EXIT;
            }
        }

        GameObject _gameEndMgr = GameObject.Find("GameEndMgr");
    }
    
	/// <summary>
	/// Hides all eight result panels, then shows the one for m_PkType. A type without a case leaves
	/// every panel hidden.
	/// </summary>
	void ShowResultObj()
	{
        go_ResultTour.SetActive(false);
        go_ResultMine.SetActive(false);
        go_ResultRob.SetActive(false);
        go_ResultCopy.SetActive(false);
        go_resultGuild.SetActive(false);
        go_resultAngell.SetActive(false);
        go_resultPk.SetActive(false);
        go_resultCastle.SetActive(false);

        switch(ArenaManager.MyArenaManager.m_PkType)
        {
        case PKType.PK_Arena:
            go_ResultTour.SetActive(true);
            break;
        case PKType.PK_Mine:
            go_ResultMine.SetActive(true);
            break;
        case PKType.PK_Chest:
            go_ResultRob.SetActive(true);
			break;
        case PKType.PK_Rank:
                go_resultPk.SetActive(true);
                break;
        case PKType.PK_Guild:
                go_resultGuild.SetActive(true);
                break;
        case PKType.PK_Angell:
                go_resultAngell.SetActive(true);
                break;
        case PKType.PK_Castle:
                go_resultCastle.SetActive(true);
                break;
        }
	}
    //显示结果
    void ShowResult(PkResult re)
	{
		loc_Title.Key = "FubenScoreTitle";

		//Tip word
		switch(re)
		{
		case PkResult.Result_Win:
                Hero.PlaySound(213);
                loc_text.Key = "FightingWin";
                break;
		case PkResult.Result_Lost:
                Hero.PlaySound(214);
                loc_text.Key = "FightingFail";
                break;
		case PkResult.Result_Draw:
                Hero.PlaySound(214);
                loc_text.Key = "FightingDraw";
                break;
		}
        
        int ngold, nexp, napoint;
        ArenaManager.MyArenaManager.GetPkResultAward(re, out ngold, out nexp, out napoint);
        
        bool havea = false;
        int actid = -1;
        foreach(SingleActivity sa in ActivityManager.MyActivityManager.m_Activities)
        {
            if (ActivityConfig.dic[sa.m_nID].nType == 13 && ActivityConfig.dic[sa.m_nID].nSubType == 4)
            {
                havea = true;
                actid = sa.m_nID;
                break;
            }
        }

        if(havea)
        {
            if (ActivityConfig.dic.ContainsKey(actid))
            {
                lb_AP_Num.text = napoint.ToString()+"x"+ ActivityConfig.dic[actid].nSubParam.ToString();
                lb_gold_Num.text = ngold.ToString()+"x"+ ActivityConfig.dic[actid].nSubParam.ToString();
            }
            
        }
        else
        {
            lb_AP_Num.text = napoint.ToString();
            lb_gold_Num.text = ngold.ToString();
        }
        
        lb_PeerageNum.text = nexp.ToString();
    }

    /// <summary>
    /// Mine variant of ShowResult that uses activity subtype 6. The multiplier appears only when
    /// gold is above zero, and nSubParam is divided by 10 as an integer, so 120 gold with nSubParam
    /// 15 shows "120x1".
    /// </summary>
    void ShowResultMine(PkResult re)
	{
		
        loc_Title.Key = "robMine";

		switch(re)
		{
		case PkResult.Result_Win:
                Hero.PlaySound(213);
                loc_MineText.Key = "MineFightWin";
                break;
		case PkResult.Result_Lost:
                Hero.PlaySound(214);
                loc_MineText.Key = "MineFightFail";
                break;
		case PkResult.Result_Draw:
                Hero.PlaySound(214);
                loc_MineText.Key = "MineFightDraw";
                break;
		}

        int ngold, nexp, napoint;
        ArenaManager.MyArenaManager.GetPkResultAward(re, out ngold, out nexp, out napoint);

        bool havea = false;
        int actid = -1;
        foreach (SingleActivity sa in ActivityManager.MyActivityManager.m_Activities)
        {
            if (ActivityConfig.dic[sa.m_nID].nType == 13 && ActivityConfig.dic[sa.m_nID].nSubType == 6)
            {
                havea = true;
                actid = sa.m_nID;
                break;
            }
        }

        if(havea)
        {
            if(ngold > 0)
            {
                if (ActivityConfig.dic.ContainsKey(actid))
                {
                    lb_MineGold.text = ngold.ToString() + "x" + (ActivityConfig.dic[actid].nSubParam / 10).ToString();
                }
            }
			else
			{
				lb_MineGold.text = ngold.ToString();
			}
        }
        else
        {
            lb_MineGold.text = ngold.ToString();
        }
    }

    /// <summary>
    /// Set as ArenaManager.OnMinePkRewardHandle for mine fights. It picks the currency icon by type
    /// and overwrites the gold label with the amount. A type outside the three cases keeps the
    /// previous sprite.
    /// </summary>
    void RefreshMineReward(byte type,int account)
    {
        switch((MoneyType)type)
        {
		case MoneyType.MoneyType_Gem:
			_minegold.spriteName = "Diamond";
			break;
		case MoneyType.MoneyType_Spirit:
			_minegold.spriteName = "lingqizhi";
			break;
		case MoneyType.MoneyType_Gold:
			_minegold.spriteName = "Gold";
			break;
                
        }
        lb_MineGold.text = account.ToString();
    }

    /// <summary>
    /// Any result other than a win, including a draw, shows the fail text. The score gets a "+"
    /// prefix when it is zero or positive, so 0 shows "+0" and -5 shows "-5".
    /// </summary>
    void OnGuildResult(PkResult res)
    {
        TimeSpan timepass = new TimeSpan(0, 0, ArenaManager.MyArenaManager.m_nPKTime);

        if (res == PkResult.Result_Win)
        {
            loc_GuildResult.gameObject.SetActive(true);
            loc_GuildResult.Key = "FightingWin";

            lb_GuildScore.gameObject.SetActive(true);
            if (GuildManager.Instance.GuildPKWinScore >= 0)
            {
                lb_GuildScore.text = "+" + GuildManager.Instance.GuildPKWinScore.ToString();
            }
            else
            {
                lb_GuildScore.text = GuildManager.Instance.GuildPKWinScore.ToString();
            }
        }
        else
        {
            loc_GuildResult.gameObject.SetActive(true);
            loc_GuildResult.Key = "FightingFail";

            lb_GuildScore.gameObject.SetActive(true);
            if (GuildManager.Instance.GuildPKWinScore >= 0)
            {
                lb_GuildScore.text = "+" + GuildManager.Instance.GuildPKWinScore.ToString();
            }
            else
            {
                lb_GuildScore.text = GuildManager.Instance.GuildPKWinScore.ToString();
            }
        }
    }

    /// <summary>
    /// On a win, the item line appears only when nGetItemID is not -1. The item name stays empty if
    /// the ID is not in itemconfig. A loss or draw hides the item line.
    /// </summary>
    void OnAngellResult(PkResult res)
    {
        TimeSpan timepass = new TimeSpan(0, 0, ArenaManager.MyArenaManager.m_nPKTime);
        


        if (res == PkResult.Result_Win)
        {
            lb_Angellresult.Key = "FightingWin";
            if (ArChangeManager.Instance.nGetItemID != -1)
            {
                string str = string.Empty;
                if (itemconfig.dic.ContainsKey(ArChangeManager.Instance.nGetItemID))
                {
                    str = itemconfig.dic[ArChangeManager.Instance.nGetItemID].name;
                }
                lb_AngellGetItem.gameObject.SetActive(true);
                lb_AngellGetItem.RepacleText = new string[] { Localization.Localize(str), "1" };
                lb_AngellGetItem.Key = "GetItem";
            }
        }
        else
        {
            lb_AngellGetItem.gameObject.SetActive(false);
            lb_Angellresult.Key = "FightingFail";
        }
    }

    /// <summary>
    /// Anything but a win shows the fail text. The castle score is the single replacement value for
    /// the "CastleScore" text.
    /// </summary>
    void OnCastleResult(PkResult res)
    {
        if(res == PkResult.Result_Win)
        {
            lb_CastleResult.Key = "FightingWin";
        }
        else
        {
            lb_CastleResult.Key = "FightingFail";
        }

        lb_CastleScore.RepacleText = new string[] { ArenaManager.MyArenaManager.CastleScore.ToString() };
        lb_CastleScore.Key = "CastleScore";
    }
        
        
    /// <summary>
    /// Rank fight result. A win shows the elapsed time and the time, rank and total scores, where
    /// the total is the sum: time score 30 and rank score 20 show "+50". Any other result hides
    /// every score row.
    /// </summary>
    void OnPKResult(PkResult res)
    {
        go_ResultTour.SetActive(false);
        go_ResultMine.SetActive(false);
        go_ResultRob.SetActive(false);
        go_ResultCopy.SetActive(false);
        go_resultGuild.SetActive(false);
        go_resultAngell.SetActive(false);
        go_resultPk.SetActive(true);

        // m_nPKTime is read as seconds. For example, 95 becomes 00:01:35, which the time label
        // formats as "01:35".
        TimeSpan timepass = new TimeSpan(0, 0, ArenaManager.MyArenaManager.m_nPKTime);
        
        if(res == PkResult.Result_Win)
        {
            loc_RankResult.gameObject.SetActive(true);
            loc_RankResult.Key = "FightingWin";
            loc_FightPassTime.gameObject.SetActive(true);
            loc_FightPassTime.RepacleText = new string[] { Convert.ToDateTime(timepass.ToString()).ToString("mm:ss") };
            loc_FightPassTime.Key = "PassFightTime";
            loc_FightPassRank.gameObject.SetActive(true);
            loc_FightPassTotal.gameObject.SetActive(true);
			lb_FightPassTimeScore.gameObject.SetActive(true);
			lb_FightPassRankScore.gameObject.SetActive(true);
			lb_FightPassTotalScore.gameObject.SetActive(true);
			lb_FightPassTimeScore.text = "+" + ArenaManager.MyArenaManager.m_CurrentTimeScore.ToString();
			lb_FightPassRankScore.text = "+" + ArenaManager.MyArenaManager.m_CurrentRankScore.ToString();
			lb_FightPassTotalScore.text = "+" + (ArenaManager.MyArenaManager.m_CurrentTimeScore + ArenaManager.MyArenaManager.m_CurrentRankScore).ToString();
        }
        else
        {
            loc_RankResult.gameObject.SetActive(true);
            loc_RankResult.Key = "FightingFail";
            loc_FightPassTime.gameObject.SetActive(false);
            loc_FightPassRank.gameObject.SetActive(false);
            loc_FightPassTotal.gameObject.SetActive(false);
            lb_FightPassTimeScore.gameObject.SetActive(false);
            lb_FightPassRankScore.gameObject.SetActive(false);
            lb_FightPassTotalScore.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Chest robbery result. On a win with GotPiece true, the obtain line names RobPiece; on a win
	/// without a piece, the text switches to the win-with-nothing key. A loss clears the obtain
	/// line.
	/// </summary>
	void OnRobResult(PkResult re)
	{
        go_ResultTour.SetActive(false);
        go_ResultMine.SetActive(false);
        go_ResultRob.SetActive(true);
        go_ResultCopy.SetActive(false);
        go_resultGuild.SetActive(false);
        go_resultAngell.SetActive(false);
        go_resultPk.SetActive(false);

		loc_Title.Key = "RobTreasureBox";

        switch (re)
        {
            case PkResult.Result_Win:
                Hero.PlaySound(213);

                loc_RobResult.Key = "RobTreasureFightWin";
                
                if(ChestManager.MyChestManager.GotPiece)
                {
                    loc_RobObtain.RepacleText = new string[] { Localization.instance.Get(ChestManager.MyChestManager.RobPiece) };
                    loc_RobObtain.Key = "RobTreasureObtainDes";
                }
                else
                {
                    loc_RobResult.Key = "RobTreasureFightWinNothing";

                    loc_RobObtain.Key = String.Empty;
                }
                
                break;
            case PkResult.Result_Lost:
                Hero.PlaySound(214);

                loc_RobResult.Key = "RobTreasureFightFail";
                loc_RobObtain.Key = String.Empty;
                break;
            case PkResult.Result_Draw:
                Hero.PlaySound(214);

                loc_RobResult.Key = "RobTreasureFightDraw";
                loc_RobObtain.RepacleText = new string[] { Localization.instance.Get("Nothing") };
                break;
        }
	}

    /// <summary>
    /// Copy types 3 and 11 show their own remaining time, and other types show the win text. The
    /// method then resets exp and beginTime, so UpdateScore can raise the label from 0 to
    /// GetCopyFinishExp.
    /// </summary>
    void ShowResultCopy()
    {
        go_ResultTour.SetActive(false);
        go_ResultMine.SetActive(false);
        go_ResultRob.SetActive(false);
        go_ResultCopy.SetActive(true);
        go_resultPk.SetActive(false);
        go_resultGuild.SetActive(false);
        go_resultAngell.SetActive(false);
        go_resultCastle.SetActive(false);

        loc_Title.Key = "FubenScoreTitle";

		lb_Count.gameObject.SetActive(false);
        if(CopyManager.MyCopyManager.m_nCurrentCopyType==3)
        {
            loc_Copy_text.RepacleText = new string[] { CopyManager.MyCopyManager.m_nMultiCopyLeftTime.ToString() };
            loc_Copy_text.Key = "MultiScoreText";
        }
        else if (CopyManager.MyCopyManager.m_nCurrentCopyType == 11)
        {
            loc_Copy_text.RepacleText = new string[] { CopyManager.MyCopyManager.m_nLimitCopyLeftTime.ToString() };
            loc_Copy_text.Key = "MultiScoreText";
        }
        else
        {
            loc_Copy_text.Key = "FightingWin";
        }
        
        exp = 0;
        beginTime = Time.time;
        finalexp = CopyManager.MyCopyManager.GetCopyFinishExp();
        lb_CopyExp.text = exp.ToString();
    }
    
    //通用处理 战斗结果
    public void OnResult(PkResult re)
    {
        mCanClose = true;
        go_Result.SetActive(true);

        lb_Count.gameObject.SetActive(false);

        ShowResultObj();

        // Cleared first, so a handler left from an earlier mine fight cannot change this screen;
        // only a mine fight sets it again.
        ArenaManager.MyArenaManager.OnMinePkRewardHandle = null;
        switch (ArenaManager.MyArenaManager.m_PkType)
        {
            case PKType.PK_Arena:
                ShowResult(re);
                break;
            case PKType.PK_Mine:
                ArenaManager.MyArenaManager.OnMinePkRewardHandle = RefreshMineReward;
                ShowResultMine(re); break;
            case PKType.PK_Chest:
                OnRobResult(re); break;
            case PKType.PK_Rank:
                OnPKResult(re); break;
            case PKType.PK_Guild:
                OnGuildResult(re); break;
            case PKType.PK_Angell:
                OnAngellResult(re); break;
            case PKType.PK_Castle:
                OnCastleResult(re); break;
        }
        ShowVideoShareButton();

        this.Invoke("StopRecord", 1.0f);
    }

    /// <summary>
    /// Ends the arena recording started in OnTimeEnd, under the same arena and s_KamcordOpen == "1"
    /// condition. It then stores "Recoreded" = 1 in PlayerPrefs.
    /// </summary>
    void StopRecord()
    {
        if (ArenaManager.MyArenaManager.m_PkType == PKType.PK_Arena && SKBonjour.s_KamcordOpen == "1")
        {
            SKBonjour.StopRecord();
            PlayerPrefs.SetInt("Recoreded", 1);
        }
    }

    /// <summary>
    /// Linear count-up: t is elapsed time divided by TotoalTime, so with finalexp 300 and 1.5 of 3
    /// seconds gone the label shows 150. Values past finalexp are clamped to it. The first call
    /// after exp reaches finalexp allows closing, and with finalexp at 0 or below that happens on
    /// the very first call.
    /// </summary>
    void UpdateScore()
    {
        float t = (Time.time - beginTime) / TotoalTime;
        if (exp < finalexp)
        {
            exp = (int)(finalexp * t);
            if (exp > finalexp)
            {
                exp = finalexp;
            }

            lb_CopyExp.text = exp.ToString();
        }
        else
        {
            mCanClose = true;
        }
    }
    
    /// <summary>
    /// The experience count runs only inside a copy and only while closing is still locked.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        
        if (!mCanClose && CopyManager.MyCopyManager.m_nCurrentCopyID > 0)
        {
            UpdateScore();
        }
    }
}

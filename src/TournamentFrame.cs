/*
 * Shows the arena lobby: the player's stats and rewards, up to five challenge opponents, the
 * battle history and two countdowns. OnActive hides the frame, calls onShaLou with true and
 * requests arena info. ArenaManager's onUpdateMyHeroInfo event then runs Refresh, which shows the
 * frame again if it is still active, and UpdateTournamentInfor, which rebuilds the history list.
 * onUpdateChallengePlayer fills the opponent slots. Update advances the award and revive
 * countdowns every frame, and it repositions the history table after each rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TournamentFrame : IFrame
{
    public UISprite icon;
    public UILabel lb_Name;
    public UILocalize loc_AP;
    public UILocalize loc_LV;
    public UILocalize loc_Rank;
    public UILocalize loc_ObtainTime;//获得时间
    public UIEventListener btn_Obtain;
    public UILabel lb_Gold;
    public UILabel lb_Peerage;
    public UILabel lb_PkPoint;
    public UISprite sp_PkPoint;
    public GameObject go_Clear;
    public UILabel lb_Clear;
    public UIEventListener btn_Clear;
    public UIEventListener btn_heroList;
    public UIDynamicListDragPannel hostoryPannel;
    public UILabel lb_num;
    public UITournamentSlot[] slots;
    public UIEventListener btn_Close;
    public UILabel lb_Award;
    public UILabel lb_Win;
    public UIEventListener btn_Refresh;
    public UILabel lb_TotalPKPoint;
    public UISprite sp_TotalPKPoint;
    public UILocalize loc_FightPower;
    public UIEventListener btn_Rank;
    public UIEventListener btn_openshop;
    public UIEventListener btn_GuidUI;
    /// <summary>
    /// Collider of the obtain button, cached in Start; UpdateCTTime enables it together with the
    /// button's gray state so the clickable state matches the look.
    /// </summary>
    private BoxCollider2D box;

    /// <summary>
    /// Set when the history list is rebuilt. Update then repositions the table, scrolls to the end
    /// and clears the flag.
    /// </summary>
    private bool Reposition;
    public override void OnLoad()
    {
        base.OnLoad();

        btn_Close.onClick += (go) => { CommonUIManager.Instance.HideAll(); };
        btn_Refresh.onClick += (go) => {
            ArenaManager.MyArenaManager.ApplyRefreshPlayer();
        };
        btn_Rank.onClick += (go) => {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SIMPLE_RANK_FRAME);

        };
        // The guide button is optional, so its handler is only attached when it exists.
        if (btn_GuidUI != null)
        {
            btn_GuidUI.onClick += (go) => {
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GUIDUI_FRAME, this.OnShowGuidUI);

            };
        }
        

        btn_Clear.onClick += OnClearCoolDown;
        btn_heroList.onClick += OnShowHeroList;

        // Both handlers hang on the same event and run in subscription order: Refresh first, then
        // UpdateTournamentInfor.
        ArenaManager.MyArenaManager.onUpdateMyHeroInfo += Refresh;
        ArenaManager.MyArenaManager.onUpdateChallengePlayer += UpdatePlayer;
        ArenaManager.MyArenaManager.onUpdateMyHeroInfo += UpdateTournamentInfor;

        // Slots start hidden; UpdatePlayer activates those that receive a player.
        foreach (UITournamentSlot slot in slots)
        {
            slot.gameObject.SetActive(false);
        }

        btn_Obtain.onClick += OnObtain;

        // Plain assignment replaces any existing click listeners, unlike the += used for the other
        // buttons.
        btn_openshop.onClick = OnShopOpen;
    }

    void OnShowGuidUI()
    {
        GuidUIFrame guidFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_GUIDUI_FRAME) as GuidUIFrame;
        guidFrame.RefreshGuidUI(0);
    }

    private void OnShopOpen(GameObject go)
    {
        // Registers OnReturnHandle with the UI manager so this frame can be shown again when the
        // manager calls it back.
        CommonUIManager.Instance.OnReturnHandle = OnReturnHandle;
    }

    private void OnReturnHandle()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_TOURNAMENT_FRAME);
    }

    void Start()
    {
        box = btn_Obtain.gameObject.GetComponent<BoxCollider2D>();
    }

    void OnDestroy()
    {
        // These removals mirror the subscriptions in OnLoad so ArenaManager stops calling into a
        // destroyed frame.
        ArenaManager.MyArenaManager.onUpdateMyHeroInfo -= Refresh;
        ArenaManager.MyArenaManager.onUpdateChallengePlayer -= UpdatePlayer;
        ArenaManager.MyArenaManager.onUpdateMyHeroInfo -= UpdateTournamentInfor;
    }

    private void UpdateTournamentInfor()
    {
        List<PKInfo> lst = ArenaManager.MyArenaManager.m_BattleRecord;
        // Create sizes the panel to the record count, and record i is then bound to child i.
        hostoryPannel.Create(lst.Count);
        List<GameObject> items = hostoryPannel.Childs;
        
        for (int i = 0; i < lst.Count; i++)
        {
            UITournamentInfor go_conten = items[i].GetComponent<UITournamentInfor>();
            go_conten.infor = lst[i];
        }
        Reposition = true;
    }

    private void OnShowHeroList(GameObject GO)
    {
        ListManager.MyListManager.ApplyOpenUI(ListType.List_PK);
    }

    private void UpdatePlayer()
    {
        List<PKPlayerInfo> lst = ArenaManager.MyArenaManager.m_ChallengePlayer;
        // i is declared outside the loop so the second loop starts after the last filled slot;
        // with 3 players, slots 0 to 2 are shown and 3 and 4 are hidden.
        int i = 0;
        for (; i < lst.Count; i++)
        {
            slots[i].gameObject.SetActive(true);
            slots[i].Infor = lst[i];
            slots[i].frame = this;
        }
        for (int j = i; j < 5; j++)
        {
            slots[j].gameObject.SetActive(false);
        }
   }

    void OnObtain(GameObject go)
    {
       ArenaManager.MyArenaManager.GetAward();
    }

    void OnRefresh(GameObject go)
    {
        MessageBox.Show("tip", "TournamentRfreshPlayer", new string[] { 5.ToString() }, null, OnOKRefresh);
    }

    private void OnOKRefresh(object[] args)
    {
        ArenaManager.MyArenaManager.ApplyChangeChallengePlayer();
    }

    void OnClearCoolDown(GameObject go)
    {
        // The value 3 is substituted into the localized message and matches the 3-gem check in
        // OnOKCear.
        MessageBox.Show("tip", "TournamentCearCT", new string[] { 3.ToString() }, null, OnOKCear);
    }

    void OnBuyNum(GameObject go)
    {
        MessageBox.Show("tip", "TournamentButCount", new string[] { 10.ToString() }, null, OnOKBuy);
    }


    private void OnOKBuy(object[] args)
    {
        ArenaManager.MyArenaManager.ApplyBuyPKTime();
    }

    void OnOKCear(object[] args)
    {
        // With fewer than 3 gems no request is sent and a NotEnoughGem text effect is shown
        // instead.
        if (Hero.MyHero.Gem >= 3)
        {
            ArenaManager.MyArenaManager.CleanReviveTime();
        }
        else
        {
           UIFontEffectManager.AddFontEffect("NotEnoughGem", null, true, 3.0F, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20);
        }
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active == true)
        {
            // The frame stays hidden until Refresh runs after ArenaManager reports the arena info.
            gameObject.SetActive(false);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou.Invoke(true);
            }
           ArenaManager.MyArenaManager.ApplyArenaInfo();//获取竞技场状态
        }
    }

    void OnIconLoaded(UIAtlas atlas, string spName)
    {
        icon.atlas = atlas;
        icon.spriteName = spName;
    }

    void Refresh()
    {
        // This runs before the active check, so the onShaLou(true) from OnActive is answered even
        // when the frame has since been deactivated.
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou.Invoke(false);
        }
        // If the frame was deactivated while the request was pending, it stays hidden and nothing
        // is written.
        if (bActive == false)
        {
            return;
        }

        gameObject.SetActive(true);

        string iconName = Hero.MyHero.IconName;
        if (icon.spriteName != iconName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconName, OnIconLoaded);
        }

        string name = Hero.MyHero.Name;
        if (lb_Name.text != name)
        {
            lb_Name.text = name;
        }

        {
            loc_AP.RepacleText = new string[] { Hero.MyHero.myRoleData.ArenaPoint.ToString() };
            loc_AP.Key = "ArenaPoint";
        }

        {
            loc_LV.RepacleText = new string[] { Hero.MyHero.Level.ToString() };
            loc_LV.Key = "TournamentLV";
        }

        {
            loc_Rank.RepacleText = new string[] { ArenaManager.MyArenaManager.GetMyRank().ToString() };
            loc_Rank.Key = "TournamentRank";
        }

        loc_FightPower.RepacleText = new string[] { Hero.MyHero.mFightPower.ToString() };
        loc_FightPower.Key = "TournamentFP";

        int gold = 0;
        int relit = 0;
        int point = 0;
        // AwardNum fills all three values by ref; any value it leaves alone stays 0.
        ArenaManager.MyArenaManager.AwardNum(ref gold, ref relit, ref point);
        string _sGold = string.Empty;
        string _sRelit = string.Empty;
        // Only amounts above 10,000,000 are shortened, using integer division: 12,345,678 becomes
        // "12345K".
        if (gold > 10000000)
        {
            _sGold = (gold / 1000).ToString() + "K";
        }
        else
        {
            _sGold = gold.ToString();
        }
        if (relit > 10000000)
        {
            _sRelit = (relit / 1000).ToString() + "K";
        }
        else
        {
            _sRelit = relit.ToString();
        }

        lb_Gold.text = _sGold;
        lb_Peerage.text = _sRelit;
        if (point == -1)
        {
            lb_PkPoint.gameObject.SetActive(false);
            sp_PkPoint.gameObject.SetActive(false);
        }
        else
        {
            lb_PkPoint.gameObject.SetActive(false);
            sp_PkPoint.gameObject.SetActive(false);
            lb_PkPoint.text = point.ToString();
        }

        lb_num.text = ArenaManager.MyArenaManager.m_nTodayLeftTime.ToString();
        // lb_Win is optional and only written when it is assigned.
        if (lb_Win != null)
        {
            lb_Win.text = ArenaManager.MyArenaManager.m_nContinueWinning.ToString();
        }
    }


    void UpdateCTTime()
    {
        System.TimeSpan lefttime = new System.TimeSpan();
        // The countdown is advanced by frame time only while this frame runs Update. Once it
        // reaches zero or below, it restarts at 1800 seconds (30 minutes).
        ArenaManager.MyArenaManager.m_nGotWardLeftTime -= Time.deltaTime;
        if (ArenaManager.MyArenaManager.m_nGotWardLeftTime <= 0)
        {
            ArenaManager.MyArenaManager.m_nGotWardLeftTime = 60 * 30;
        }
        // GetCanGetAwardTime decides whether the award can be taken and fills lefttime by ref for
        // the label below.
        bool canget = ArenaManager.MyArenaManager.GetCanGetAwardTime(ref lefttime);

        {
            loc_ObtainTime.RepacleText = new string[]{System.Convert.ToDateTime(lefttime.ToString()).ToString("mm:ss")};
            loc_ObtainTime.Key = "RankAwardCountDownTime";
        }


        // When the award is available the obtain button is un-grayed and its collider enabled;
        // otherwise it is grayed and disabled. Both branches write the same got/limit text, with
        // the limit read from DefineCoefficients.
        if (canget)
        {
                NGUITools.GrayGameObject(btn_Obtain.gameObject, false);
            if (null != box)
            {
                box.enabled = true;
            }

            lb_TotalPKPoint.text = ArenaManager.MyArenaManager.m_nGotPKReward.ToString() + "/" +
                SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_ArenaEnd_AP, 2).ToString();
        }
        else
        {
            NGUITools.GrayGameObject(btn_Obtain.gameObject, true);
            if (null != box)
            {
                box.enabled = false;
            }

            lb_TotalPKPoint.text = ArenaManager.MyArenaManager.m_nGotPKReward.ToString() + "/" +
                SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_ArenaEnd_AP, 2).ToString();
        }
        
    }

    void UpdateCDTime()
    {
        float cdTime = ArenaManager.MyArenaManager.m_fReviveTime;

        // go_Clear is shown only while the revive cooldown runs, and the activeSelf checks avoid
        // calling SetActive every frame.
        if (cdTime <= 0)
        {
            if (go_Clear.activeSelf)
            {
                go_Clear.SetActive(false);
            }
        }
        else
        {
            if (!go_Clear.activeSelf)
            {
                go_Clear.SetActive(true);
            }

            // Truncated to whole seconds, so 90.4 shows as "01:30" through the same time-of-day
            // formatting.
            System.TimeSpan leftTime = new System.TimeSpan(0, 0, (int)cdTime);
            lb_Clear.text = System.Convert.ToDateTime(leftTime.ToString()).ToString("mm:ss");
        }
    }
    void Update()
    {
        UpdateCTTime();
        UpdateCDTime();
        // The table is repositioned in Update rather than right after the list is rebuilt.
        if (Reposition)
        {
            hostoryPannel.root.gameObject.GetComponent<UITable>().Reposition();
            hostoryPannel.SetToEnd();
            Reposition = false;
        }
    }
}

/*
 * Shows the rank board: one page of ranked players, the player's own score and rank, and a reward
 * button. OnLoad wires the buttons and subscribes to ArenaManager's events, and OnDestroy removes
 * those event handlers. Refresh copies m_RankChallengePlayer into a fixed pool of slots and hides
 * any unused ones. It shows "--" for a score or rank that is not positive, and sets the reward
 * button from m_RankGift. Finishing a drag on the list asks the manager for the next or previous
 * page.
 */
using UnityEngine;


/// <summary>
/// 勇者榜
/// </summary>
public class HeroListFrame : IFrame
{
    public UIEventListener btn_close;
    public UIHeroListSlot[] slots;
    public UILabel lb_CurRank;
    public UIEventListener btn_Obtain;
    public GameObject itemTemplate;
    public UIGrid grid_Award;
    public UIDraggablePanel rankPannel;
    public UIWegitSave ws_Obtain;
    public UILocalize loc_Obtain;
    public UIFightRangeAwardSlot[] awardSlots;
    public UIDraggablePanel awardPannel;
    public UIEventListener btn_left;
    public UIEventListener btn_Right;
    public UILabel lb_FightScore;
    public UIEventListener btn_CheckAward;

    public override void OnLoad()
    {
        base.OnLoad();
        btn_close.onClick += delegate
        {
            CommonUIManager.Instance.HideTop();
        };
        btn_Obtain.onClick += delegate
        {
            ArenaManager.MyArenaManager.ApplyGetChallengeGift(2,0);
        };
        btn_CheckAward.onClick += delegate
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BRAVEMAN_RANK_AWARD_FRAME);
        };
        rankPannel.onDragFinished += OnDragRankFinish;
        // onOpenRankListUI refreshes only while the frame is active, but onRefreshRankFrame calls
        // Refresh directly whether or not it is shown.
        ArenaManager.MyArenaManager.onOpenRankListUI += onOpenRankListUI;
        ArenaManager.MyArenaManager.onRefreshRankFrame += Refresh;
    }

    void RefreshItems()
    {
        // Gives each award slot its own position as its slot value: 0, 1, 2 and so on.
        for (int i = 0; i < awardSlots.Length; i++)
        {
            awardSlots[i].slot = i;
        }
    }




    void onOpenRankListUI()
    {
        if (bActive)
        {
            Refresh();
        }
    }

    void OnDragRankFinish()
    {
        // A negative y means the list was dragged upward past its end, which asks for the next
        // page; a positive value asks for the previous page, and zero asks for nothing.
        float y = rankPannel.constraintDirection.y;
        if (y < 0){
            ArenaManager.MyArenaManager.ApplyRankNextPage();
        }
        else if (y > 0)
        {
            ArenaManager.MyArenaManager.ApplyRankPrevPage();
        }
    }
    void OnDestroy()
    {
        ArenaManager.MyArenaManager.onRefreshRankFrame -= Refresh;
        ArenaManager.MyArenaManager.onOpenRankListUI -= onOpenRankListUI;
    }

    void Refresh()
    {
        // i is declared outside the loop so that the hiding loop starts where filling stopped.
        // With 7 players and 10 slots, slots 0–6 are filled and 7–9 are hidden. The slot pool must
        // be at least as long as the player list.
        int i = 0;
        for (; i < ArenaManager.MyArenaManager.m_RankChallengePlayer.Count; i++ )
        {
           
            slots[i].gameObject.SetActive(true);
            RankPlayerInfo r = ArenaManager.MyArenaManager.m_RankChallengePlayer[i];
            UIHeroListSlot s = slots[i];
            // Fills the columns in order: rank, name, score.
            s.lb_cols[0].text = r.m_nPlayerRank.ToString();
            s.lb_cols[1].text = r.m_PlayerName.ToString();
            s.lb_cols[2].text = r.m_nPlayerScore.ToString();
        }
        for (int j = i; j < slots.Length; j++)
        {
            slots[j].gameObject.SetActive(false);
        }
        // Resets the scroll position once the visible slots have changed.
        rankPannel.ResetPosition();
        // A zero or negative value is treated as having no score.
        if (ArenaManager.MyArenaManager.m_nRankScore > 0)
        {
            lb_FightScore.text = ArenaManager.MyArenaManager.m_nRankScore.ToString();
        }
        else
        {
            lb_FightScore.text = "--";
        }
        

        if (ArenaManager.MyArenaManager.m_nMyRank > 0)
        {
            lb_CurRank.text = ArenaManager.MyArenaManager.m_nMyRank.ToString();

        }
        else
        {
            lb_CurRank.text = "--";
        }
        // The button is ungrayed only for Gift_CanGet. Gift_Got also switches the label key to
        // "Obtained". Any other value keeps the previous look.
        switch (ArenaManager.MyArenaManager.m_RankGift)
        {
            case GiftStatus.Gift_None:
                ws_Obtain.Gray = true;
                loc_Obtain.Key = "Obtain";
                break;
            case GiftStatus.Gift_CanGet:
                ws_Obtain.Gray = false;
                loc_Obtain.Key = "Obtain";
                break;
            case GiftStatus.Gift_Got:
                ws_Obtain.Gray = true;
                loc_Obtain.Key = "Obtained";
                break;
        }
    }


    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            // Redraws from the manager's current data on every activation.
            Refresh();
        }
    }
}

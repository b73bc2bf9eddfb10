/*
 * Shows the player's ranked-arena summary (icon, name, level, score and floor opponents) and
 * routes its buttons to ArenaManager for the rank list and the peak challenge gift. RefreshBase
 * redraws everything from Hero.MyHero and ArenaManager. It runs whenever the frame becomes active
 * and whenever ArenaManager raises onRefreshRankFrame; OnLoad subscribes to that event and
 * OnDestroy removes the subscription.
 */
using UnityEngine;

public class PersonnalFightFrame : IFrame
{
    public UISprite sp_Icon;
    public UILocalize loc_Level;
    public UILabel lb_Name;
    public UILocalize loc_score;
    public UIEventListener btn_PassAward;
    public UIEventListener btn_Herolist;
    public GameObject go_Time;
    public UIPersionalFightPlayer[] players;
    public UIEventListener btn_close;
    public UIWegitSave passws;

    public override void OnLoad()
    {
        base.OnLoad();

        btn_close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideAll();
        };

        btn_Herolist.onClick += delegate(GameObject go)
        {
            ArenaManager.MyArenaManager.ApplyOpenRankListUI();
        };

        btn_PassAward.onClick += delegate(GameObject go)
        {
            ArenaManager.MyArenaManager.ApplyGetChallengeGift((int)ChallengeGiftType.CHALLENGE_GIFT_PEAK, 0);
        };

        // The matching unsubscribe in OnDestroy keeps the manager from calling RefreshBase on a
        // destroyed frame.
        ArenaManager.MyArenaManager.onRefreshRankFrame += RefreshBase;
    }

    void OnDestroy()
    {
        ArenaManager.MyArenaManager.onRefreshRankFrame -= RefreshBase;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active)
        {
            RefreshBase();
        }
    }

    void OnIconLoaded(UIAtlas atlas, string spName)
    {
        sp_Icon.atlas = atlas;
        sp_Icon.spriteName = spName;
    }

    void RefreshBase()
    {
        // Opening or refreshing this frame marks the current PK mode as ranked.
        ArenaManager.MyArenaManager.m_PkType = PKType.PK_Rank;

        string icon = Hero.MyHero.IconName;
        // The sprite name is set at once and the atlas is requested only when the icon changes.
        // OnIconLoaded then assigns the atlas and sets the name again once it is found.
        if (sp_Icon.spriteName != icon)
        {
            sp_Icon.spriteName = icon;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(icon, OnIconLoaded);
        }
        lb_Name.text = Hero.MyHero.Name;
        loc_Level.RepacleText = new string[] { Hero.MyHero.Level.ToString() };
        loc_Level.Key = "TournamentLV";
        // A score of zero or below shows the PKScoreNull text instead of a number.
        if (ArenaManager.MyArenaManager.m_nRankScore > 0)
        {
            loc_score.RepacleText = new string[] { ArenaManager.MyArenaManager.m_nRankScore.ToString() };
            loc_score.Key = "PKScore";
        }
        else
        {
            loc_score.Key = "PKScoreNull";
        }
        for (int i = 0; i < players.Length; i++)
        {
            // FloorInfo is read by the same index as players, so it needs at least players.Length
            // entries.
            RankFloorInfo rfi = ArenaManager.MyArenaManager.FloorInfo[i];

            UIPersionalFightPlayer pl = players[i];
            pl.Info = rfi;
        }

        // The gift button is grayed unless the clear gift has the status Gift_CanGet.
        passws.Gray = ArenaManager.MyArenaManager.m_ClearGift == GiftStatus.Gift_CanGet ? false : true;
    }
}

/*
 * Shows one arena opponent in a list: assigning Infor writes the name, level, fight power, rank
 * and win streak into labels, and a click asks the arena manager to challenge that player by ID.
 */
using UnityEngine;

public class UITournamentSlot : MonoBehaviour   {

    public UISprite icon;
    public UILocalize[] loc_infor;
    public UILabel lb_name;
    private PKPlayerInfo infor;
    public TournamentFrame frame;
    public UILabel lb_win;

    public PKPlayerInfo Infor {
        set {
            infor = value;
            UpdateShow();
        }
    }

    void OnClick() {
        ArenaManager.MyArenaManager.ApplyChallengePlayer(infor.m_nPlayerID,false);
    }

    private void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }
    private void UpdateShow() {
        lb_name.text = infor.m_PlayerName;
        // The icon lookup runs only when the sprite name differs or no atlas is set yet; its
        // callback OnIconLoaded then sets the atlas and sprite together.
        if (icon.spriteName != infor.m_PlayerIcon || icon.atlas == null)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(infor.m_PlayerIcon, OnIconLoaded);
        }
        // loc_infor needs at least three entries: 0 for level, 1 for fight power and 2 for rank.
        loc_infor[0].RepacleText = new string[] { infor.m_nPlayerLevel.ToString() };
        loc_infor[0].Key = "TournamentSlotLV";

        loc_infor[1].RepacleText = new string[] { infor.m_nFightPower.ToString() };
        loc_infor[1].Key = "TournamentSlotFP";

        loc_infor[2].RepacleText = new string[]{infor.m_nRank.ToString()};
        loc_infor[2].Key = "TournamentSlotRank";


          lb_win.text = infor.m_nContinueWinning.ToString();
    }
}

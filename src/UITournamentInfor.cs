/*
 * Turns one tournament duel record into a localized line of text. Assigning the record through
 * infor refreshes at once: the message key is chosen by the result and by which side the local
 * hero fought on, and its placeholders are filled with the other player's name and the rank.
 */
using UnityEngine;

public class UITournamentInfor : MonoBehaviour {

    public UILocalize text;
    private PKInfo m_infor;

    public PKInfo infor {
        get { return m_infor; }
        set {
            m_infor = value;
            UpdateShow();
        }
    }

    private void UpdateShow() {
		switch (infor.result) {
		case PkResult.Result_Win:
            // The hero is matched by name against either side. When neither name matches, or the
            // result is none of these three cases, the label keeps its previous key and text.
            if (infor.challengePlayer == Hero.MyHero.Name) {
				text.RepacleText = new string[] { infor.bechallengePlayer, infor.Rank.ToString() };
                text.Key = "TournamentWinMeInfor";
            }
            if (infor.bechallengePlayer == Hero.MyHero.Name) {
				text.RepacleText = new string[] { infor.challengePlayer, infor.Rank.ToString() };
                text.Key = "TournamentWinOterInfor";
            }
			break;
		case PkResult.Result_Lost:
			if (infor.challengePlayer == Hero.MyHero.Name) {
				text.RepacleText = new string[] { infor.bechallengePlayer, infor.Rank.ToString() };
				text.Key = "TournamentFailMeInfor";
			}
			if (infor.bechallengePlayer == Hero.MyHero.Name) {
				text.RepacleText = new string[] { infor.challengePlayer, infor.Rank.ToString() };
				text.Key = "TournamentFailOterInfor";
			}
			break;
		case PkResult.Result_Draw:
			if (infor.challengePlayer == Hero.MyHero.Name) {
				text.RepacleText = new string[] { infor.bechallengePlayer, infor.Rank.ToString() };
				text.Key = "TournamentDrawMeInfor";
			}
			if (infor.bechallengePlayer == Hero.MyHero.Name) {
				text.RepacleText = new string[] { infor.challengePlayer, infor.Rank.ToString() };
				text.Key = "TournamentDrawOterInfor";
			}
			break;
		}
    }
}

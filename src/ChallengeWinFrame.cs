/*
 * Round victory popup: on activation it plays a sound and shows experience, medal and other
 * rewards from CopyManager. The gem row is shown only when RoundRewardFirstGem is positive.
 */
using UnityEngine;

public class ChallengeWinFrame : IFrame {
	public UILabel lb_Exp;
	public UILabel lb_PoValue;
	public UILabel lb_Courage;
	public UILabel lb_MultiReward;
	public UIEventListener btn_Close;
	public UILabel lb_GemNum;

	public override void OnLoad ()
	{
		base.OnLoad ();
		btn_Close.onClick += delegate(GameObject go) {
			CommonUIManager.Instance.HideTop();
		};
	}
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if (active) {
			Hero.PlaySound(215);
			lb_Exp.text = CopyManager.MyCopyManager.RoundRewardExp.ToString();
			lb_Courage.text = CopyManager.MyCopyManager.RoundRewardMedal.ToString();
			lb_PoValue.text = CopyManager.MyCopyManager.RoundRewardSP.ToString();

			if(CopyManager.MyCopyManager.RoundRewardFirstGem > 0){
				// Toggles the parent so the gem icon and its label hide together.
				lb_GemNum.gameObject.transform.parent.gameObject.SetActive(true);
				lb_GemNum.text = CopyManager.MyCopyManager.RoundRewardFirstGem.ToString();
			}else{
				lb_GemNum.gameObject.transform.parent.gameObject.SetActive(false);
			}

			if (CopyManager.MyCopyManager.m_bAutoChallenge)
			{
				// In auto-challenge, close runs after 15 seconds; it hides the popup and starts
				// the next round unless a turn has already begun.
				Invoke("close", 15);
			}
			if (CopyManager.MyCopyManager.IsOpenMultiRward)
			{
				lb_MultiReward.gameObject.SetActive(true);
			}else
			{
				lb_MultiReward.gameObject.SetActive(false);
			}
		}
	}

	public void close()
	{
		if (CopyManager.MyCopyManager.m_bAutoChallenge && !CopyManager.MyCopyManager.m_MonsterCreator.TurnBegin)
		{
			CommonUIManager.Instance.HideTop();
			CopyManager.MyCopyManager.ApplyStartRound();
		}
	}
}

/*
 * Rules panel whose close button hides the topmost UI.
 */
using UnityEngine;

public class ChallengeDesFrame : IFrame {
	public UIEventListener btn_Close;

	public override void OnLoad ()
	{
		base.OnLoad ();
		btn_Close.onClick += delegate(GameObject go) {
			CommonUIManager.Instance.HideTop();
		};
	}
}

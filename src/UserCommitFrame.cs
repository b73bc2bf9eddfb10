/*
 * Feedback input dialog. The text is cleared on each activation, and Commit sends it through
 * GlobalTools.UserMessageCommit only when its length lies within MinCharacter to MaxCharacter.
 */
using UnityEngine;

public class UserCommitFrame : IFrame {

	public  UIInput m_Input;
	public  UIEventListener btn_Commit;
	public  UIEventListener btn_close;

	///最少字数
	public int MinCharacter = 10;
	/// <summary>
	/// 最多字数
	/// </summary>
	public int MaxCharacter = 150;
	
	public override void OnLoad ()
	{
		base.OnLoad ();
		btn_close.onClick += delegate(GameObject go) {
			CommonUIManager.Instance.HideAll();
		};
		btn_Commit.onClick += delegate(GameObject go) {
			// Length counts UTF-16 chars, and both bounds are inclusive. On a true commit result,
			// the close handler is invoked directly, hiding all frames.
			if(m_Input.text.Length < MinCharacter ||m_Input.text.Length > MaxCharacter)
			{
				MessageBox.Show ("tip", "UserCommitCharacterError");
				return ;
			}
			if(GlobalTools.Instance.UserMessageCommit(m_Input.text))
			{
				UIFontEffectManager.AddFontEffect("commitSuccess", null, true);
				btn_close.onClick(go);
			}
		};
	}

	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if(bActive)
		{
			m_Input.text = string.Empty;
		}
	}
}

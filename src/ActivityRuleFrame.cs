/*
 * Rule popup that hides itself whenever it is activated and becomes visible only through SetFrame,
 * which shows the localized text for mKey. The close button hides the top frame.
 */
using UnityEngine;

public class ActivityRuleFrame : IFrame {
	
	public UIEventListener btn_close;
	
	public UILabel lb_Remake;
	
	public string mKey;

	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if(active)
		{
			this.gameObject.SetActive(false);
		}
	}

	void Start () {
		btn_close.onClick += delegate(GameObject go){
			CommonUIManager.Instance.HideTop();
		};
	}
	
	public void SetFrame()
	{

		this.gameObject.SetActive(true);
		lb_Remake.text = Localization.Localize(mKey);
	}
	
}

/*
 * Drives the soul-catching panel each frame. When the free-catch rule is on, it counts the shared
 * free-catch timer down and shows either a countdown or a ready message. It hides the flash effect
 * once lifeTime seconds have passed since ActiveEffect showed it, and it copies the splinter count
 * and the remaining VIP catch count into labels. Opening the panel asks the game for the active
 * soul circle, and closing it turns automatic catching off.
 */
using UnityEngine;

public class CatchSoulFrame : IFrame {

	public GameObject m_ActvieEffect;

	public float lifeTime = 0.5f;
	/// <summary>
	/// Time.time at the last ActiveEffect call; Update compares against it to hide the effect after
	/// lifeTime seconds.
	/// </summary>
	private float m_CurrentTime;

	public UILocalize freeCatchNum;
	public UILocalize freeCatchTime;
	public UILabel lb_SoulNum;

	private bool bFirstOpen;

	protected override void Start ()
	{
		m_ActvieEffect.SetActive (false);
		base.Start ();
	}

	public void ActiveEffect ()
	{
		m_ActvieEffect.SetActive (true);
		m_CurrentTime = Time.time;
	}

	protected override void Update ()
	{
		base.Update ();
		if (SceneDefine.instance.DefineCoefficients (GameDefineNum.GameDefine_Catch_Free, 0) > 0f) {
			if (SoulManager.MySoulManager.GemLeftTime > 0f) {
				// The countdown is stored on SoulManager. Here it drops by frame time, and any
				// overshoot is clamped to 0 so the exact-zero branch below runs on a later frame.
				SoulManager.MySoulManager.GemLeftTime -= Time.deltaTime;
				if (SoulManager.MySoulManager.GemLeftTime < 0) {
					SoulManager.MySoulManager.GemLeftTime = 0f;
				}
				// Truncates to whole seconds; e.g. 90061.7 gives 1:1:1:1, that is one day, hour,
				// minute and second.
				System.TimeSpan searchTime = new System.TimeSpan (0, 0, 0, (int)SoulManager.MySoulManager.GemLeftTime);
				freeCatchTime.RepacleText = new string [] {string.Format ("{0}:{1}:{2}:{3}", searchTime.Days, searchTime.Hours, searchTime.Minutes, searchTime.Seconds)};
				freeCatchTime.Key = "CatchSoulFree";
				freeCatchTime.gameObject.SetActive (true);
			} else if (SoulManager.MySoulManager.GemLeftTime == 0) {
				freeCatchTime.Key = "CatchSoulFreeReady";
				freeCatchTime.gameObject.SetActive (true);
			} else {
				freeCatchTime.gameObject.SetActive (false);
			}
		}else{
			freeCatchTime.gameObject.SetActive(false);
		}
		if (m_ActvieEffect.activeSelf == true && Time.time - m_CurrentTime > lifeTime) {
			m_ActvieEffect.SetActive (false);
		}
		
		string SplinterNum = SoulManager.MySoulManager.m_Splinter.ToString();
		if (SplinterNum != lb_SoulNum.text)
		{
			lb_SoulNum.text = SplinterNum;
		}
		if (Hero.MyHero.myRoleData.m_VIPActionTimes != null) {
			int max = VIP.dic [Hero.MyHero.myRoleData.mVIPLevel].CatchSoul;
			// Remaining catches: e.g. a level limit of 10 with 3 used gives 7. A negative result
			// is shown as 0.
			int Actartimes = max - Hero.MyHero.myRoleData.m_VIPActionTimes[5];
			if(Actartimes < 0) {Actartimes = 0;}
			string numText = Actartimes.ToString();
			// Reassigns the text and key only when the number changed, so they are not reset every
			// frame.
			if (freeCatchNum.RepacleText == null || (freeCatchNum.RepacleText.Length == 1 && freeCatchNum.RepacleText [0] != numText)) {
				freeCatchNum.RepacleText = new string[] {numText};
				freeCatchNum.Key = "CathSoulNumTip";
			}
		}
	}

	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if (active) {
			Game.Instance.GetActiveSoulCircle ();
		} else {
			SoulManager.MySoulManager.bAutoCatch = false;
		}
	
	}
}

/*
 * Drives the HUD mission tracker. Awake subscribes to scene, NPC, mission and copy-requirement
 * events, and Start subscribes to challenge updates and performs the first refresh. OnDestroy
 * removes all five handlers. Clicking the tracker, or a hyperlink tag, sends the hero along an
 * auto path. For a fast-challenge copy, the speed label shows the current or next floor name with
 * its time.
 */
using System;
using System.Globalization;
using UnityEngine;

public enum MissonState
{
	MissonState_CHAT,		// 对白
	MissonState_TALK,		// 交谈
	MissonState_FINDNPC,	// 找NPC
	MissonState_MONSTER,	// 打怪
}

public class taskInforScript : MonoBehaviour {

	public static MissonState missionState = MissonState.MissonState_CHAT;
		
	public UIEventListener btn_Task;
	public UILocalize loc_Target;
	public UILocalize taskLable;
	public UILocalize loc_Speed;
	public GameObject normalTextObj;
	public GameObject fastSpeedTitleObj;
	playerautopath autopath = null;
	/// <summary>
	/// Lazily fetches and caches the hero's path component; it returns null while the hero object
	/// does not exist.
	/// </summary>
	private playerautopath Autopath
	{
		get{
			if( null == autopath && null != Hero.MyHero.heroObj){
				autopath = Hero.MyHero.heroObj.GetComponent<playerautopath>();
				
			}
			return autopath;
			
			}
	}
	
	
	void Start() {
		if (null != taskLable)
		{
			taskLable.Key = string.Empty;
		}
		btn_Task.onClick += new UIEventListener.VoidDelegate(OnClikTask);
		CopyManager.MyCopyManager.onRefreshChallengeInfo += UpdateChallengeStatusDes;
		UpdateCopyTarget();
		OnChangeScene();
		UpdateMission();
		ShowFastPad();
	}
	void Awake() {
		GameSceneManager.onEnterScene += OnChangeScene;
		NpcManager.onNpcLoaded += UpdateMission;
		Hero.onMissionChanged += UpdateMission;
		CopyManager.MyCopyManager.onUpdateCopyRequire += UpdateCopyTarget;
		
	}
	
	void OnDestroy()
	{
		GameSceneManager.onEnterScene -= OnChangeScene;
		NpcManager.onNpcLoaded -= UpdateMission;
		Hero.onMissionChanged -= UpdateMission;
		CopyManager.MyCopyManager.onUpdateCopyRequire -= UpdateCopyTarget;
		CopyManager.MyCopyManager.onRefreshChallengeInfo -= UpdateChallengeStatusDes;
	}

	void OnClikTask(GameObject go) {  
		// 回城中才能寻路
		if (Hero.MyHero.InCity) {
				Vector3 posNpc = new Vector3();
				GameObject goNpc = null;
				AssistUIType type = AssistUIType.AssistUI_None;
				// If the mission opens an assist UI, type becomes positive and the click stops
				// here without pathing.
				if (MissionPlane.Instance.MissionAutoOpenUI(ref type)) {
					AssistantManager.MyAssistantManager.AssistGoTo(type, ID_FRAME.ID_NONE);
				}
				if (type > 0) {
					return;
				}

				if (MissionPlane.Instance.MissionAutoPath(ref posNpc, ref goNpc)) {
					Autopath.RunToTarget(posNpc, goNpc);
				}
		}
	}
	
	void OnChangeScene(){
		UpdateMission();
		if (null == loc_Target) {
			return;
		}

		// In the city the copy target is hidden unless the game is in guide mode. Elsewhere it is
		// shown, except for copy type 14, where its visibility is left unchanged.
		if (Hero.MyHero.InCity && false == Game.Instance.IsGuider) {
			loc_Target.gameObject.SetActive(false);
		} else if(14 != CopyManager.MyCopyManager.m_nCurrentCopyType) { // 巅峰竞技场
			loc_Target.gameObject.SetActive(true);
		}
	}
	
	void UpdateCopyTarget()
	{
		if(loc_Target == null)
		{
			return;
		}
		string key;
		string[] str;
		// The copy manager fills both the localize key and its replacement strings.
		CopyManager.MyCopyManager.GetCopyFinishRequirement(out key, out str);
		loc_Target.RepacleText = str;
		loc_Target.Key = key;
	}

	void UpdateMission() {
		if (null == taskLable) {
			return;
		}
		string key = string.Empty;
		string[] str = null;
		MissionPlane.Instance.getTraceContent(ref key, ref str);
		taskLable.RepacleText = str;
		taskLable.Key = key;
	
	}
	void OnHyperLink(GameObject go)
	{
		string value = go.GetComponent<ComplexLabelTag>().tagValue;
		if (!string.IsNullOrEmpty(value))
		{
			// The tag value is "x,y,z" with an optional fourth NPC id, for example "10.5,0,-3,7"
			// paths to (10.5, 0, -3) targeting NPC 7. Numbers are parsed with the invariant
			// culture.
			string[] vals = value.Split(new char[]{','});
			try
			{
				Vector3 pos = new Vector3(float.Parse(vals[0], CultureInfo.InvariantCulture),float.Parse(vals[1], CultureInfo.InvariantCulture),float.Parse(vals[2], CultureInfo.InvariantCulture));
				GameObject go_target = null;
				if (vals.Length > 3){
					Npc npc = NpcManager.Instance().getNpc(int.Parse(vals[3]));
					if (npc){
						go_target = npc.gameObject;
					}
				}
				Autopath.RunToTarget(pos, go_target);
			}
			catch (FormatException ex)
			{
				UTools.__LogInfo(ex.Message);
			}
		}
	}
	void ShowFastPad()
	{
		// Only shows the fast-speed widgets; nothing here hides them again.
		if(CopyManager.MyCopyManager.m_bShowFastPad)
		{
			if(normalTextObj!=null)
			{
				normalTextObj.SetActive(false);
			}
			fastSpeedTitleObj.SetActive(true);
			loc_Speed.gameObject.SetActive(true);
			UpdateChallengeStatusDes();
		}

	}
	void UpdateChallengeStatusDes()
	{
		// An empty fast name clears the speed label.
		if(string.IsNullOrEmpty(CopyManager.MyCopyManager.FastName))
		{
			if(loc_Speed!=null)
			{
				loc_Speed.Key = string.Empty;
			}
		}
		else
		{
			if(loc_Speed!=null)
			{
				if (CopyManager.MyCopyManager.m_bCanEnterNextFloor)
				{
					// The seconds count is shown as minutes and seconds, e.g. 125 seconds becomes
					// "02:05". Once the next floor can be entered, the next floor's name and time
					// are shown instead of the current ones.
					TimeSpan ts = new TimeSpan(0,0, CopyManager.MyCopyManager.NextFastTime);
					loc_Speed.RepacleText = new string[] {CopyManager.MyCopyManager.NextFastName,Convert.ToDateTime(ts.ToString()).ToString("mm:ss")};
					loc_Speed.Key = "ChallengeStatusDes";
				}
				else
				{
					TimeSpan ts = new TimeSpan(0,0, CopyManager.MyCopyManager.FastTime);
					loc_Speed.RepacleText = new string[] {CopyManager.MyCopyManager.FastName,Convert.ToDateTime(ts.ToString()).ToString("mm:ss")};
					loc_Speed.Key = "ChallengeStatusDes";
				}
			}
		}
	}
}

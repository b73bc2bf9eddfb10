/*
 * Keeps one HUD instance reachable through a static property and switches between five screens.
 * SetCurStatue turns on the panels for the chosen status and turns off the others, and other
 * scripts call it to move between screens. Inside the equipment screen, ChtDummy and ChtAttributes
 * switch between the character model and a text sheet of the hero's stats.
 */
using UnityEngine;

/// <summary>
/// Hero的HUD界面，包含hud，角色装备界面，死亡界面，
/// 胜利界面，角色选择屏幕
/// </summary>

public class GameUIHUD : MonoBehaviour {
	public enum E_UISTATUS
	{
		E_MAINHUD,
		E_EQUIPMENT,
		E_SELECTSCENE,
		E_DEATH,
		E_SCORE
	}
	/// <summary>
	/// Arrays, so a status can show or hide several objects at once; every element is used without
	/// a null check.
	/// </summary>
	public GameObject[] mHUDMainPanel;
	public GameObject mEquipmentPanel;
	public GameObject[] mSelectScenePanel;
	public GameObject mDeathPanel;
	public GameObject mScorePanel;
	
	
	public TextMesh mChtName;
	public TextMesh mChtLevel;
	public TextMesh mChtAttributes;
	/// <summary>
	/// mChtDummy and mChtInfo are never both active after ChtDummy or ChtAttributes runs.
	/// </summary>
	public GameObject mChtDummy;
	public GameObject mChtInfo;
	
	private static GameUIHUD mInstance;
	private E_UISTATUS mCurStatus;
	/// <summary>
	/// Start sets this flag because Unity runs OnEnable before the first Start, so OnEnable
	/// publishes the instance only when the object is enabled again later.
	/// </summary>
	private bool mStarted;
	
	
	/// <summary>
	/// Null before Start, while this object is disabled, and after it is destroyed.
	/// </summary>
	public static GameUIHUD Instance
	{
		get { return mInstance; }
	}
	
	// Use this for initialization
	void Start () {
		// Set here and not in Awake, so other scripts see Instance only after Start has run.
		mInstance = this;
		mStarted = true;
		
		//默认显示主按钮
		SetCurStatue(E_UISTATUS.E_MAINHUD);
	}

    /// <summary>
    /// Clearing the instance lets callers that test Instance for null, such as the debug menu, skip
    /// the HUD while it is disabled.
    /// </summary>
    void OnDisable() {
        mInstance = null;
    }
    void OnEnable() {
        if (mStarted)
        {
            mInstance = this;
        }
    }
    void OnDestroy()
    {
        mInstance = null;
    }
	
	/// <summary>
	/// 通过枚举设置该界面显示的内容，包含主按钮，角色界面，角色选择界面，
	/// 死亡界面，胜利界面
	/// </summary>
	public void SetCurStatue (E_UISTATUS curStatus)
	{
		mCurStatus = curStatus;
		
		// Each case turns its own panel or panels on and the others off, so the result depends
		// only on the status passed in and not on the previous one.
		switch (mCurStatus)
		{
			case E_UISTATUS.E_MAINHUD:
			//显示主按钮内容，并隐藏其他面板
			foreach (GameObject go in mHUDMainPanel){
				go.SetActive(true);
			}
			mEquipmentPanel.SetActive(false);
			foreach (GameObject go in mSelectScenePanel){
				go.SetActive(false);
			}
			mDeathPanel.SetActive(false);
			mScorePanel.SetActive(false);
			break;
			
			case E_UISTATUS.E_EQUIPMENT:
			//显示角色信息面板和模型角色
			foreach (GameObject go in mHUDMainPanel){
				go.SetActive(false);
			}
			mEquipmentPanel.SetActive(true);
			foreach (GameObject go in mSelectScenePanel){
				go.SetActive(false);
			}
			mDeathPanel.SetActive(false);
			mScorePanel.SetActive(false);
			
			// Entering the equipment screen always starts on the model view, not the stats view.
			ChtDummy();
			
			break;
			
			case E_UISTATUS.E_SELECTSCENE:
			//显示角色选择面板
			foreach (GameObject go in mHUDMainPanel) {
				go.SetActive(false);
			}
			mEquipmentPanel.SetActive(false);
			foreach (GameObject go in mSelectScenePanel){
				go.SetActive(true);
			}
			mDeathPanel.SetActive(false);
			mScorePanel.SetActive(false);
			
			break;
			
			case E_UISTATUS.E_DEATH:
			
			//显示死亡面板
			foreach (GameObject go in mHUDMainPanel) {
				go.SetActive(false);
			}
			mEquipmentPanel.SetActive(false);
			foreach (GameObject go in mSelectScenePanel){
				go.SetActive(false);
			}
			mDeathPanel.SetActive(true);
			mScorePanel.SetActive(false);
			
			break;
		case E_UISTATUS.E_SCORE:
			//显示胜利面板
			foreach (GameObject go in mHUDMainPanel) {
				go.SetActive(false);
			}
			mEquipmentPanel.SetActive(false);
			foreach (GameObject go in mSelectScenePanel){
				go.SetActive(false);
			}
			mScorePanel.SetActive(true);
			
			break;
		}
	}
	
	/// <summary>
	/// 人物属性界面时，设置人物模型
	/// </summary>
	public void ChtDummy()
	{
		mChtInfo.SetActive(false);
		
		mChtDummy.SetActive(true);
	}
	/// <summary>
	/// 显示角色属性界面
	/// </summary>
	public void ChtAttributes()
	{
		// Reads all values from Hero.MyHero when called, so the text is only as fresh as the last
		// call.
		mChtInfo.SetActive(true);
		
		mChtDummy.SetActive(false);
		
		//设置各种属性
		mChtLevel.text = "Lv."+Hero.MyHero.Level;
		
		mChtName.text = "Name:"+Hero.MyHero.myRoleData.RoleName;
		
		// Builds one line per stat, and the split stats print base then bonus: a base AGI of 10
		// with a bonus of 3 shows "AGI:10 +3".
		string attrStr = string.Empty;
		attrStr +=  "HP:"+Hero.MyHero.MaxHP;
		attrStr +=  "\nMP:"+Hero.MyHero.AttrData.GetHeroMaxSp();
		attrStr +=  "\nAtk:"+Hero.MyHero.AttrData.GetHeroAttackPower();
		attrStr +=  "\nDef:"+Hero.MyHero.AttrData.GetHeroDefPower();
		attrStr +=  "\nAGI:"+Hero.MyHero.AttrData.GetHeroBaseAGI()+" +"+Hero.MyHero.AttrData.GetHeroAddAGI();
		attrStr +=  "\nDEX:"+Hero.MyHero.AttrData.GetHeroBaseDodge()+" +"+Hero.MyHero.AttrData.GetHeroAddDodge();
		attrStr +=  "\nINT:"+Hero.MyHero.AttrData.GetHeroBaseINT()+" +"+Hero.MyHero.AttrData.GetHeroAddINT();
		attrStr +=  "\nSTR:"+Hero.MyHero.AttrData.GetHeroBaseSTR()+" +"+Hero.MyHero.AttrData.GetHeroAddSTR();
		attrStr +=  "\nVIT:"+Hero.MyHero.AttrData.GetHeroBaseVIT()+" +"+Hero.MyHero.AttrData.GetHeroAddVIT();
		attrStr +=  "\nGold:"+Hero.MyHero.Gold;
		
		mChtAttributes.text = attrStr;
	}
	
}

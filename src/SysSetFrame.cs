/*
 * System settings panel: sound, music, camera view, graphics quality, auto-copy display, invite
 * rejection, per-role damage and experience display, language, and publish-specific buttons. Most
 * settings are stored in PlayerPrefs and read back to draw the toggle sprites and labels. The
 * static flag updateShow requests a full redraw, which Update performs once and then clears.
 * beginToSet is cleared on activation and set again on the first Update, so sound, music, view and
 * quality handlers ignore calls that arrive before that frame.
 */
using UnityEngine;
using System;
using ExitGames.Client.Photon;

public class SysSetFrame : IFrame
{
    public UIEventListener btn_SoundEffect;
    public UIEventListener btn_Music;
    public UIEventListener btn_Default;
    public UIEventListener btn_Producer;
    public UIEventListener btn_GM;
    public UIEventListener btn_Auto;
    public UIEventListener btn_Reject;
    public UIPopupList plt_Lan;
    public UILocalize[] locs;
    public UISprite[] btn_sps;
    public UILocalize[] btn_locs;
    public UICheckbox[] qualityChecks;
    public UICheckbox[] viewChecks;

    public UIEventListener btn_close;
    public UIEventListener btn_LanguageSet;
    public UILocalize loc_Language;
    public UIEventListener btn_MonsterDamage;
    public UIEventListener btn_character_petDamage;
    public UIEventListener btn_showExp;
    /// <summary>
    /// Three positions returned by FollowPos, indexed by the stored ViewSet value. The saved index
    /// must stay between 0 and 2.
    /// </summary>
    static private Vector3[] views = new Vector3[] { new Vector3(4.5f, 6.85f, -4.5f), new Vector3(5f, 7.5f, -5f), new Vector3(6f, 9f, -6f) };
    /// <summary>
    /// Shared by all instances through the static field. It is rewritten by FollowPos, OnLoad,
    /// OnSetView and OnSetDefault, and it indexes viewChecks in UpdateViewShow.
    /// </summary>
    static private int viewIndex = 0;
    /// <summary>
    /// Quality level used when none is stored and by OnSetDefault. It also indexes qualityChecks,
    /// so it must be within that array.
    /// </summary>
    static public int s_DefaultQuality = 2;
    /// <summary>
    /// Reads ViewSet on every access. The fallback is 1 on a pad and 0 otherwise, so a device with
    /// no saved value starts with a different view.
    /// </summary>
    static public Vector3 FollowPos
    {
        get
        {
            if (PlatFormUtility.IsPad)
            {
                viewIndex = PlayerPrefs.GetInt("ViewSet",1);
            }
            else
            {
                viewIndex = PlayerPrefs.GetInt("ViewSet",0);
            }
            return views[viewIndex];
        }
    }
    /// <summary>
    /// Static request for UpdateShow. Update consumes it on the next frame while this frame is
    /// running.
    /// </summary>
    static public bool updateShow = false;

    public UIEventListener btn_Customer;

    #region Public function
    /// <summary>
    /// Stored as an int in PlayerPrefs: 1 means true, and any other value reads as false.
    /// </summary>
    static public bool IsShowAutoCopy
    {
        get
        {
            int autoFlag = PlayerPrefs.GetInt("ShowAutoCopy", 0);
            if (autoFlag == 1)
            {
                return true;
            }
            return false;
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("ShowAutoCopy", 1);
            }
            else
            {
                PlayerPrefs.SetInt("ShowAutoCopy", 0);
            }
            // Each assignment raises OnSystemSetChange with SET_AUTO_ATTACK_SHOW when it has
            // subscribers, including the reset done in OnSetDefault.
            if (GlobalTools.Instance.OnSystemSetChange != null)
            {
                GlobalTools.Instance.OnSystemSetChange(SYS_SET.SET_AUTO_ATTACK_SHOW);
            }
        }
    }
    #endregion

    #region Mono Func

    /// <summary>
    /// For the two SELTENOR_KORA publish builds this opens the localized "ClientUrl" page, if one
    /// is set. Otherwise it toggles the FPS display and, while connected, toggles traffic
    /// statistics on the Photon peer.
    /// </summary>
    void OnGM(GameObject go)
    {
        if (Game.Instance.m_Publish == PUBLISH_VERSION.SELTENOR_KORA_ANDROID || Game.Instance.m_Publish == PUBLISH_VERSION.SELTENOR_KORA)
        {
            string szPage = Localization.instance.Get("ClientUrl");
            if (!string.IsNullOrEmpty(szPage))
            {
                Application.OpenURL(szPage);
            }
        }
        else
        {
            UIFPS.IsShow = !UIFPS.IsShow;
            if (Game.Instance.Connected && !Game.exitUpdate)
            {
                // Any exception from reading or toggling the peer statistics is caught and
                // dropped, so the FPS toggle above still takes effect.
                try
                {
                    if (Game.Instance.GetPeer() != null)
                    {
                        Game.Instance.GetPeer().TrafficStatsEnabled = !Game.Instance.GetPeer().TrafficStatsEnabled;
                    }
                }
                catch (System.Exception)
                {
                }
            }
        }
    }

    void OnClose(GameObject go)
    {
        CommonUIManager.Instance.HideTop();
    }
    /// <summary>
    /// Writes defaults straight to PlayerPrefs and QualitySettings: view 0, sound and music on,
    /// default quality. It then sets updateShow so the next Update redraws the widgets from those
    /// values.
    /// </summary>
    void OnSetDefault(GameObject go)
    {
        viewIndex = 0;
        PlayerPrefs.SetInt("ViewSet", viewIndex);
        PlayerPrefs.SetInt("SoundEffect", 1);
        PlayerPrefs.SetInt("Music", 1);
        CommonUIManager.Instance.resetMusic = true;

        PlayerPrefs.SetInt("QualityLevel", s_DefaultQuality);
        QualitySettings.SetQualityLevel(s_DefaultQuality);
        updateShow = true;
        CameraController.ForceUpdate = true;

        // Goes through the property setter, so the auto-copy change event also fires during a
        // reset.
        IsShowAutoCopy = false;
        CopyManager.m_bRejectInvite = false;
    }
    /// <summary>
    /// param[0] is the chosen view index. It is saved and CameraController.ForceUpdate is set so
    /// the camera applies it.
    /// </summary>
    void OnSetView(int[] param)
    {
        if (!beginToSet)
        {
            return;
        }
        viewIndex = param[0];
        PlayerPrefs.SetInt("ViewSet", viewIndex);
        CameraController.ForceUpdate = true;
    }
    /// <summary>
    /// Saves the level and applies it immediately. param[0] must be a valid Unity quality level and
    /// a valid qualityChecks index.
    /// </summary>
    void OnSetQuality(int[] param)
    {
        if (!beginToSet)
        {
            return;
        }
        PlayerPrefs.SetInt("QualityLevel", param[0]);
        QualitySettings.SetQualityLevel(param[0]);
    }
    void OnSelectionChange(string lan)
    {

    }

    /// <summary>
    /// All handlers are attached here, so every button field except btn_Producer must be assigned
    /// in the scene.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        btn_Music.onClick += OnSetMusic;
        btn_Auto.onClick += OnSetAuto;
        btn_Reject.onClick += OnSetReject;
        btn_SoundEffect.onClick += OnSetSoundEffect;
        btn_Default.onClick += OnSetDefault;
        btn_GM.onClick += OnGM;
        btn_close.onClick += OnClose;
        btn_LanguageSet.onClick += ShowSetLanguageUI;

        btn_MonsterDamage.onClick += OnSetMonsterDamage;
        btn_character_petDamage.onClick += OnSetCharacterDamage;
        btn_showExp.onClick += OnSetEXP;
        btn_Customer.onClick += OnClickBtnCustomer;
      
        //paltform 

        if (null != btn_Producer)
        {
            // btn_Producer quits the application for the listed publish versions. For every other
            // version it returns to the login screen.
            btn_Producer.onClick += (GameObject go) =>
                {
                    switch (Game.Instance.m_Publish)
	                        {
                                case PUBLISH_VERSION.NORTHERN_AMERICA_ANDROID:
                                case PUBLISH_VERSION.NORTHERN_AMERICA_IOS:
                                case PUBLISH_VERSION.THAILAND_ANDROID:
                                case PUBLISH_VERSION.THAILAND_IOS:
                                case PUBLISH_VERSION.ALI:
                                    Application.Quit();
                                    break;
                                default:
                                    Game.Instance.GoLogin(false);
                                    break;
                            }
                        };
        }
        //paltform 
        btn_Customer.gameObject.SetActive(true);
    }


    private void OnClickBtnCustomer(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_NorthAmerica_Frame, null, false);
    }
    void OnDestroy()
    {

    }
    /// <summary>
    /// Flips SoundEffect between 1 and 0, with 1 as the default. It updates only the sprite; the
    /// labels are refreshed by UpdateSEShow.
    /// </summary>
    void OnSetSoundEffect(GameObject go)
    {
        if (!beginToSet)
        {
            return;
        }
        int i = PlayerPrefs.GetInt("SoundEffect", 1);
        i = (i == 1) ? 0 : 1;
        PlayerPrefs.SetInt("SoundEffect", i);
        btn_sps[0].spriteName = i == 1 ? "choose" : "choosebk";
    }


    /// <summary>
    /// The key is built from the role id, so each character keeps its own setting. Example: role 42
    /// uses "42DamageState1". The stored value, defaulting to 1 (shown), is read, inverted, written
    /// back and saved at once.
    /// </summary>
    void OnSetMonsterDamage(GameObject go)
    {
        string roleid = Hero.MyHero.RoleId.ToString();
        string roleIDAdd = roleid + "DamageState1";
        CopyManager.isShowMonsterDamage = PlayerPrefs.GetInt(roleIDAdd, 1) == 0 ? false : true;
        CopyManager.isShowMonsterDamage = !CopyManager.isShowMonsterDamage;
        btn_sps[4].spriteName = CopyManager.isShowMonsterDamage ? "choose" : "choosebk";
        PlayerPrefs.SetInt(roleIDAdd, CopyManager.isShowMonsterDamage == false ? 0 : 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Same per-role toggle as OnSetMonsterDamage, using the key suffix "DamageState2" and sprite
    /// index 5.
    /// </summary>
    void OnSetCharacterDamage(GameObject go)
    {
        string roleid = Hero.MyHero.RoleId.ToString();
        string roleIDAdd = roleid + "DamageState2";
        CopyManager.isShowCharacterDamage = PlayerPrefs.GetInt(roleIDAdd, 1) == 0 ? false : true;
        CopyManager.isShowCharacterDamage = !CopyManager.isShowCharacterDamage;
        btn_sps[5].spriteName = CopyManager.isShowCharacterDamage ? "choose" : "choosebk";
        PlayerPrefs.SetInt(roleIDAdd, CopyManager.isShowCharacterDamage == false ? 0 : 1);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Same per-role toggle for experience display, using the key suffix "ExpSuatus" and sprite
    /// index 6.
    /// </summary>
    void OnSetEXP(GameObject go)
    {
        string roleid = Hero.MyHero.RoleId.ToString();
        string roleIDAdd = roleid + "ExpSuatus";
        CopyManager.isShowCharactorExp = PlayerPrefs.GetInt(roleIDAdd, 1) == 0 ? false : true;
        CopyManager.isShowCharactorExp = !CopyManager.isShowCharactorExp;
        btn_sps[6].spriteName = CopyManager.isShowCharactorExp ? "choose" : "choosebk";
        PlayerPrefs.SetInt(roleIDAdd, CopyManager.isShowCharactorExp == false ? 0 : 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Goes through IsShowAutoCopy, so the change is both saved and broadcast before the sprite and
    /// labels are redrawn.
    /// </summary>
    void OnSetAuto(GameObject go)
    {
        IsShowAutoCopy = !IsShowAutoCopy;
        UpdateAutoShow();
    }

    /// <summary>
    /// The invite-rejection flag lives only in CopyManager and is not written to PlayerPrefs here.
    /// </summary>
    void OnSetReject(GameObject go)
    {
        CopyManager.m_bRejectInvite = !CopyManager.m_bRejectInvite;
        UpdateRejectShow();
    }

    /// <summary>
    /// Like the sound toggle, but it also sets resetMusic so CommonUIManager reapplies music
    /// playback.
    /// </summary>
    void OnSetMusic(GameObject go)
    {
        if (!beginToSet)
        {
            return;
        }
        int i = PlayerPrefs.GetInt("Music", 1);
        i = (i == 1) ? 0 : 1;
        PlayerPrefs.SetInt("Music", i);
        btn_sps[1].spriteName = i == 1 ? "choose" : "choosebk";
        CommonUIManager.Instance.resetMusic = true;
    }

    /// <summary>
    /// False from activation until the first Update, which blocks the sound, music, view and
    /// quality handlers during that time.
    /// </summary>
    bool beginToSet;
    bool reset;
    /// <summary>
    /// UpdateShow runs before beginToSet becomes true within the same frame, so any of those
    /// handlers called during the redraw return early.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        if (updateShow)
        {
            UpdateShow();
            updateShow = false;
        }

        if (!beginToSet)
        {
            beginToSet = true;
        }
    }

    /// <summary>
    /// Reads the saved view index with fallback 0 and sets resetMusic, so music state is reapplied
    /// when the frame loads.
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();
        reset = true;
        CommonUIManager.Instance.resetMusic = true;
        viewIndex = PlayerPrefs.GetInt("ViewSet", 0);
        int q = PlayerPrefs.GetInt("QualityLevel", s_DefaultQuality);

    }
    /// <summary>
    /// Sprite index 0, btn_locs[0] and locs[0] belong to sound effects. The button label shows the
    /// action ("Close" while the sound is on), while locs shows the state.
    /// </summary>
    void UpdateSEShow()
    {
        int i = PlayerPrefs.GetInt("SoundEffect", 1);
        string btnStr = i == 1 ? "Close" : "Open";
        btn_sps[0].spriteName = i == 1 ? "choose" : "choosebk";
        btn_locs[0].Key = btnStr;
        locs[0].Key = (i == 1) ? "Opened" : "Closed";
        
    }
    void UpdateAutoShow()
    {
        string btnStr = IsShowAutoCopy ? "Close" : "Open";
        btn_sps[2].spriteName = IsShowAutoCopy ? "choose" : "choosebk";
        btn_locs[2].Key = btnStr;
        locs[2].Key = (IsShowAutoCopy) ? "Opened" : "Closed";
        
    }

    /// <summary>
    /// Only the sprite shows invite rejection; it has no text label.
    /// </summary>
    void UpdateRejectShow()
    {
        btn_sps[3].spriteName = CopyManager.m_bRejectInvite ? "choose" : "choosebk";
    }

    /// <summary>
    /// Draws from the CopyManager flags, not from PlayerPrefs, so it shows whatever the toggles
    /// last loaded or set.
    /// </summary>
    void UpdateAdvancedOptions()
    {
        btn_sps[4].spriteName = CopyManager.isShowMonsterDamage ? "choose" : "choosebk";
        btn_sps[5].spriteName = CopyManager.isShowCharacterDamage ? "choose" : "choosebk";
        btn_sps[6].spriteName = CopyManager.isShowCharactorExp ? "choose" : "choosebk";
    }

    void UpdateMusicShow()
    {
        int i = PlayerPrefs.GetInt("Music", 1);
        string btnStr = i == 1 ? "Close" : "Open";
        btn_sps[1].spriteName = i == 1 ? "choose" : "choosebk";
        btn_locs[1].Key = btnStr;
        locs[1].Key = (i == 1) ? "Opened" : "Closed";
    }
    /// <summary>
    /// Checks the box for the current viewIndex, which must be within viewChecks.
    /// </summary>
    void UpdateViewShow()
    {
        viewChecks[viewIndex].isChecked = true;
    }
    /// <summary>
    /// Uses the stored quality, falling back to s_DefaultQuality, as an index into qualityChecks.
    /// </summary>
    void UpdateQLShow()
    {
        int q = PlayerPrefs.GetInt("QualityLevel", s_DefaultQuality);
        qualityChecks[q].isChecked = true;
    }
    /// <summary>
    /// Redraws every setting from storage and static state. It runs only from Update when
    /// updateShow is set.
    /// </summary>
    void UpdateShow()
    {
        UpdateSEShow();
        UpdateMusicShow();
        UpdateViewShow();
        UpdateQLShow();
        UpdateAutoShow();
        UpdateRejectShow();
        UpdateAdvancedOptions();
    }

    /// <summary>
    /// Activation clears beginToSet and requests a redraw, then maps the current language name to
    /// the short key shown on the language button.
    /// </summary>
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            beginToSet = false;
            updateShow = true;
      
            string szLanguage = Localization.instance.currentLanguage;
            UTools.__LogInfo(szLanguage);
            // For a language name not listed here, loc_Language keeps its previous key.
            switch (szLanguage)
            {
                case "Chinese_simple":
                    loc_Language.Key = "CHS";
                    break;
                case "Chinese_Traditional":
                    loc_Language.Key = "CHT";
                    break;
                case "Korean":
                    loc_Language.Key = "KAR";
                    break;
                case "English":
                    loc_Language.Key = "ENG";
                    break;
                case "Vietnam":
                    loc_Language.Key = "VIE";
                    break;
                case "Russian":
                    loc_Language.Key = "RUS";
                    break;
                default:
                    break;
            }
            
        }
    }
    #endregion

    private void ShowSetLanguageUI(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_LANGUAGE_CHOOSE_FRAME, null, false);
    }
   
}

/*
 * Runs the role-creation screen. Start wires the buttons and subscribes to
 * RoleSelectScript.OnSelect and the MultiplayManager event, and OnDestroy removes those two
 * subscriptions. Every action first reads the chosen role from RoleSelectScript.s_Select. Create
 * and random-name requests go to Game.Instance, and the server's replies come back as MP events.
 * OnMPEventHandler turns those events into tips, status changes, saved credentials or scene loads.
 * go_Message with loc_Tip is the single message panel used for both local validation errors and
 * server errors.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class SelectRoleFrame : IFrame
{
    public UIInput roleNameInput;
    public UIEventListener btn_create;
    public UIEventListener btn_Return;
    public UIEventListener btn_RandomName;
    public GameObject go_Select;
    public UIEventListener btn_StartGuider;
    public GameObject go_Message;
    public UIEventListener btn_MessClose;
    public UILocalize loc_Tip;
    public UIEventListener btn_Ok;
    // Use this for initialization
    void Start()
    {
        // Restores normal time flow on entering the screen, in case an earlier scene left
        // Time.timeScale changed.
        Time.timeScale = 1;
        btn_create.onClick += OnCreateRole;
        roleNameInput.text = string.Empty;
        btn_Return.onClick += OnReturn;
        btn_StartGuider.onClick += OnStartGuider;
        // OnSelect is a static event, so this subscription outlives the frame unless OnDestroy
        // removes it.
        RoleSelectScript.OnSelect += OnSelect;
        // These start hidden; once a role is selected, Update shows either the select panel or the
        // guider button.
        go_Select.SetActive(false);
        btn_StartGuider.gameObject.SetActive(false);
        go_Message.SetActive(false);
        // The OK and close buttons both only hide the shared message panel, so they behave the
        // same.
        btn_Ok.onClick += go =>
            {
                go_Message.SetActive(false);
            };
        btn_MessClose.onClick += go =>
            {
                go_Message.SetActive(false);
            };

        btn_RandomName.onClick += OnRadmonName;
        // Server replies to CreateRole, GetRandomName and the login flow arrive here; OnDestroy
        // unsubscribes.
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
    }

    /// <summary>
    /// Requests a random name from the server; the name arrives later as MPETypes.GetRandomName.
    /// With no role selected nothing is sent.
    /// </summary>
    private void OnRadmonName(GameObject go)
    {
        if (RoleSelectScript.s_Select != null)
        {
            // Role type 3 always requests with sex 1; other types use the role's own sex, so
            // roleType 3 with sex 2 still sends 1.
            int sex = 1;
            if (RoleSelectScript.s_Select.roleType != 3)
                sex = RoleSelectScript.s_Select.sex;

            // onShaLou(true) here is matched by onShaLou(false) in the GetRandomName branch of
            // OnMPEventHandler.
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
            Game.Instance.GetRandomName((byte)sex);
        }
    }

    /// <summary>
    /// Only the two event subscriptions made in Start are removed; the button listeners are left as
    /// they are.
    /// </summary>
    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
        RoleSelectScript.OnSelect -= OnSelect;
    }

    void OnReturn(GameObject go)
    {
        Game.Instance.GoLogin();
    }

    /// <summary>
    /// Runs every frame. With no selection neither element is touched, so both stay hidden from
    /// Start. After a selection exists, the visible element follows Game.Instance.IsGuider.
    /// </summary>
    void Update()
    {
        if (RoleSelectScript.s_Select != null)
        {
            if (Game.Instance.IsGuider)
            {
                btn_StartGuider.gameObject.SetActive(true);
                go_Select.SetActive(false);
            }
            else
            {
                btn_StartGuider.gameObject.SetActive(false);
                go_Select.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Does nothing; selection state is read from s_Select in Update instead.
    /// </summary>
    void OnSelect(bool bSelect)
    {
    }

    /// <summary>
    /// Copies the typed name, the role's sex and the role type onto Game.Instance, then loads the
    /// "xsc_jx" scene. The name is passed exactly as entered.
    /// </summary>
    void OnStartGuider(GameObject go)
    {
        if (RoleSelectScript.s_Select != null)
        {
            Game.Instance.GuiderName = roleNameInput.text;
            Game.Instance.GuiderSex = RoleSelectScript.s_Select.sex;
            Game.Instance.GuiderRoleType = RoleSelectScript.s_Select.roleType;
            GameSceneManager.LoadScene("xsc_jx");
        }
    }

    /// <summary>
    /// Checks run in this order: no selection shows SelectRoleTip, an empty name shows
    /// userNameEmpty, and a name matching the filter regex shows NameIlegal. CreateRole is sent
    /// only after all three checks pass.
    /// </summary>
    void OnCreateRole(GameObject go)
    {
        if (RoleSelectScript.s_Select != null)
        {
            string name = roleNameInput.text;
            if (string.IsNullOrEmpty(name))
            {
                go_Message.SetActive(true);
                loc_Tip.Key = "userNameEmpty";
                return;
            }

			// Regex.IsMatch succeeds on a match anywhere in the name, so
			// StringFilterSystem.instance.Reg describes content that is rejected.
			if (Regex.IsMatch(name, StringFilterSystem.instance.Reg))
			{
                go_Message.SetActive(true);
                loc_Tip.Key = "NameIlegal";
				return;
			}


            Game.Instance.CreateRole(name, RoleSelectScript.s_Select.roleType, RoleSelectScript.s_Select.sex);

            // The name-exist, name-error and role-info branches of OnMPEventHandler later call
            // onShaLou(false).
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
        }
        else
        {
            go_Message.SetActive(true);
            loc_Tip.Key = "SelectRoleTip";
        }
    }


    private void OnMPEventHandler(MPEventArgs args)
    {
        switch (args.Type)
        {
            // CREATE_ROLE_FIRST_DEAL and AUTH_FAIL are received but ignored.
            case MPETypes.CREATE_ROLE_FIRST_DEAL:
                break;
            case MPETypes.CREATE_ROLE_NAME_EXIST:
                {
                    if (GlobalTools.Instance.onShaLou != null)
                        GlobalTools.Instance.onShaLou(false);
                    go_Message.SetActive(true);
                    loc_Tip.Key = "CreateRoleNameExist";
                    // Puts the status back to GAME_STATUS_WAITTING_CREATE, the same value that
                    // ROLE_INFO_NONE sets.
                    Game.Instance.m_GameCurStatus = GameStatus.GAME_STATUS_WAITTING_CREATE;
                    break;
                }
            case MPETypes.CREATE_ROLE_NAME_ERROR:
                {
                    if (GlobalTools.Instance.onShaLou != null)
                        GlobalTools.Instance.onShaLou(false);
                    go_Message.SetActive(true);
                    loc_Tip.Key = "CreateRoleNameForbade";
                    Game.Instance.m_GameCurStatus = GameStatus.GAME_STATUS_WAITTING_CREATE;
                    break;
                }
            case MPETypes.NO_ACCOUNT:
                {
                    // The connection is dropped before the NoAcount tip is shown.
                    Game.Instance.Disconnect();
                    if (GlobalTools.Instance.onShaLou != null)
                        GlobalTools.Instance.onShaLou(false);
                    MessageBox.Show("tip", "NoAcount");
                    break;
                }
            case MPETypes.GET_ROLE_INFOR:
                {
                    // Stores the account and password under the keys UserName and PassWord once
                    // role info has arrived.
                    PlayerPrefs.SetString("UserName", Game.Instance.Account);
                    PlayerPrefs.SetString("PassWord", Game.Instance.Passwod);

                    CommonUIManager.Instance.HideAll(true);
                    CommonUIManager.Instance.HideTop();

                    if (GlobalTools.Instance.onShaLou != null)
                        GlobalTools.Instance.onShaLou(false);
                    Game.Instance.m_GameCurStatus = GameStatus.GAME_STATUS_LOADED_LOGIN;
                    // Game.bCreateRole picks the next step: false loads the "dl_xr_b" scene, true
                    // calls StarGame_Enter.
                    if (!Game.bCreateRole)
                    {
                        GameSceneManager.LoadScene("dl_xr_b");
                    }
                    else
                    {
		                Game.Instance.StarGame_Enter();
                    }
                    break;
                }
            // No role exists yet. This branch saves the same credentials, hides the common UI,
            // sets the waiting-create status and loads "dl_dt_a".
            case MPETypes.ROLE_INFO_NONE:
                {
                    if (GlobalTools.Instance.onShaLou != null)
                        GlobalTools.Instance.onShaLou(false);
                    PlayerPrefs.SetString("UserName", Game.Instance.Account);
                    PlayerPrefs.SetString("PassWord", Game.Instance.Passwod);

                    CommonUIManager.Instance.HideTop();
                    CommonUIManager.Instance.HideAll(true);

                    Game.Instance.m_GameCurStatus = GameStatus.GAME_STATUS_WAITTING_CREATE;
                    GameSceneManager.LoadScene("dl_dt_a");
                    break;
                }
            case MPETypes.ROLE_INFO_ERROR:
                {
                    if (GlobalTools.Instance.onShaLou != null)
                        GlobalTools.Instance.onShaLou(false);
                    Game.Instance.Disconnect();
                    MessageBox.Show("tip", "getRoleInfoError");
                    break; 
                }
            case MPETypes.AUTH_FAIL:
                {
                    break;
                }
            case MPETypes.GetRandomName:
                {
                    if (GlobalTools.Instance.onShaLou != null)
                        GlobalTools.Instance.onShaLou(false);
                    // args[0] holds the generated name as a string.
                    if (args.args != null)
                    {
			            // For these four publish versions the returned name is discarded and the
			            // input is cleared. Other versions show the name lowercased, so "Ember"
			            // becomes "ember".
			            if(Game.Instance.m_Publish == PUBLISH_VERSION.SELTENOR_KORA
							|| Game.Instance.m_Publish == PUBLISH_VERSION.SELTENOR_KORA_ANDROID
							|| Game.Instance.m_Publish == PUBLISH_VERSION.VIETNAM_ANDROID
							|| Game.Instance.m_Publish == PUBLISH_VERSION.VIETNAM_IOS)
			            {
            		        roleNameInput.text = string.Empty;
	            		}
	            		else
						{
		                    string name = (string)args.args[0];
		                    roleNameInput.text = name.ToLower();
						}
                    }
                    break;
                }
        }
    }
}

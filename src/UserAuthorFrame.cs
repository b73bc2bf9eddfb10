/*
 * Account screen with three panels, login (go_Pass), registration (registerRoot) and password
 * change (go_Mody), and every switching handler leaves exactly one of them active. Register and
 * modify validate input, store the credentials on Game.Instance and open a PlatAccountPeer
 * connection with the matching status. The reply arrives in OnAccountPeerEventHandler, which shows
 * the result, closes the connection and turns off the onShaLou indicator that registration
 * switches on. Login saves the credentials to PlayerPrefs and calls SKBonjour.ApplyLogin, and
 * activation refills the login fields from those saved values.
 */
using UnityEngine;
using System.Text.RegularExpressions; 
public class UserAuthorFrame:IFrame {

	public GameObject registerRoot;
	//修改密码
	public GameObject go_Pass;
	public GameObject go_Mody;

	public UIEventListener btn_registerOk;
	public UIEventListener btn_registerCancel;
	public UIInput registerUserNameIp;
	public UIInput registrPasswordIP;
	public UIInput regsiterPasswordRepeat;
	public UIInput passUserNameInput;
	public UIInput passPassWordInput;
	public UIEventListener btn_passOk;
	public UIEventListener btn_passCancel;

	public UIEventListener btn_register;
	public UIEventListener btn_ShowModyPass;
	public UIInput mody_In_UserName;
	public UIInput mody_In_OldPassWord;
	public UIInput mody_In_newPassword;
	public UIInput mody_In_newPasswordRepeat;
	public UIEventListener btn_OkMody;
	public UIEventListener btn_MPCancle;

	protected override void Start ()
	{
		base.Start ();
		btn_passCancel.onClick += OnCanelInput;
		btn_passOk.onClick += OnOkInput;
		btn_register.onClick += OnShowRegister;
		btn_ShowModyPass.onClick += OnShowModyPass;
		btn_registerCancel.onClick += OnCancelRegester;
		btn_MPCancle.onClick += OnCancleMP;
		btn_registerOk.onClick +=OnRegister;
		btn_OkMody.onClick += OnOkModify;

		// Subscribed here and removed in OnDestroy, so a destroyed frame is not called back by the
		// singleton peer.
		PlatAccountPeer.Instance.onAccountPeereEvent += OnAccountPeerEventHandler;
	}
	void  OnDestroy ()
	{
		PlatAccountPeer.Instance.onAccountPeereEvent -= OnAccountPeerEventHandler;
	}

	/// <summary>
	/// The only local check is that both new-password fields match. The user name, old password and
	/// new password are then stored on Game.Instance, and the connection opens in MODIFY status.
	/// </summary>
	void OnOkModify (GameObject go)
	{
		if (mody_In_newPasswordRepeat.text != mody_In_newPassword.text) {
			MessageBox.Show ("tip", "RepeatPasswordWrong", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL);
			return;
		}
		Game.Instance.Account = mody_In_UserName.text;
		Game.Instance.Passwod = mody_In_OldPassWord.text;
		Game.Instance.NewPasswod = mody_In_newPassword.text;
		PlatAccountPeer.Instance.Connect (GameAccountStatus.GAME_ACCOUNT_STATUS_MODIFY);
	}
	void Update ()
	{ 
		// Called every frame to let AccountPeer run its event update.
		AccountPeer.Instance.UpdateAccountPeer_Event ();
	}
	void OnOkSucess (object[] args)
	{
		CommonUIManager.Instance.ShowUI (ID_FRAME.ID_LOGIN_FRAME, null);

	}

	public void OnAccountPeerEventHandler (AccountPeer_EventArgs args)
	{
		switch (args.Type) {
		// A dropped connection hides the busy indicator, shows the network failure text and resets
		// the platform peer status to NONE before disconnecting it.
		case AccountPeer_TYPES.AccontPeer_TYPE_DISSCONNECT://断开连接,创建角色时服务器关闭
			{
				if (GlobalTools.Instance.onShaLou != null) {
					GlobalTools.Instance.onShaLou (false);
				}
				string strs = Localization.instance.Get ("NetworkFialed");
				MessageBox.Show ("tip", strs, null, null, null, null, true);
				PlatAccountPeer.Instance.m_GameCurStatus = GameStatus.GAME_STATUS_NONE;
				PlatAccountPeer.Instance.PlatDisconnect ();
				UTools.__LogInfo ("OnAccountPeerEventHandler NetworkFialed=================" + strs);
			}
			break;
		case AccountPeer_TYPES.AccontPeer_TYPE_Create://创建回应
			{
				if (args.args != null) {
					// args[0] must hold a boxed short, because unboxing with (short) requires that
					// exact type. Code 0 is success: the registered name and password are copied
					// into the login fields and saved to PlayerPrefs, and OnOkSucess is passed as
					// the message box callback to return to the login frame. Codes 5 and -1 show
					// their own texts, and other codes show nothing.
					short msg = (short)args.args [0];
					if (msg == 0) {
						PlayerPrefs.SetString ("UserName", registerUserNameIp.text);
						passUserNameInput.text = registerUserNameIp.text;
						passPassWordInput.text = registrPasswordIP.text;
						string str = Localization.instance.Get ("accountCreateOk");

						PlayerPrefs.SetString ("PassWord", passPassWordInput.text);

						MessageBox.Show ("tip",str, null, null, OnOkSucess);
					} else if (msg == 5) {
						string str = Localization.instance.Get ("CreateAccountExist");
						MessageBox.Show ("tip", str);
					} else if (msg == -1) {
						string str = Localization.instance.Get ("accountCreateFailed");
						MessageBox.Show ("tip", str);
					}
				}
				// Runs for every create reply, including one with null args, so each registration
				// attempt ends with the connection closed and the indicator off.
				PlatAccountPeer.Instance.DisconnectAll ();
				if (GlobalTools.Instance.onShaLou != null) {
					GlobalTools.Instance.onShaLou (false);
				}	
			}

			break;
		case AccountPeer_TYPES.AccontPeer_TYPE_Modify://修改回应
			{
				if (args.args != null) {
					// Codes 0, 1, 2, -1 and 4 map to messages. Any other code leaves str empty,
					// and an empty tip is still shown.
					short msg = (short)args.args [0];
					string str = string.Empty;
					if (msg == 0) {
						str = Localization.instance.Get ("modifypwdok");
					} else if (msg == 2) {
						str = Localization.instance.Get ("modify_auth_fail");
					} else if (msg == 1) {
						str = Localization.instance.Get ("modify_auth_nouser");
					} else if (msg == -1) {
						str = Localization.instance.Get ("modify_fail");
					} else if (msg == 4) {
						str = "null passwod";
					}
					MessageBox.Show ("tip", str);
				}
				PlatAccountPeer.Instance.DisconnectAll ();
				if (GlobalTools.Instance.onShaLou != null) {
					GlobalTools.Instance.onShaLou (false);
				}	
			}
			break;
		default:
			break;
		}
	}

	void OnRegister (GameObject go)
	{
		// Checks run in a fixed order and stop at the first failure: empty name, empty password,
		// mismatched repeat, byte lengths, then allowed characters.
		if (string.IsNullOrEmpty (registerUserNameIp.text)) {
			MessageBox.Show ("tip", "userNameEmpty", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL);
			return;
		} else if (string.IsNullOrEmpty (registrPasswordIP.text)) {
			MessageBox.Show ("tip", "passwordEmpy", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL);
			return;
		} else if (regsiterPasswordRepeat.text != registrPasswordIP.text) {
			MessageBox.Show ("tip", "RepeatPasswordWrong", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL);
			return;
		} else {
			// Length is the byte count under the platform default encoding. For the ASCII
			// characters the later regex allows, this equals the character count, so "abc12" gives
			// 5 and fails the minimum of 6.
			int UserNameLen = System.Text.Encoding.Default.GetByteCount(registerUserNameIp.text); //字符字节数
			int limitUserNameMin = 6;
			int limitUserNameMax = 64;
			
			if (UserNameLen < limitUserNameMin)
			{
				string[] strReplace = new string[]{limitUserNameMin.ToString()};
				MessageBox.Show("tip", "UserNameTooShort", strReplace, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL);
				return;
			}
			else if (UserNameLen > limitUserNameMax)
			{
				string[] strReplace = new string[]{limitUserNameMax.ToString()};
				MessageBox.Show("tip", "UserNameTooLong", strReplace, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL);
				return;
			}

			// The password must be 6 to 16 bytes, a narrower upper bound than the 64 allowed for
			// the name.
			int PassWordLen = System.Text.Encoding.Default.GetByteCount(registrPasswordIP.text); //字符字节数
			int limitPassWordMin = 6;
			int limitPassWordMax = 16;
			
			if (PassWordLen < limitPassWordMin)
			{
				string[] strReplace = new string[]{limitPassWordMin.ToString()};
				MessageBox.Show("tip", "PasswordTooShort", strReplace, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL);
				
				return;
			}
			else if (PassWordLen > limitPassWordMax)
			{
				string[] strReplace = new string[]{limitPassWordMax.ToString()};
				MessageBox.Show("tip", "PasswordTooLong", strReplace, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL);
				return;
			}


			// One pattern for both fields: only letters, digits, '@' and '.', with at least one
			// character.
			Regex regex = new Regex ("^[A-Za-z0-9@.]+$");
			if (!regex.IsMatch (registerUserNameIp.text)) {
				MessageBox.Show ("tip", "UserNameEnNum", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL);
				return;
			}
			if (!regex.IsMatch (registrPasswordIP.text)) {
				MessageBox.Show ("tip", "PasswordEnNum", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL);
				return;
			}
			
			// The busy indicator goes on only after every check passes, and the create reply
			// handler switches it off.
			if (GlobalTools.Instance.onShaLou != null) {
				GlobalTools.Instance.onShaLou (true);
			}
			Game.Instance.Account = registerUserNameIp.text;
			Game.Instance.Passwod = registrPasswordIP.text;
			PlatAccountPeer.Instance.Connect (GameAccountStatus.GAME_ACCOUNT_STATUS_CREATING);
		}
	}

	void OnCancleMP (GameObject go)
	{
		go_Pass.SetActive (true);
		registerRoot.SetActive (false);
		go_Mody.SetActive (false);
	}

	void OnCancelRegester (GameObject go)
	{
		go_Pass.SetActive (true);
		registerRoot.SetActive (false);
		go_Mody.SetActive (false);
	}
	void OnCanelInput (GameObject go)
	{
		CommonUIManager.Instance.ShowUI (ID_FRAME.ID_LOGIN_FRAME, null);
	}

	void OnShowModyPass (GameObject go)
	{
		go_Pass.SetActive (false);
		registerRoot.SetActive (false);
		go_Mody.SetActive (true);
		mody_In_UserName.text = PlayerPrefs.GetString ("UserName");
	}
	void OnShowRegister (GameObject go)
	{
		go_Pass.SetActive (false);
		registerRoot.SetActive (true);
		go_Mody.SetActive (false);
	}

	/// <summary>
	/// Saves the entered credentials to PlayerPrefs before applying login, so OnActive and the
	/// modify panel prefill them next time.
	/// </summary>
	void OnOkInput (GameObject go)
	{ 
		if (string.IsNullOrEmpty (passUserNameInput.text)) {
			MessageBox.Show ("tip", "userNameEmpty");
		} else if (string.IsNullOrEmpty (passPassWordInput.text)) {
			MessageBox.Show ("tip", "passwordEmpy");
		} else { 
			Game.Instance.Account = passUserNameInput.text;
			Game.Instance.Passwod = passPassWordInput.text;

			PlayerPrefs.SetString ("UserName", Game.Instance.Account);
			PlayerPrefs.SetString ("PassWord", Game.Instance.Passwod);
			SKBonjour.ApplyLogin();

		}
	}

	void OnLoginFrameShow ()
	{
		LoginFrame lf = CommonUIManager.Instance.GetFrame (ID_FRAME.ID_LOGIN_FRAME) as LoginFrame;
		lf.UserName = passUserNameInput.text;
	}
	#region IFRame_Func

	/// <summary>
	/// Each activation resets to the login panel and refills name and password from PlayerPrefs,
	/// which both login and a successful registration write.
	/// </summary>
	protected override void OnActive (bool active)
	{
		if (active) {
			go_Pass.SetActive (true);
			registerRoot.SetActive (false);
			go_Mody.SetActive (false);
			passUserNameInput.text = PlayerPrefs.GetString ("UserName");
			passPassWordInput.text = PlayerPrefs.GetString ("PassWord");
		}
	}
	
	#endregion
}

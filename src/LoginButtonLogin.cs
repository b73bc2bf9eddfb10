/*
 * In network mode, saves the typed account and password on Game, then connects or authenticates.
 * Any other mode loads the LockerRoom level directly.
 */
using UnityEngine;

public class LoginButtonLogin : MonoBehaviour {
	public UILabel mTxtAcount;
	public UILabel mTxtPassword;
	void OnClick()
	{

		//离线模式，不需要登录
		if (Game.Instance.m_GameMode == GameMode.MODE_NET)
		{
			// An empty account or password stops the click silently.
			if (mTxtAcount.text == string.Empty || mTxtPassword.text == string.Empty){
				return;
			}
			
            //保存账号密码
            Game.Instance.Account = mTxtAcount.text;
            Game.Instance.Passwod = mTxtPassword.text;
            
			// With no connection yet it calls Connect(false); with one it goes straight to
			// AuthAccount.
			if (!Game.Instance.Connected)
			{
				Game.Instance.Connect(false);
			}else{
				Game.Instance.AuthAccount();
			}
		}else{//离线模式直接进入
            BundlesController.m_Instance.LoadLevel("LockerRoom");
        }   
	}
}

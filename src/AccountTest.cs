using UnityEngine;


public class AccountTest : MonoBehaviour 
{
#region 成员变量
#endregion	
	
#region 事件回调
#endregion
	
#region 辅助方法

	// Use this for initialization
	void Start () 
	{
		
	}
	
	void OnRetry(object obj)
	{
		PlatAccountPeer.Instance.Connect(GameAccountStatus.GAME_ACCOUNT_STATUS_CONNECTING);
	}
		
	void OnCancel(object obj)
	{
		#if UNITY_EDITOR
		UnityEditor.EditorApplication.isPlaying = false;
		#else
		Application.Quit();
		#endif
	}
	
	public void OnEventHandler(AccountPeer_EventArgs arg)
	{
	}
#endregion
}

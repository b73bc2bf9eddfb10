/// <summary>
/// 登出返回
/// </summary>
public delegate void onLogoutComplete();

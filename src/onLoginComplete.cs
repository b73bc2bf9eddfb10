/// <summary>
/// 登陆回调
/// </summary>
/// <param name="error">null表示成功、非null表示错误</param>
/// <param name="userInfo">包含登陆UserInfo内容</param>
public delegate void onLoginComplete(SelvaNexError error, SelvaNexUserInfo userInfo);

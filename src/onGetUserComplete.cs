/// <summary>
/// 取得UserInfo回调
/// </summary>
/// <param name="error">null表示成功、非null表示错误</param>
/// <param name="userInfo">取得的UserInfo数据</param>
public delegate void onGetUserComplete(SelvaNexError error, SelvaNexUserInfo userInfo);

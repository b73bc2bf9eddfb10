/// <summary>
/// 绑定谷歌平台回调
/// </summary>
/// <param name="error">null表示成功、非null表示错误</param>
public delegate void onBindGooglePlusComplete(SelvaNexError error);

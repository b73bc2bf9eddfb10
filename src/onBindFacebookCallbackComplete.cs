/// <summary>
/// 绑定Facebook平台返回code回调
/// </summary>
/// <param name="error">null表示成功、非null表示错误</param>
public delegate void onBindFacebookCallbackComplete(SelvaNexError error);

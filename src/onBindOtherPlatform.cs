/// <summary>
/// 绑定渠道平台回调
/// </summary>
/// <param name="error">null表示成功、非null表示错误</param>
/// <param name="sns">取得的平台SelvaNex_BIND_PLATFORM</param>
public delegate void onBindOtherPlatformComplete(SelvaNexError error, SelvaNex_BIND_PLATFORM sns);

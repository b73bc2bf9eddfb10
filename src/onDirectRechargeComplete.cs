/// <summary>
/// 充值结果回调
/// </summary>
/// <param name="error">null表示成功、非null表示错误</param>
/// <param name="thirdOrderId">用户未上行短代计费号码 || 渠道商直冲方式下未返回</param>
public delegate void onDirectRechargeComplete(SelvaNexError error, string thirdOrderId);

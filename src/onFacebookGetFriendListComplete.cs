/// <summary>
/// Facebook取得FriendList回调
/// </summary>
/// <param name="error">null表示成功、非null表示错误</param>
/// <param name="getFriendListInfo">取得的FriendList信息</param>
public delegate void onFacebookGetFriendListComplete(SelvaNexError error, SelvaNexFacebookGetFriendListInfo getFriendListInfo);

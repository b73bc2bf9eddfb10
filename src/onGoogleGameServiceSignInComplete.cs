/// <summary>
/// Google GameService获取AccessToken后进行SignIn回调
/// </summary>
/// <param name="error"></param>
public delegate void onGoogleGameServiceSignInComplete(SelvaNexError error);

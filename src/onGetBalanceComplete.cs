/// <summary>
/// A void callback receiving a SelvaNexError and the balance as a string.
/// </summary>
public delegate void onGetBalanceComplete(SelvaNexError error, string balance);

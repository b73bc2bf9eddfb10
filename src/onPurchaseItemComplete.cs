/// <summary>
/// A void callback receiving a SelvaNexError and a transactionId string.
/// </summary>
public delegate void onPurchaseItemComplete(SelvaNexError error, string transactionId);

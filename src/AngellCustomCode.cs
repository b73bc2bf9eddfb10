/// <summary>
/// Parameter keys of the angel altar operation: the keys of the same fields in AngellParameters.
/// </summary>
public enum AngellCustomCode
{
    EventKey = (int)Lite.Angell.AngellParameters.RequestCodeType,
    IsWin = (int)Lite.Angell.AngellParameters.IsWin,
    ItemId = (int)Lite.Angell.AngellParameters.BuyItemID
}

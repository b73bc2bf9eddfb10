/// <summary>
/// The Inline WebView's orientation when showing
/// </summary>
public enum UniWebViewOrientation
{
    /// <summary>
    /// Portrait is 0, the default.
    /// </summary>
    Portrait,
    LandScape
}

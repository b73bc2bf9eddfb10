/// <summary>
/// The client's version against the one the config tables name (LoginInfo "Verison"): when they
/// differ the boot shows the new-version window.
/// </summary>
public class FileVersionSystem
{
    public static FileVersionSystem instanse = new FileVersionSystem();

    /// <summary>
    /// This build's version number and its display form on the login screen.
    /// </summary>
    public const int ClientVersion = 201;
    public string BundleVersion = "2.0.1";

    /// <summary>
    /// The version the config names; set by ResourceLoadingManager.Check.
    /// </summary>
    public int CurVersion;

    public bool IsMatch
    {
        get { return CurVersion == ClientVersion; }
    }
}

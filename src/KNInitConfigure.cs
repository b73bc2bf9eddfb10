// Stand-in for the publisher SDK's KNInitConfigure (app id, key, region, server type for SelvaNex.KNInit). Kept in src, not stubs/Plugins, because its Region and ServerType are src's own SelvaNex_REGION and SelvaNex_SERVER_TYPE (EnumInfo.cs).
public class KNInitConfigure
{
    public string AppId;
    public string AppKey;
    public SelvaNex_REGION Region;
    public SelvaNex_SERVER_TYPE ServerType;
}

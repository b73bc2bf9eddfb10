// Stand-in for the publisher SDK's SelvaNexServerType enum (server type), SandBox and Production in the order of SelvaNex_SERVER_TYPE, which SelvaNex.KNInit casts to int.
public enum SelvaNexServerType
{
    SandBox,
    Production,
    Development
}

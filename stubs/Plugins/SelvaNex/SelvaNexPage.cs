// Stand-in for the publisher SDK's SelvaNexPage enum (platform-center page), in the order of SelvaNexCenterType, which SelvaNex.KNEnterPlatformCenter casts to int.
public enum SelvaNexPage
{
    PublicProfile,
    ForumCenter,
    GameCenter
}

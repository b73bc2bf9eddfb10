/// <summary>
/// Keys of the guild-progress event Health raises when a guild copy's monster is hurt: the copy's
/// kind and the amount.
/// </summary>
public enum GuildEventParam : byte
{
    COPYID = 0,
    GUILD_COMMON = 1,
}

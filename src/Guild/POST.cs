namespace Guild
{
    /// <summary>
    /// Posts as GuildManager.GetMemberPost returns them (an int: -1 not a member, else the duty).
    /// </summary>
    public static class POST
    {
        public const int NORMAL = (int)Lite.Guild.dutyTypeEnum.member;
    }
}

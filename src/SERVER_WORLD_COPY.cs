/// <summary>
/// Groups byte codes by name prefix: WORLD_COPY values run 0 to 9, GUILD_COPY and GUILD values 10
/// to 22, GUILD_MONSTER values 23 to 35, and GUILD_COMBAT_BOSS values 40 to 50. Every value in the
/// class is distinct, so any code can be matched back to exactly one constant. The values 13 and 36
/// to 39 are not assigned.
/// </summary>
public static class SERVER_WORLD_COPY
{
    internal const byte WORLD_COPY_TRAP = 0;
    internal const byte WORLD_COPY_BUFF = 1;
    internal const byte WORLD_COPY_BOSSHP = 2;
    internal const byte WORLD_COPY_BOSSSKILL = 3;
    internal const byte WORLD_COPY_INFO = 4;
    internal const byte WORLD_COPY_CREATEBOSS = 5;
    internal const byte WORLD_COPY_END = 6;
    internal const byte WORLD_COPY_BUFFLEVEL = 7;
    internal const byte WORLD_COPY_ACTIVETRAP = 8;
    internal const byte WORLD_COPY_BOSSTURN = 9;

    /// <summary>
    /// The guild block picks up at 10, directly after WORLD_COPY_BOSSTURN at 9, so the two blocks
    /// share one numbering.
    /// </summary>
    internal const byte GUILD_COPY_INFO = 10;
    internal const byte GUILD_COPY_CREATEBOSS = 11;
    internal const byte GUILD_OPEN_UI = 12;
    /// <summary>
    /// GUILD_OPEN_UI is 12 and this constant is 14, leaving 13 unused.
    /// </summary>
    internal const byte GUILD_RandGetWard = 14;
    internal const byte GUILD_GetRankWard = 15;
    internal const byte GUILD_OPEN_BATTLE = 16;
    internal const byte GUILD_BOSS_END = 17;
    internal const byte GUILD_BOSS_BOSSTURN = 18;
    internal const byte GUILD_BOSS_BOSSHP = 19;
    internal const byte GUILD_BOSS_BOSSSKILL = 20;
    internal const byte GUILD_BOSS_TRAP = 21;
    internal const byte GUILD_ROLE_VALUE = 22;

    internal const byte GUILD_MONSTER_OPENUI = 23;
    internal const byte GUILD_MONSTER_ENTER = 24;
    internal const byte GUILD_MONSTER_DAMAGE = 25;
    internal const byte GUILD_MONSTER_DIE = 26;
    internal const byte GUILD_MONSTER_SKILL = 27;
    internal const byte GUILD_MONSTER_RESURGENCE = 28;
    internal const byte GUILD_MONSTER_EXIT = 29;
    internal const byte GUILD_MONSTER_TIMEEND_GIFT = 30;
    internal const byte GUILD_MONSTER_TRAP = 31;
    internal const byte GUILD_MONSTER_BOSSTURN = 32;
    internal const byte GUILD_MONSTER_CREATEBOSS = 33;
    internal const byte GUILD_MONSTER_GETRANK = 34;
    internal const byte GUILD_MONSTER_GETALLDAMAGE = 35;

    /// <summary>
    /// This block starts at 40, so 36 to 39 stay free between it and GUILD_MONSTER_GETALLDAMAGE at
    /// 35.
    /// </summary>
    internal const byte GUILD_COMBAT_BOSS_ENTER = 40;
    internal const byte GUILD_COMBAT_BOSS_CREATE = 41;
    internal const byte GUILD_COMBAT_BOSS_DAMAGE = 42;
    internal const byte GUILD_COMBAT_BOSS_DIE = 43;
    internal const byte GUILD_COMBAT_BOSS_GETRANK = 44;
    internal const byte GUILD_COMBAT_BOSS_TURN = 45;
    internal const byte GUILD_COMBAT_BOSS_HP = 46;
    internal const byte GUILD_COMBAT_BOSS_SKILL = 47;
    internal const byte GUILD_COMBAT_BOSS_TRAP = 48;
    internal const byte GUILD_COMBAT_BOSS_GET_BUFF = 49;
    internal const byte GUILD_COMBAT_BOSS_BUY_BUFF = 50;
}

/// <summary>
/// 排行榜类型
/// </summary>
public static class TOPLIST_TYPE
{
    /// <summary>
    /// Values run 1 to 13 and none is 0, so a zero byte matches no constant in this class.
    /// </summary>
    internal const byte TOP_TYPE_LEVEL                      = 1;                                // 等级榜
    internal const byte TOP_TYPE_PK                         = 2;                                // PK榜
    internal const byte TOP_TYPE_POW                        = 3;                                // 战力排行榜
    internal const byte TOP_TYPE_SHILIAN                    = 4;                                // 试炼停留时间榜
    internal const byte TOP_TYPE_PAYFOR                     = 5;                                // 充值榜单
    internal const byte TOP_TYPE_COST                       = 6;                                // 消费榜单
    /// <summary>
    /// At 7, this sits between the ranking types and is the only entry here without a trailing
    /// description.
    /// </summary>
    internal const byte TOP_TYPE_OPENUI                     = 7;
    internal const byte TOP_TYPE_TOWER                      = 8;                                // 塔层数
    internal const byte TOP_TYPE_WORLDBOSS                  = 9;                                // 世界BOSS
    internal const byte TOP_TYPE_PET                        = 10;                               // 宠物
    internal const byte TOP_TYPE_GUILD                      = 11;                               // 公会
    internal const byte TOP_TYPE_ROLE_COMBAT_RANK           = 12;                               // 区内角色战盟排行
    internal const byte TOP_TYPE_PK_TOP1                    = 13;                               // 竞技场TOP1
}

/// <summary>
/// 全屏滚动广播消息类型
/// </summary>
public enum TOPSHOWMESSAGETYPE
{
    /// <summary>
    /// Values are explicit and run from 1 to 30 without gaps. None equals 0, the enum's default, so
    /// a default-initialised field holds no named member.
    /// </summary>
    TSM_PEERAGE                         = 1,                               // 爵位晋升通知
    TSM_CATCH_ORANGE_SOUL               = 2,                               // 当玩家捕获到橙色魂石时出现
    TSM_SEAL_SEAL_NUM_THREE             = 3,                               // 当玩家解印第三个槽时出现
    TSM_COMBINE_GEM_9                   = 4,                               // 当玩家合成9级宝石时出现
    TSM_HERO_COPY_DONE                  = 5,                               // 英雄副本通關，產生噴字效果
    TSM_GAMBLE                          = 6,                               // 当玩家赌玛蹄得到红色玛蹄时出现
    TSM_PK                              = 7,                               // 玩家pk失败不掉物
    TSM_SHILIAN                         = 8,                               // 玩家试炼
    TSM_CHEST_GET                       = 9,                               // 玩家获得宝箱
    TSM_PK_WIN                          = 10,                              // 玩家PK胜利
    TSM_MAKE_EQUIP                      = 11,                              // 玩家铸造金红装备
    TSM_WING_LEVEL                      = 12,                              // 玩家翅膀升级
    TSM_WING_BREAK                      = 13,                              // 玩家翅膀突破
    /// <summary>
    /// Entries whose comments name a BOSS are not adjacent: this one is 14, while the two after
    /// TSM_EXCHANGE_GOLD are 16 and 17.
    /// </summary>
    TSM_BOSS_DEAD                       = 14,                              // 玩家BOSS死亡
    TSM_EXCHANGE_GOLD                   = 15,                              // 玩家兑换金币
    TSM_BOSS_PRE                        = 16,                              // 世界BOSS预告
    TSM_BOSS_OPEN                       = 17,                              // 世界BOSS开启
    TSM_ACTIVITY_OPEN                   = 18,                              // 活动开启
    TSM_UP_EQUIP                        = 19,                              // 装备升星
    TSM_UP_EQUIPLEVEL                   = 20,                              // 装备升阶
    TSM_OPEN_GIFT                       = 21,                              // 开启宝箱
    TSM_PETEXCHANGE                     = 22,                              // 宠物兑换碎片
    TSM_CREATGUILD                      = 23,                              // 成功创建军团
    TSM_JINGJIDIYIMING                  = 24,                              // 竞技场第一名
    /// <summary>
    /// Both this value and TSM_MAKE_EQUIP at 11 are commented as 铸造金红装备; per those comments, this
    /// value is the popup case.
    /// </summary>
    TSM_MAKE_EQUIP_GOLD_RED             = 25,                              // 铸造金红装备出现弹框
    TSM_GUILD_CASTLE_OPEN               = 26,                              // 领地战开始
    TSM_GUILD_FANGSHOU_DEATH            = 27,                              // 守城战士死亡

    /// <summary>
    /// This value and the next form a pair, and each comment carries color markup around 天魔城. The
    /// blank line above does not break the numbering, which stays contiguous after 27.
    /// </summary>
    TSM_GUILD_CASTLE_HAVE               = 28,                              // 领主角色名替换></color>占据了<color=#1954E5FF>天魔城</color>
    TSM_GUILD_CASTLE_HAVE_GUILD         = 29,                              // 领主角色名替换</color>的</color>公会名替换></color>占据了<color=#1954E5FF>天魔城</color>
    TSM_UP_Jewelry                      = 30,                              // 饰品升阶
}

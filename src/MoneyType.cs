using UnityEngine;

/// <summary>
/// Values 1 to 9 are contiguous, then jump to 14, leaving 10 to 13 unused. This numbering differs
/// from NET_COST_TYPE, where energy is 4, so the two cannot be cast into each other.
/// </summary>
public enum MoneyType
{
    /// <summary> 无 </summary>
    MoneyType_None = 0,
    /// <summary> 金币 </summary>
    MoneyType_Gold = 1,
    /// <summary> 钻石 </summary>
    MoneyType_Gem = 2,
    /// <summary> 体力 </summary>
    MoneyType_Energy = 3,
    /// <summary> 勇气奖牌 </summary>
    MoneyType_CourageMedal = 4,
    /// <summary> 继承水晶  </summary>
    MoneyType_InheritCrystal = 5,
    /// <summary> 魔魂   </summary>
    MoneyType_Spirit = 6,
    /// <summary> 宝箱碎片   </summary>
    MoneyType_boxsplinter = 7,
    /// <summary> 体力购买点   </summary>
    MoneyType_gamepoint = 8,
    /// <summary> 军衔   </summary>
    MoneyType_peerage = 9,
    /// <summary> 公会金币 </summary>
    MoneyType_GuildGlod = 14,
    /// <summary> 公会贡献 </summary>
    MoneyType_GuildContribution = 15,
    /// <summary> 竞技点数 </summary>
    MoneyType_ArenaPoint = 16,//竞技点数
    /// <summary> 公会功勋 </summary>
    MoneyType_GuildMerit = 17,//公会功勋
    /// <summary> 抽奖卷票 </summary>
    MoneyType_LotteryScore = 18,
    /// <summary>
    /// Names TreasureAmazStoreFrame checks costs under: each is paid with the currency above that its
    /// check reads (arena points, guild contribution, guild merit, the lottery score).
    /// </summary>
    MoneyType_AP = MoneyType_ArenaPoint,
    MoneyType_Gvalue = MoneyType_GuildContribution,
    MoneyType_GuildCurrency = MoneyType_GuildMerit,
    MoneyType_DrawCouponActId = MoneyType_LotteryScore,
}

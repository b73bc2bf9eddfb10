/// <summary>
/// Defines two enums, both numbered by declaration order from zero: SidekickType runs 0 to 6 and
/// SidekickCostType runs 0 to 4. Only Sidekick_MineInfo has an explicit value, so inserting a
/// member shifts every later number.
/// </summary>
public enum SidekickType
{
    Sidekick_MineInfo = 0,                                              //矿井信息获取
    Sidekick_PKInfo,                                                    //PK信息获取
    Sidekick_CopyInfo,                                                  //副本信息获取
    Sidekick_ApplySidekick,                                             //请求协助
    Sidekick_CopyCallSidekick,                                          //请求副本协助
    Sidekick_SidekickReward,                                            //领取协助奖励
    Sidekick_BuySidekickTime,                                           //购买协奶次数
};

/// <summary>
/// Mine has one value here, while pk and Copy each have an _active value followed by a _Time value.
/// </summary>
public enum SidekickCostType
{
    Type_Mine,                                                          //矿井                                                            
    Type_pk_active,                                                     //pk主动协助
    Type_pk_Time,                                                       //pk被动协助
    Type_Copy_active,                                                   //副本主动协助
    Type_Copy_Time,                                                     //副本被动协助
};

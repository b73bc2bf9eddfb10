/// <summary>
/// Values are explicit, so reordering members keeps each trap type number.
/// </summary>
public enum SceneTrapType
{
    /// <summary>
    /// 伤害陷阱
    /// </summary> 
    DamageTrap = 0,

    /// <summary>
    /// 静态门陷阱
    /// </summary>
    DoorTrap = 1,

    /// <summary>
    /// 动态门陷阱
    /// </summary>
    AniDoorTrap = 2,

    /// <summary>
    /// 播放动作陷阱
    /// </summary>
    ActionTrap = 3
}

/// <summary>
/// A single member with value 0, which is also the default of an unset field.
/// </summary>
public enum SYS_SET
{
    //自动战斗，烟花 特效
    SET_AUTO_ATTACK_SHOW,
    /// <summary>
    /// SysSetFrame reports a change of IsShowAutoCopy as SET_AUTO_ATTACK_SHOW.
    /// </summary>
    AUTO_LOOK_NPC = SET_AUTO_ATTACK_SHOW,
}

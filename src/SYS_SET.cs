/// <summary>
/// A single member with value 0, which is also the default of an unset field.
/// </summary>
public enum SYS_SET
{
    //自动战斗，烟花 特效
    SET_AUTO_ATTACK_SHOW,
}

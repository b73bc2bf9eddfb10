/// <summary>
/// Buff fix kinds Health asks for: the damage a target takes, which the keep-out and overlay
/// buffs replace (BUFF_FIXVALUE_TYPE.FIX_SKILLDAMAGE).
/// </summary>
public enum BUFFVALUETYPE
{
    eEnemyDamageReplace = BUFF_FIXVALUE_TYPE.FIX_SKILLDAMAGE,
}

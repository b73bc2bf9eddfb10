/// <summary>
/// Be-attack types passed to Health.OnDamage: a heal (TEMP_BUFFATTRTYPE.ATTR_RECOVERHP).
/// </summary>
public enum BEATTACK
{
    BEATTACK_HEALTH = TEMP_BUFFATTRTYPE.ATTR_RECOVERHP,
}

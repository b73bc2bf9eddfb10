/// <summary>
/// Be-attack types of buff hits: restored mana and buff heal (BuffLogic_Active).
/// </summary>
public enum MultiSkillHit
{
    SKILL_HIT_BUFF = TEMP_BUFFATTRTYPE.ATTR_RECOVERHP,
    SKILL_HIT_MP = TEMP_BUFFATTRTYPE.ATTR_MANACOST,
}

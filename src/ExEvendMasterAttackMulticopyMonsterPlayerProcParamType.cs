/// <summary>
/// The skill key of the monster hit event, read as PlayerMonsterData.D_SkillId.
/// </summary>
public enum ExEvendMasterAttackMulticopyMonsterPlayerProcParamType
{
    EventAttackType = Constants.STATUS_SKILL_ID
}

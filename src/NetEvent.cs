/// <summary>
/// A monster skill goes to the others as RegionManager's R_MONSTER_SKILL_EVENT.
/// </summary>
public enum NetEvent
{
    MonsterSkillAI = Constants.EV_MONSTER_FIRE
}

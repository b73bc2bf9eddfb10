/// <summary>
/// Holds int constants numbered 0 to 9 with no gaps or repeats. The SkillLogicID_ and SKillLogicID_
/// prefixes belong to this one sequence.
/// </summary>
internal static class SKILL_LOGIC_ID
{
	internal const int SkillLogicID_BASE = 0;
	internal const int SkillLogicID_BULLET = 1;
	internal const int SkillLogicID_Value = 2;
	internal const int SKillLogicID_Sputtering = 3;
	internal const int SKillLogicID_Trap = 4;
	internal const int SKillLogicID_TwoDamage = 5;
	internal const int SKillLogicID_HitLogic = 6;
	internal const int SKillLogicID_BulletTrap = 7;
	internal const int SKillLogicID_Recover = 8;
	internal const int SKillLogicID_Summon = 9;
}

/// <summary>
/// Keys of the events PlayerController raises and reads. Trap keys are those Trap.cs sends (115, 73, 116,
/// 117); the pet keys are those GlobalTools.ResolveOtherSyncEvent reads (0, 1, 2, 3, 85, 64, 82).
/// </summary>
public enum RaiseEventDataType
{
    Target_PlayerID = Constants.STATUS_TARGET_ROLE_ID,
    SkillID = Constants.STATUS_SKILL_ID,
    targetPos = Constants.STATUS_SKILL_POS,
    Skill_Face_Dir = Constants.STATUS_SKILL_FACING,
    NetUID = Constants.STATUS_TRAP_ID,
    TrapEffectCmdType = Constants.STATUS_TRAP_ACTION,
    EffectID = Constants.STATUS_EFFECT_INDEXID,
    Pos = Constants.STATUS_TRAP_POS,
    BuffID = Constants.STATUS_BUFF_ID,
    EffectCount = Constants.STATUS_COUNT,
    Attacker_NetUID = Constants.STATUS_ATTACKER,
    BuffEffectCmdType = Constants.STATUS_BUFF_ACTION,
    BindName = Constants.STATUS_EFFECT_NODE,
    X = 130,
    Z = 131,
    PetOP = 0,
    Str1 = 1,
    Int1 = 2,
    Int2 = 3,
    InstanceID = Constants.STATUS_MONSTER_ID,
    TotalExp = Constants.STATUS_MONSTER_MONSTERTYPE,
    ViewPoint = Constants.STATUS_MONSTER_POS
}

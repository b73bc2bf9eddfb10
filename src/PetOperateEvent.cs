/// <summary>
/// Kind of a pet request (OpParam.PetData_OperateType of OpCode.Rasie_PetData). Where the reply
/// handled in GlobalTools.PetMessage_return has a matching kind, the value is that reply's kind
/// (0 rename, 1 summon, 2 item to pet, 3 qualifications, 4 affection, 5 skill slot, 6 skill,
/// 7 skill level, 8 inherit, 9 evolve); the others follow.
/// </summary>
public enum PetOperateEvent : byte
{
    UpdateName = 0,
    PetFeed = 1,
    UseItem = 2,
    Recycle = 3,
    Affection = 4,
    OpenSlot = 5,
    PetSkill = 6,
    UpdateSkill = 7,
    Inherit = 8,
    UpqualFeed = 9,
    PetSkillItem,
    Sacrifice,
    Piece,
    Combination,
    Guard,
    GuardInfo,
    Create,
}

/// <summary>
/// Events PlayerController raises to the other players: the codes of the cases of GlobalTools.DoPhotonEvent
/// that handle them. Exchange_Hero_Position has no handler there and takes a free code of that set.
/// </summary>
public enum NetEventType
{
    Copy_Player_UpLevel = Constants.EV_UP_LEVEL,
    Player_Cast_Skill = Constants.EV_SKILL_INPUT,
    Player_Attack = Constants.EV_FACEDIR,
    Player_Skill_Cancle = Constants.EV_PLAYER_CANCLELASER,
    Player_HoldSkill_Cancle = Constants.EV_HOLD_SKILL_CANCLE,
    Player_HoldSkill_Do = Constants.EV_HOLD_SKILL,
    Player_Revive = Constants.EV_RELIVE,
    Player_Target_Cancle = Constants.EV_STOP_FACEDIR,
    Exchange_Hero_Position = 74,
    Player_Create_Pet = Constants.EV_OTHER_SYNCEVENT
}

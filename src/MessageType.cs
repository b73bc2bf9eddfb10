/// <summary>
/// Monster messages of RegionManager.ProcMonsterNetMsg: the event codes GlobalTools.DoPhotonEvent passes on,
/// matched by the keys MonsterAI and SkillLogic_Summon send with each.
/// </summary>
public static class MessageType
{
    public const byte R_MONSTER_SKILL_ANI = Constants.EV_MONSTER_ANI;
    public const byte R_MONSTER_HURT = Constants.EV_MONSTER_HP;
    public const byte R_MONSTER_SYNC_POS = Constants.EV_MONSTER_POS;
    public const byte R_MONSTER_MOVE = Constants.EV_MONSTER_NAVDEST;
    public const byte R_MONSTER_START_PATROL = Constants.EV_MONSTER_PATROL;
    public const byte R_MONSTER_SETACTIVE = Constants.EV_MONSTER_AIEVENT;
    public const byte R_MONSTER_SKILL_EVENT = Constants.EV_MONSTER_FIRE;
    public const byte R_MONSTER_TARGET_EVENT = Constants.EV_MONSTER_CHANGETARGET;
    public const byte R_MONSTER_DEAD = Constants.EV_MONSTER_DIE;
    public const byte R_MONSTER_BUFF_CHANGE = Constants.EV_MONSTER_BUFF;
    public const byte R_MONSTER_STOP_PATROL = Constants.EV_MONSTER_NAVSTOP;
    public const byte R_MONSTER_CREATE = Constants.EV_MONSTER_CREATE;
}

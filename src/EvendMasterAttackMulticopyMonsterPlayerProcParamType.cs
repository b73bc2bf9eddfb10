/// <summary>
/// Keys of the monster hit event: the keys RegionManager's R_MONSTER_HURT and GlobalTools.DoPhotonEvent read.
/// </summary>
public enum EvendMasterAttackMulticopyMonsterPlayerProcParamType
{
    EventMonstertId = Constants.STATUS_MONSTER_ID,
    EventDamageValue = Constants.STATUS_MONSTER_HP,
    EventBeAttack = Constants.STATUS_BEATTACK_TYPE,
    EventAudioId = Constants.STATUS_SOUND_ID,
    EventMonstertHp = Constants.STATUS_MONSTER_HEALTH,
    EventPlayerid = Constants.STATUS_ATTACKER
}

/// <summary>
/// Parameter keys 0 to 7, one for each field of a player attack event.
/// </summary>
public enum EvendMasterAttackMainCityPlayerProcParamType
{
    EventPlayerId = 0,
    EventDamageValue = 1,
    EventBeAttack = 2,
    EventSkillId = 3,
    EventAudioId = 4,
    EventHeroHp = 5,
    EventHeroHpMax = 6,
    EventAttackType = 7
}

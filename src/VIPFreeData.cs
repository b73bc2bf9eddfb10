/// <summary>
/// Indices of RoleDataRaw.m_VIPActionTimes; EM_COUNT, last, is its length. The login data also
/// fills slots 5 to 7 (Hero: free catch, free refresh, free seal refresh), so the array holds 8.
/// </summary>
public enum VIPFreeData
{
    EM_DAILY_CHALLENGE_RESET = 0,
    EM_ARENA_REVENGE = 1,
    EM_RESET_FIRE_DRILL = 2,
    EM_FIRE_DRILL_SWEEP_1 = 3,
    EM_FIRE_DRILL_SWEEP_5 = 4,
    EM_FIRE_DRILL_SWEEP_ALL = 5,
    EM_CHALLENGE_BOSS = 6,
    EM_COUNT = 8
}

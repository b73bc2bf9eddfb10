/// <summary>
/// Two multiplayer kinds numbered from 1, so no member has the value 0.
/// </summary>
public enum EFubenType
{
    EFubenType_MultiStairs = 1,
    EFubenType_MultiDeadlyBattle = 2
}

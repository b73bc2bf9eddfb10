/// <summary>
/// Physics layers of the scene objects: players 8, monsters 9 (as the hit masks in
/// PlayerController and TargetInfor use them).
/// </summary>
public enum LAYERENUM
{
    layer_Player = 8,
    layer_Monster = 9,
}

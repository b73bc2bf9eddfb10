/// <summary>
/// Physics layers of scene doors: the copy door layer 20 (AionStatusFrame puts its door there).
/// </summary>
public enum GameLayer
{
    LM_TeleTown_Door = 20,
}

/// <summary>
/// MissionData.nStatus (a byte): 0 while it runs, 1 once finished and not yet handed in (the
/// numbers npc and NpcManager test).
/// </summary>
public static class EMissionStatus
{
    public const byte unfinished = 0;
    public const byte finished = 1;
}

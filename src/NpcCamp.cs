/// <summary>
/// The side an NPC object plays (Npc.setCamp picks its layer and AI).
/// </summary>
public enum NpcCamp
{
    Camp_Npc,
    Camp_Monster,
    Camp_Player,
    Camp_MoveNpc,
    Camp_CantClick,
}

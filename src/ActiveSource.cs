/// <summary>
/// What advanced a mission (MissionLogic_Agent.MissionActive): a killed monster (param: monster
/// type), a finished copy (param: copy id), a level-up (param: level), an NPC talk, or a new-player
/// step.
/// </summary>
public enum ActiveSource
{
    Source_Monster,
    Source_Copy,
    Source_LevelUp,
    Source_Npc,
    Source_NewPlayer,
}

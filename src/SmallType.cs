/// <summary>
/// Byte-backed values 0 to 7, each set explicitly, so reordering members keeps their numbers.
/// Type_Temp is 0, the same as default(SmallType).
/// </summary>
public enum SmallType : byte
{
    Type_Temp = 0,
    Type_KillMonster = 1,                                                   //杀怪
    Type_GatherFromMonster = 2,                                             //杀怪采集
    Type_FindNpc = 3,                                                       //NPC
    Type_CompleteCopy = 4,                                                  //副本
    Type_NewPlayerHelp = 5,                                                 //新手教学（点击）
    Type_NewPlayerMission = 6,                                              //新手教学任务
    Type_LevelUpMission = 7,                                                //升级任务
}

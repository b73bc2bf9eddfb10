/*
 * Handles missions that require the hero to reach a level. InitMission marks a new mission
 * finished at once if the hero already meets the table's nParam0 level. Active checks a level
 * passed in param[0] against the same target and returns true only when it marks the mission
 * finished.
 */
using UnityEngine;


/********************************************************************
    created:    2012/03/28
    filename:   LevelUpMission.cs
	
    purpose:    到达等级要求类型任务处理类
*********************************************************************/

public class LevelUpMission : MissionLogic
{
    public static readonly LevelUpMission instance = new LevelUpMission();

    protected override void InitMission(ref MissionData mission, MissionInfo info)
    {
        if (Hero.MyHero.Level >= info.nParam0)
        {
            mission.nStatus = EMissionStatus.finished;
        }
    }

    protected override bool Active(int missionId, params int[] param)
    {
        // Without a level value there is nothing to compare, so the call is ignored.
        if (param.Length < 1)
            return false;

        MissionData data;
        bool bRve = Hero.MyHero.myRoleData.FindMissionByID(missionId, out data);

        if (bRve)
        {
            if (data.nStatus == EMissionStatus.finished)
            {
                // 任务经完成, 不再处理
                return false;
            }

            MissionInfo miss = MissionInfoTable.GetMissionInfo(missionId);

            int currlvl = param[0];
            // With nParam0 = 10, a reported level of 10 or 11 finishes the mission and returns
            // true, while 9 leaves it open and returns false.
            if (currlvl >= miss.nParam0)
            {
                data.nStatus = EMissionStatus.finished;
                return true;
            }
        }

        return false;
    }
}

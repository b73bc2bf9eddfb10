/// <summary>
/// How a kind of mission starts and advances. This base counts targets: each activation whose
/// first parameter is the mission's target (nParam0: the monster type killed, the copy passed), or
/// any activation with no parameter (an NPC talked to), adds one to the count, and the mission is
/// finished when the count reaches nParam1 (at least one). LevelUpMission and NewPlayerMission
/// change the rule; MissionLogic_Agent picks the logic by the mission's small type.
/// </summary>
public class MissionLogic
{
    /// <summary>
    /// Gives the hero the mission, made current, and runs the logic's start hooks (a mission the
    /// hero has already is only made current). False when the table has no such mission.
    /// </summary>
    public bool AddMission(int missionId)
    {
        MissionInfo info = MissionInfoTable.GetMissionInfo(missionId);
        if (info == null)
        {
            return false;
        }
        RoleDataRaw role = Hero.MyHero.myRoleData;
        MissionData data;
        if (role.FindMissionByID(missionId, out data))
        {
            role.updateCurrMissionByData(data);
            return true;
        }
        data = new MissionData(missionId, EMissionStatus.unfinished);
        InitMission(ref data, info);
        role.updateCurrMissionByData(data);
        AfterMissionAdded();
        return true;
    }

    /// <summary>
    /// Applies an activation to the mission; true when it advanced.
    /// </summary>
    public bool DoActive(int missionId, params int[] param)
    {
        return Active(missionId, param);
    }

    protected virtual void InitMission(ref MissionData mission, MissionInfo info)
    {
    }

    protected virtual bool Active(int missionId, params int[] param)
    {
        MissionData data;
        if (!Hero.MyHero.myRoleData.FindMissionByID(missionId, out data))
        {
            return false;
        }
        if (data.nStatus == EMissionStatus.finished)
        {
            return false;
        }

        MissionInfo miss = MissionInfoTable.GetMissionInfo(missionId);
        if (miss == null)
        {
            return false;
        }
        if (param.Length > 0 && param[0] != miss.nParam0)
        {
            return false;
        }

        data.nParam[0] = data.nParam[0] + 1;
        if (data.nParam[0] >= miss.nParam1)
        {
            data.nStatus = EMissionStatus.finished;
            AfterMissionFinished();
        }
        return true;
    }

    protected virtual void AfterMissionAdded()
    {
    }

    public virtual void AfterMissionFinished()
    {
    }
}

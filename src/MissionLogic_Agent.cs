/// <summary>
/// Runs the hero's story missions: accepting, advancing on the events that MonsterAI, CopyManager,
/// Hero, npc and NewPlayerMission report, and handing in. A mission's small type (MissionInfo
/// nSmallType) says which event advances it and which logic counts it: 1 killing monsters, 2
/// passing a copy, 3 talking to its NPC (npc.DoTriggerMission), 4 reaching a level, 5 new-player
/// steps. The next mission after one handed in is the one with the next id. Progress goes to the
/// game server when it is connected.
/// </summary>
public class MissionLogic_Agent
{
    public const int SMALLTYPE_MONSTER = 1;
    public const int SMALLTYPE_COPY = 2;
    public const int SMALLTYPE_NPC = 3;
    public const int SMALLTYPE_LEVELUP = 4;
    public const int SMALLTYPE_NEWPLAYER = 5;

    public static readonly MissionLogic_Agent instance = new MissionLogic_Agent();

    private MissionLogic GetLogic(int nSmallType)
    {
        switch (nSmallType)
        {
            case SMALLTYPE_LEVELUP:
                return LevelUpMission.instance;
            case SMALLTYPE_NEWPLAYER:
                return NewPlayerMission.instance;
            default:
                return TempMission.instance;
        }
    }

    private ActiveSource GetSource(int nSmallType)
    {
        switch (nSmallType)
        {
            case SMALLTYPE_MONSTER:
                return ActiveSource.Source_Monster;
            case SMALLTYPE_COPY:
                return ActiveSource.Source_Copy;
            case SMALLTYPE_LEVELUP:
                return ActiveSource.Source_LevelUp;
            case SMALLTYPE_NEWPLAYER:
                return ActiveSource.Source_NewPlayer;
            default:
                return ActiveSource.Source_Npc;
        }
    }

    private void OnMissionChanged(int missionId)
    {
        if (Game.Instance.NetWorkOk())
        {
            MissionData data;
            if (Hero.MyHero.myRoleData.FindMissionByID(missionId, out data))
            {
                NetLogic.Instance.SubmitMission(missionId, data.nStatus);
            }
        }
        if (Hero.onMissionChanged != null)
        {
            Hero.onMissionChanged();
        }
    }

    /// <summary>
    /// Accepts the mission and makes it current; returns its id, or -1 when there is no such
    /// mission.
    /// </summary>
    public int MissionAccept(int missionId)
    {
        MissionInfo info = MissionInfoTable.GetMissionInfo(missionId);
        if (info == null)
        {
            return -1;
        }
        if (!GetLogic(info.nSmallType).AddMission(missionId))
        {
            return -1;
        }
        OnMissionChanged(missionId);
        return missionId;
    }

    /// <summary>
    /// The server's word on the current mission and its status (at login and on each update).
    /// </summary>
    public void LoginOnCheckAndAcceptMission(int missionId, int status)
    {
        MissionInfo info = MissionInfoTable.GetMissionInfo(missionId);
        if (info == null)
        {
            return;
        }
        GetLogic(info.nSmallType).AddMission(missionId);
        MissionData data;
        if (Hero.MyHero.myRoleData.FindMissionByID(missionId, out data))
        {
            data.nStatus = (byte)status;
            if (data.nStatus == EMissionStatus.finished)
            {
                data.nParam[0] = info.nParam1;
            }
        }
        if (Hero.onMissionChanged != null)
        {
            Hero.onMissionChanged();
        }
    }

    /// <summary>
    /// Reports an event to the mission; it counts only when the event is the mission's kind.
    /// </summary>
    public void MissionActive(int missionId, ActiveSource source, params int[] param)
    {
        MissionInfo info = MissionInfoTable.GetMissionInfo(missionId);
        if (info == null || GetSource(info.nSmallType) != source)
        {
            return;
        }
        if (GetLogic(info.nSmallType).DoActive(missionId, param))
        {
            OnMissionChanged(missionId);
        }
    }

    /// <summary>
    /// Whether the mission may be handed in; if not, failCondition says why.
    /// </summary>
    public bool MayFinish(int missionId, ref ConditionMission failCondition)
    {
        MissionInfo info = MissionInfoTable.GetMissionInfo(missionId);
        MissionData data;
        if (info == null || !Hero.MyHero.myRoleData.FindMissionByID(missionId, out data))
        {
            failCondition.nTarget = ConditionMission.TARGET_UNFINISHED;
            return false;
        }
        if (data.nStatus == EMissionStatus.finished)
        {
            return true;
        }
        if (info.nSmallType == SMALLTYPE_LEVELUP)
        {
            failCondition.nTarget = ConditionMission.TARGET_LEVEL;
            failCondition.nValue = info.nParam0;
        }
        else
        {
            failCondition.nTarget = ConditionMission.TARGET_UNFINISHED;
            failCondition.nValue = info.nParam1;
        }
        return false;
    }

    /// <summary>
    /// Hands in a finished mission: the next mission becomes current (MissionAccept takes it).
    /// </summary>
    public bool MissionComplete(int missionId)
    {
        ConditionMission fail = new ConditionMission();
        if (!MayFinish(missionId, ref fail))
        {
            return false;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.SubmitMission(missionId, EMissionStatus.finished);
        }
        RoleDataRaw role = Hero.MyHero.myRoleData;
        role.DelMission(missionId);
        role.updateCurrMission(missionId + 1);
        if (Hero.onMissionChanged != null)
        {
            Hero.onMissionChanged();
        }
        return true;
    }
}

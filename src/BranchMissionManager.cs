using System.Collections.Generic;

/// <summary>
/// The hero's side missions: the open ones the server lists (m_MissionShow, by mission id), the
/// counts of groups completed and in progress, and the branch experience whose every 150 points
/// make a group (ActionFrame shows the next one at (group + 1) * 150); the group's peerage row is
/// the attribute award it gives.
/// </summary>
public class BranchMissionManager
{
    public const int GROUP_EXP = 150;

    public delegate void VoidDelegate();

    public VoidDelegate onCompleteBranceMission;
    public VoidDelegate onOpenBranchMissionUI;
    public VoidDelegate onRefreshMissionUI;
    public VoidDelegate RefrushAttr;

    public Dictionary<int, SingleBranchMission> m_MissionShow = new Dictionary<int, SingleBranchMission>();
    public int m_nCompletedMission;
    public int m_nDoingMission;
    public int curBranchEXP;
    public int curBranchGroup;
    public Peerages m_Peerages;

    private static BranchMissionManager mManager;

    public static BranchMissionManager MyManager
    {
        get
        {
            if (mManager == null)
            {
                mManager = new BranchMissionManager();
            }
            return mManager;
        }
    }

    /// <summary>
    /// The open missions in id order.
    /// </summary>
    public List<SingleBranchMission> MissionShow
    {
        get
        {
            List<int> ids = new List<int>(m_MissionShow.Keys);
            ids.Sort();
            List<SingleBranchMission> list = new List<SingleBranchMission>();
            foreach (int id in ids)
            {
                list.Add(m_MissionShow[id]);
            }
            return list;
        }
    }

    /// <summary>
    /// Takes the peerage row of the group as the group's award.
    /// </summary>
    public void Init(int nGroup)
    {
        PeeragesConfig config;
        if (PeeragesConfig.dic.TryGetValue(nGroup, out config))
        {
            if (m_Peerages == null || m_Peerages.ID != nGroup)
            {
                m_Peerages = new Peerages(config);
            }
        }
    }

    /// <summary>
    /// Asks the server for the side missions and opens their screen (at once when offline).
    /// </summary>
    public void ApplyOpenBranchMissionUI()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.BranchMissionInfo();
        }
        if (onOpenBranchMissionUI != null)
        {
            onOpenBranchMissionUI();
        }
    }

    /// <summary>
    /// Recounts the open missions: those whose reward waits, and those still running.
    /// </summary>
    public void UpdateMission()
    {
        int completed = 0;
        int doing = 0;
        foreach (SingleBranchMission mission in m_MissionShow.Values)
        {
            if (mission.m_RewardStatus == GiftStatus.GiftStatus_Completed)
            {
                ++completed;
            }
            else if (mission.m_RewardStatus == GiftStatus.Gift_None)
            {
                ++doing;
            }
        }
        m_nCompletedMission = completed;
        m_nDoingMission = doing;
    }

    /// <summary>
    /// The group follows from the branch experience; its award is taken and the screens told.
    /// </summary>
    public void UpdatePeerage()
    {
        curBranchGroup = curBranchEXP / GROUP_EXP;
        Init(curBranchGroup);
        if (RefrushAttr != null)
        {
            RefrushAttr();
        }
    }
}

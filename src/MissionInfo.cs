/// <summary>
/// One row of the MissionInfo table (MissionInfoTable fills it): the mission's name and icon keys,
/// its small type, the NPC it is handed in to, the NPC offering its dynamic copy, three parameters
/// (nParam0 the target: monster type, copy id, level or new-player step; nParam1 the count) and the
/// story played on finishing.
/// </summary>
public class MissionInfo
{
    public string sName;
    public string sIcon;
    public int nSmallType;
    public int nNpcId;
    public int nDestDynamicNpcId;
    public int nParam0;
    public int nParam1;
    public int nParam2;
    public int nStoryFinish;

    /// <summary>
    /// Whether the mission offers a dynamic copy (copy nParam0) through an NPC; with npcId >= 0,
    /// whether that NPC is the one.
    /// </summary>
    public bool HasDynamicContent(int npcId)
    {
        if (nDestDynamicNpcId <= 0)
        {
            return false;
        }
        return npcId < 0 || npcId == nDestDynamicNpcId;
    }
}

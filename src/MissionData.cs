/// <summary>
/// The hero's state of one mission: its id, nStatus (EMissionStatus) and the progress counters.
/// </summary>
public class MissionData
{
    public int nMissionID;
    public byte nStatus = EMissionStatus.unfinished;
    public int[] nParam = new int[3];

    public MissionData(int id, byte status)
    {
        nMissionID = id;
        nStatus = status;
    }
}

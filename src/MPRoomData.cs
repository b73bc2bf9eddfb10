/// <summary>
/// One room of the room list: id, name, scene and difficulty.
/// </summary>
public class MPRoomData
{
    public int RoomID;
    public string RoomName;
    public int SceneID;
    public int HardLevel;
}

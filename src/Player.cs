/// <summary>
/// Holds one actor's name, role and display state, keyed by the actor number. While IsMasterPlayer
/// is true, role reads go to the local hero's role data instead of this object's own copy.
/// </summary>
public class Player
{
    private RoleDataRaw mRoleData = new RoleDataRaw();
    private int[] m_AttrData;
    private int m_MaxHp = 1;


    public int nPlayerRoleId;
    private bool mIsMasterPlayer;
    public float[] Position;
    public int PetConfigId;
    public string PetName;
    public int PetClass;
    public string guildName;

    public Player(int actorNr)
    {
        // Set first so the RoleType write below lands in this object's own role data rather than
        // the hero's.
        IsMasterPlayer = false;
        PlayerID = actorNr;
        PlayerName = "UNKNOWN";
        RoleType = -1;
        IsRoomMaster = false;
        m_AttrData = new int[20];
    }

    #region 属性
    public RoleDataRaw myRoleData
    {
        get
        {
            if (IsMasterPlayer) return Hero.MyHero.myRoleData;
            else return mRoleData;
        }
        // Always writes the private copy, which reads ignore while IsMasterPlayer is true.
        set
        {
            mRoleData = value;
        }
    }



    public int PlayerID
    {
        get;
        set;
    }

    public string PlayerName
    {
        get;
        set;
    }

    public int RoleType
    {
        get { return myRoleData.RoleType; }
        set { myRoleData.RoleType = value; }
    }

    public string m_szRoleType
    {
        // Professions are numbered from 1: RoleType 1 reads entry 0, and the constructor's -1
        // would index -2 and fail.
        get { return ProfessionDefine.proessions[RoleType - 1]; }
    }

    public int Level
    {
        get { return myRoleData.Level; }
    }


    public bool IsMasterPlayer
    {
        get
        {
            return mIsMasterPlayer;
        }
        set
        {
            mIsMasterPlayer = value;
        }

    }

    public bool IsRoomMaster
    {
        get;
        set;
    }

    public int MaxHP
    {
        get { return m_MaxHp; }
        set { m_MaxHp = value; }
    }
    #endregion
}

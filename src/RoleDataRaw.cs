/*
 * Holds one role's state (level, HP/MP, currencies, equipment arrays, bag lists, missions, skills,
 * soul-upgrade levels, peerage, guild and pet data) and derives combat numbers from it. The
 * constructor runs Clean, which resets most state and builds the fixed-size arrays and
 * config-seeded dictionaries that the other methods index without null checks. The Level, HP and
 * MP setters raise their callbacks only when the stored value really changes. Each attribute
 * getter (equipment, training, wing, jewelry, guild, set, peerage) sums one ItemAddAttr over a
 * single source, and the two fight-power members weight UI attributes into one score. A soul
 * upgrade checks level and gold, then either sends a server request through NetLogic in network
 * mode or applies the change locally.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using UnityEngine;

[System.Serializable]
public class RoleDataRaw
{
    /// <summary>
    /// Signature shared by every change callback below: no arguments and no result.
    /// </summary>
    public delegate void VoidDelegate();

    /// <summary>
    /// These three constants size EquippedSeals, EquippedSoulStones and EquippedFeathers when
    /// ClearItems rebuilds them.
    /// </summary>
    public const int m_nEQSealNum = 8;
    public const int m_nEQSoulStoneNum = 8;
    public const int m_nEQFeatherNum = 6;

    /// <summary>
    /// The MP, HP and Level setters invoke these only after the stored value differs from the new
    /// one, so assigning the current value raises nothing.
    /// </summary>
    public VoidDelegate onMpChange;
    public VoidDelegate onHPChange;
    public VoidDelegate onLVChange;

    /// <summary>
    /// Invoked by SoulUpdate after every check has passed, in both network and local mode.
    /// </summary>
    public VoidDelegate onSoulUpdate;

    /// <summary>
    /// Read and written through Level via its Num member.
    /// </summary>
    private SAFEINT level = new SAFEINT(0);
    /// <summary>
    /// Stores HP after m_AttrData.MovedData; the HP getter turns it back with OrigionData.
    /// </summary>
    private SAFEINT hp = new SAFEINT(0);
    //eq
    public PSkill[] m_SelectedSkill = new PSkill[4];    //技能四个按键,跟HUD 一致
    public HeroAttrData m_AttrData = new HeroAttrData();        //属性
    public string RoleNameColor;
    public int m_nBossHP = -1;  //boss当前剩余血量，用于中途退出时保存剩余血量，-1表示从未战斗过
    public int m_nChallengeTime = 1;	//当前挑战次数

    public long m_nSidekickID = -1;  //玩家助阵英雄ID，-1未助阵，0助阵机器人，>=1助阵平台好友
    public int m_nTodayResetChallengeTime;  //已经重置的竞技场次数

    public int m_nArenaRank;  //竞技场排名，-1本次排名匹配到机器人，其余为玩家真实排名
    public byte m_nSidekickLeftTime;    //助阵剩余时间

    //GM Tool
    public int NewItemUNIID = 0;    //指定新物品唯一ID
    /// <summary>
    /// Indexed by slot value minus one (see GetEquip), with length (int)ItemBase.Slot.ShortCut set
    /// in ClearItems; jewelrysTotalLV reads indices 7, 8 and 9 directly.
    /// </summary>
    public InvGameItem[] Equipments;
    public int WeaponID = 0;	// 武器id
    /// <summary>
    /// Backing list for m_Feathers, whose getter recreates it when it is null.
    /// </summary>
    public List<InvGameItem> mFeathers = new List<InvGameItem>();	//合体玩家的装备坐骑
    // 背包物品
    private List<InvGameItem> mBackpackItems;
    private List<InvGameItem> mTempBackpackItems = null;		// 可以存储预备扔掉的 InvGameItem
    private List<InvGameItem> mDepositoryItems;	// 仓库物品

    private List<InvGameItem> mSoulStones;
    public InvGameItem[] EquippedSoulStones;
    private List<InvGameItem> mSealItems;
    public InvGameItem[] EquippedSeals;
    public InvGameItem[] EquippedFeathers;
    private InvGameItem mShortCutItem;

    //task mission
    private Dictionary<Int32, MissionData> m_DicMissionData = null;		//任务id和任务内容的信息
    /// <summary>
    /// Clean sets this to 1, not 0.
    /// </summary>
    private Int32 mCurMissId = 0;

    //skill
    public int m_nSkillStar = 0;	//剩余技能星数
    public int m_nSkillLeftStar = 0;
    public int attackType;
    /// <summary>
    /// Clean allocates SKILL_COUNT entries once and fills every slot with a new PSkill, so GetSkill
    /// and SetSkill read m_nSkillID without null checks.
    /// </summary>
    private PSkill[] playerSkill;
    /// <summary>
    /// One level per training ID, indexed by that ID. Clean sets it back to null, and
    /// GetTrainningAttrData then returns 0.
    /// </summary>
    public int[] mSkillTraining = null;//人天赋技能信息
    /// <summary>
    /// Soul-upgrade level per SoulSlot, sized SOUL_BOOT + 1 and zeroed on each Clean.
    /// </summary>
    private int[] m_SoulUpdate = null;
    /// <summary>
    /// Star count per SoulSlot. Clean allocates it when it is null, but its loop zeroes only
    /// m_SoulUpdate.
    /// </summary>
    private int[] m_SoulUpdateStar = null;
    /// <summary>
    /// Returned by mFightPower for a role that is not the master, and written only through that
    /// setter.
    /// </summary>
    private int m_OtherPlayerPower;
    /// <summary>
    /// Last score seen by GetMyFP or mFightPower. Zero means no earlier score, so no increase
    /// pop-up is shown.
    /// </summary>
    private int m_nLastFightPower = 0;
    //
    public SAFEINT[] mGuildTrainning = null;
    /// <summary>
    /// mFightPower reads this flag on Hero.MyHero.myRoleData before it runs the interval check.
    /// </summary>
    public bool PlayerInitOK = false;
    /// <summary>
    /// Keyed by copy ID and rebuilt from CopyConfig by InitCopyStatus on every Clean.
    /// </summary>
    public Dictionary<Int32, CopyStatus> m_SingleCopyStatus = null;
    //sex common
    public int Sex { get; set; }// 男主 0 女1

    public int HP
    {
        get
        {
            return m_AttrData.OrigionData( hp.Num );
        }
        set
        {
            // Compares the transformed values, so a value equal to the current HP is ignored and
            // onHPChange stays silent.
            if ( hp.Num != m_AttrData.MovedData( value ) )
            {
                hp.Num = m_AttrData.MovedData( value );

                if ( onHPChange != null )
                    onHPChange( );
            }
        }
    }

    public SinglePet m_EquippedPet;
    /// <summary>
    /// ClearItems replaces this array with ten fresh null slots.
    /// </summary>
    public SinglePet[] m_Pets = new SinglePet[10];
    public bool[] m_GuardPetSlot = new bool[6];
    public int m_nOpenedPetSlot = 1;
    public int m_nOpenedPetSkillSlot = 1;
    public InvGameItem[] m_PetSkill = new InvGameItem[10];

    //
    public int Energy;	    // 体力
    public int SoulSplinter;// 原来的灵魂碎片
    public int Spirit;	    // 魂值
    /// <summary>
    /// One counter per VIPFreeData entry (EM_COUNT of them), zeroed on each Clean.
    /// </summary>
    public int[] m_VIPActionTimes;

    // Fashion
    public InvGameItem[] FashionEquipments;
    public List<InvGameItem> m_OtherFashion = new List<InvGameItem>();
    private int m_VIPLevel;
    private int m_VIPRealLevel;

    // 贵族
    private HeroPeerage m_HeroPeerage = null;

    /// <summary>
    /// Running Clean here ensures the arrays, lists and dictionaries exist before any other member
    /// is used.
    /// </summary>
    public RoleDataRaw()
    {
        Clean();
    }

    /// <summary>
    /// Builds "&lt;class&gt;_&lt;sex&gt;" from RoleType and Sex. For example, RoleType 3 with Sex 1
    /// gives "mage_girl". Any RoleType other than 1 to 3, including the -1 that Clean sets, falls
    /// back to "warrior", and any Sex other than 0 gives "_girl".
    /// </summary>
    public string IconName
    {
        get
        {
            string strIcon = String.Empty;
            switch ( RoleType )
            {
                case 1:
                    strIcon = "warrior";
                    break;
                case 2:
                    strIcon = "ranger";
                    break;
                case 3:
                    strIcon = "mage";
                    break;
                default:
                    strIcon = "warrior";
                    break;
            }

            if ( Sex == 0 )
                strIcon += "_boy";
            else
                strIcon += "_girl";

            return strIcon;
        }
    }

    /// <summary>
    /// Resets the role to an empty state. Existing HeroPeerage, skill, soul and VIP arrays are
    /// reused and reinitialised rather than replaced, while the equipment arrays and the
    /// copy-status dictionary are rebuilt.
    /// </summary>
    public void Clean( )
    {
        RoleID = 0;
        // Goes through the Level setter, so onLVChange fires when the previous level was not zero.
        Level = 0;
        IsMaster = false;
        RoleName = string.Empty;
        if ( m_HeroPeerage == null )
            m_HeroPeerage = new HeroPeerage();
        // The HeroPeerage object is created only once and is reinitialised on each later Clean.
        m_HeroPeerage.Init();

        Spirit = 0;

        Exp = 0;
        RoleType = -1;
        Gold = 0;
        Gem = 0;
        CourageMedal = 0;

        //
        Sex = 0;

        // Replacing the fields directly bypasses the HP and MP setters, so onHPChange and
        // onMpChange are not raised here.
        hp = new SAFEINT( 0 );
        mp = 0;

        ClearItems( );

        mCurMissId = 1;
        if ( m_DicMissionData == null )
        {
            m_DicMissionData = new Dictionary<Int32, MissionData>();
        }
        else
        {
            m_DicMissionData.Clear();
        }

        // clean skill
        m_nSkillStar = 0;

        // Assigned through the PlayerSkill property. Later Cleans keep the array and replace only
        // its elements.
        if ( playerSkill == null )
            PlayerSkill = new PSkill[(int)SkillSlot.SKILL_COUNT];

        if ( m_SelectedSkill == null )
            m_SelectedSkill = new PSkill[4];

        for ( int i = 0; i < PlayerSkill.Length; i++ )
        {
            PlayerSkill[i] = new PSkill();
        }
        mSkillTraining = null;

        if ( m_SoulUpdate == null )
            m_SoulUpdate = new int[( int )SoulSlot.SOUL_BOOT + 1];

        if ( m_SoulUpdateStar == null )
            m_SoulUpdateStar = new int[( int )SoulSlot.SOUL_BOOT + 1];

        // Only the level array is zeroed. The star values in m_SoulUpdateStar stay as they were.
        for ( int i = 0; i < ( int )SoulSlot.SOUL_BOOT + 1; i++ )
        {
            m_SoulUpdate[i] = 0;
        }

        // 重置VIP免费信息
        int nVIPFreeDataCount = (int)VIPFreeData.EM_COUNT;
        if ( m_VIPActionTimes == null )
            m_VIPActionTimes = new int[nVIPFreeDataCount];

        for ( int i = 0; i < nVIPFreeDataCount; i++ )
            m_VIPActionTimes[i] = 0;

        m_nTodayResetChallengeTime = 0;

        // Read through the getter, which creates the list when it is null, so Clear never sees
        // null.
        TempBackpackItems.Clear();

        InitCopyStatus();

        // The guild dictionaries are built by their field initializers, which run before the
        // constructor body, so InitGuildBuff can clear them even during the first Clean.
        InitGuildBuff();

        m_nArenaRank = 0;

        // -1 means no wing, and WingModelID then returns -1.
        WingID = -1;
    }

    /// <summary>
    /// Returns at once in MODE_NET. Otherwise it sets large level, currency and VIP values and
    /// marks every copy at the current difficulty with level 4, which needs m_SingleCopyStatus to
    /// have been built by Clean.
    /// </summary>
    private void AttrForTest()
    {
        if ( Game.Instance.m_GameMode == GameMode.MODE_NET )
            return;

        Level = 100;
        Gold = 1000000000;
        Gem = 100000000;

        Energy = 50000;
        m_VIPLevel = 10;
        Spirit = 20000000;

        // vip action
        m_VIPActionTimes[(int)VIPFreeData.EM_DAILY_CHALLENGE_RESET] = 0;
        m_VIPActionTimes[(int)VIPFreeData.EM_ARENA_REVENGE] = 0;
        m_VIPActionTimes[(int)VIPFreeData.EM_RESET_FIRE_DRILL] = 0;

        m_VIPActionTimes[(int)VIPFreeData.EM_FIRE_DRILL_SWEEP_1] = 5;
        m_VIPActionTimes[(int)VIPFreeData.EM_FIRE_DRILL_SWEEP_5] = 5;
        m_VIPActionTimes[(int)VIPFreeData.EM_FIRE_DRILL_SWEEP_ALL] = 1;
        m_VIPActionTimes[(int)VIPFreeData.EM_CHALLENGE_BOSS] = 1;

        // copy
        foreach ( int key in m_SingleCopyStatus.Keys )
        {
            m_SingleCopyStatus[key].m_nCopyLevel[CopyManager.MyCopyManager.m_nCurrentDifficulty] = 4;
        }
    }

    public string RoleTitle { get; set; }
    public string RoleName { get; set; }
    public string GuildName { get; set; }

    private long mRoleid;
    public long RoleID { get { return mRoleid; } set { mRoleid = value; } }
    public bool IsMaster { get; set; }
    public int RoleType { get; set; }   // warrior archer magician
    /// <summary>
    /// Notifies onLVChange only when the stored level differs from the new one.
    /// </summary>
    public int Level
    {
        get { return level.Num; }
        set
        {
            if ( level.Num != value )
            {
                level.Num = value;

                if ( onLVChange != null )
                    onLVChange();
            }
        }
    }

    public long Exp { get; set; }
    public int Gold { get; set; }               // 金币
    public int Gem { get; set; }                // 绑金
    public int CourageMedal { get; set; }       // 勇气勋章
    public int InheritCrystal { get; set; }     // 传承结晶, 合击
    public int ArenaPoint { get; set; }         // 竞技场积分
    public int Payment { get; set; }            // 充值金

    /// <summary>
    /// Returns the public nDayPointtime field unchanged.
    /// </summary>
    public int GetDaypointTime()
    {
        return nDayPointtime;
    }

    public int nDayPointtime = 0;
    public DateTime? GamePointTime = null;
    public int GamePoint01 = 0;
    public int GamePoint02 = 0;

    private int mp;
    /// <summary>
    /// Same pattern as HP, but the transformed value is kept in a plain int instead of a SAFEINT.
    /// </summary>
    public int MP
    {
        get
        {
            return m_AttrData.OrigionData( mp );
        }
        set
        {
            if ( mp != m_AttrData.MovedData( value ) )
            {
                mp = m_AttrData.MovedData( value );

                if ( onMpChange != null )
                    onMpChange();
            }
        }
    }

    /// <summary>
    /// Skill slots sit three entries into PlayerSkill, so index 0 returns PlayerSkill[3] and index
    /// 1 returns PlayerSkill[4]. The index is not range-checked.
    /// </summary>
    public PSkill GetSlotSkill(int index)
    {
        return PlayerSkill[ index + 3 ];
    }

    /// <summary>
    /// Linear search that returns the first skill with a matching ID, or null when none matches.
    /// </summary>
    public PSkill GetSkill(Int32 id)
    {
        for ( int i = 0; i < PlayerSkill.Length; i++ )
        {
            if ( PlayerSkill[i].m_nSkillID == id )
            {
                return PlayerSkill[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Overwrites every entry whose ID matches. When no entry matches, nothing happens and the
    /// skill is not added.
    /// </summary>
    public void SetSkill(PSkill skill)
    {
        for ( int i = 0; i < PlayerSkill.Length; i++ )
        {
            if ( PlayerSkill[i].m_nSkillID == skill.m_nSkillID )
            {
                PlayerSkill[i] = skill;
            }
        }
    }

    /// <summary>
    /// Returns the same PSkill references (not copies) for every slot except SKILL_4, in array
    /// order.
    /// </summary>
    public List<PSkill> GetCanUpgradeSkill()
    {
        List<PSkill> x_list = new List<PSkill>();
        for ( int i = 0; i < PlayerSkill.Length; i++ )
        {
            if ( i == (int)SkillSlot.SKILL_4 )//人物进阶技能不能升级
                continue;

            x_list.Add( PlayerSkill[i] );
        }
        return x_list;
    }

    public PSkill[] PlayerSkill
    {
        get { return playerSkill; }
        set { playerSkill = value; }
    }

    /// <summary>
    /// Sends the VIP attribute-change event for the master role on every assignment, even when the
    /// value is unchanged.
    /// </summary>
    public int mVIPLevel
    {
        get { return m_VIPLevel; }
        set
        {
            m_VIPLevel = value;

            if ( IsMaster && Hero.onAttrDataChanged != null )
                Hero.onAttrDataChanged( Hero.E_ATTR_DATA.VIP );
        }
    }

    /// <summary>
    /// Plain storage with no event, unlike mVIPLevel.
    /// </summary>
    public int mVIPRealLevel
    {
        get { return m_VIPRealLevel; }
        set { m_VIPRealLevel = value; }
    }

    public HeroPeerage mHeroPeerage
    {
        get { return m_HeroPeerage; }
    }

    /// <summary>
    /// Finds the peerage whose ID equals the current level, shows the level-up text and marks that
    /// level's awards, then stops at the first match. Awards are stored four per level, so level 2
    /// uses m_nAwards[8] to [11]. Only entries still at 0 change: position 0 becomes 2, the others
    /// become 1, and positions whose reward type is REWARD_BACK are left at 0.
    /// </summary>
    public void NetPeerageLevelUpdate( )
    {
        foreach ( Peerages peer in PeeragesManager.MyPeeragesManager.m_Peerages )
        {
            if ( peer.ID == m_HeroPeerage.m_nLevel )
            {
                string[] x_params = new string[ 1 ];
                x_params[ 0 ] = Localization.instance.Get( peer.Name );
                UIFontEffectManager.AddFontEffect( "PeerageLvUp", x_params, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f, false,false,0,20,20 );
                for ( int i = peer.ID * 4; i < peer.ID * 4 + 4; i++ )
                {
                    if ( m_HeroPeerage.m_nAwards[i] == 0 )
                    {
                        int n = i % 4;
                        // Indexes m_Peerages by peer.ID, which assumes each peerage sits at the
                        // list position equal to its ID.
                        if ( PeeragesManager.MyPeeragesManager.m_Peerages[peer.ID].GetPeerageAwardType( n ) != (int)RewardType.REWARD_BACK )
                        {
                            if ( n == 0 )
                            {
                                m_HeroPeerage.m_nAwards[i] = 2;
                            }
                            else
                            {
                                m_HeroPeerage.m_nAwards[i] = 1;
                            }
                        }
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Raises a font-effect event showing the amount gained, then walks every peerage. Only the one
    /// with ID equal to level + 1 takes the experience. For example, with m_nExp 80, m_nNeedExp 100
    /// and 50 added, m_nExp becomes 30 and the level goes up by one. Without a level-up the sum is
    /// just stored.
    /// </summary>
    public void AddPeerageExp( int nEXP )
    {
        int nExpLeft = nEXP;
        string[] x_param = new string[1];
        x_param[0] = nEXP.ToString();
        object[] param = { "GetPeerageTip", x_param, true };
        Game.Instance.AddNewEvent( GameETypes.UI_ONFONTEFFECT, param );
        
        foreach ( Peerages peer in PeeragesManager.MyPeeragesManager.m_Peerages )
        {
            if ( peer.ID == m_HeroPeerage.m_nLevel + 1 )
            {
                if ( m_HeroPeerage.m_nExp + nExpLeft >= m_HeroPeerage.m_nNeedExp )
                {
                    m_HeroPeerage.m_nExp = m_HeroPeerage.m_nExp + nExpLeft - m_HeroPeerage.m_nNeedExp;
                    m_HeroPeerage.m_nLevel++;
                    string[] x_params = new string[ 1 ];
                    x_params[ 0 ] = Localization.instance.Get( peer.Name );
                    UIFontEffectManager.AddFontEffect( "PeerageLvUp", x_params, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f, false, false, 0, 20, 20 );
                }
                else
                {
                    m_HeroPeerage.m_nExp = m_HeroPeerage.m_nExp + nExpLeft;
                }
                // Zeroing the remainder means no peerage later in the list gets this experience
                // added again.
                nExpLeft = 0;
            }
            // Uses the level as it stands now, so a peerage that just caused a level-up has its
            // awards marked in the same pass, along with all lower levels. Awards are marked the
            // same way as in NetPeerageLevelUpdate.
            if ( peer.ID < m_HeroPeerage.m_nLevel + 1 )
            {
                for ( int i = peer.ID * 4; i < peer.ID * 4 + 4; i++ )
                {
                    if ( m_HeroPeerage.m_nAwards[i] == 0 )
                    {
                        int n = i % 4;
                        if ( PeeragesManager.MyPeeragesManager.m_Peerages[peer.ID].GetPeerageAwardType( n ) != (int)RewardType.REWARD_BACK )
                        {
                            if ( n == 0 )
                            {
                                m_HeroPeerage.m_nAwards[i] = 2;
                            }
                            else
                            {
                                m_HeroPeerage.m_nAwards[i] = 1;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds every equip array with null slots and empties the bag, depository and feather lists
    /// through their getters, which create a list when it is null.
    /// </summary>
    public void ClearItems( )
    {
        // Equipments gets one slot per ItemBase.Slot value below ShortCut. FashionEquipments gets
        // one slot fewer.
        int count = ( int )ItemBase.Slot.ShortCut;
        Equipments = new InvGameItem[count];
        FashionEquipments = new InvGameItem[count - 1];
        EquippedSoulStones = new InvGameItem[m_nEQSoulStoneNum];
        EquippedSeals = new InvGameItem[m_nEQSealNum];
        EquippedFeathers = new InvGameItem[m_nEQFeatherNum];
        m_EquippedPet = null;
        m_Pets = new SinglePet[10];

        count = 6;
        DressingModels = new int[count];

        BackpackItems.Clear();
        DepositoryItems.Clear();
        m_Feathers.Clear();
    }

    #region Wing

    public int WingID = -1;

    /// <summary>
    /// Returns -1 when wing display is off, when WingID is -1 or when itemconfig has no entry for
    /// it. Otherwise it returns that item's eqpartID.
    /// </summary>
    public int WingModelID
    {
        get
        {
            if ( !WingManager.MyWingManager.IsShowWing )
                return -1;
            if ( WingID != -1 && itemconfig.dic.ContainsKey( WingID ) ) // 装备id不为-1
                return ( int )itemconfig.dic[WingID].eqpartID;
            return -1;
        }
    }

    #endregion Wing

    /// <summary>
    /// Maps a slot to Equipments[slot - 1], so a slot value of 1 reads index 0. Slot.None, a null
    /// array or a slot past the end returns null.
    /// </summary>
    public InvGameItem GetEquip(ItemBase.Slot slot)
    {
        if ( slot != ItemBase.Slot.None )
        {
            int nIndex = (int)slot - 1;

            if ( Equipments != null && nIndex < Equipments.Length )
            {
                return Equipments[nIndex];
            }
        }

        return null;
    }

    /// <summary>
    /// Searches Equipments without breaking, so the last match wins. FashionEquipments is searched
    /// only when no regular item matched. Returns null when neither array has the UID.
    /// </summary>
    public InvGameItem GetEquipByGuid( int nGuid )
    {
        InvGameItem item = null;
        for ( int i = 0 ; i < Equipments.Length ; i++ )
        {
            if ( Equipments[i] != null && Equipments[i].ItemUID == nGuid )
                item = Equipments[i];
        }
        if ( item == null )
        {
            for ( int i = 0; i < FashionEquipments.Length; i++ )
            {
                if ( FashionEquipments[i] != null && FashionEquipments[i].ItemUID == nGuid )
                    item = FashionEquipments[i];
            }
        }

        return item;
    }

    #region bag & depository

    public int[] DressingModels
    {
        get; set;
    }

    /// <summary>
    /// These list properties create an empty list on first read, so assigning null and reading
    /// again gives a fresh empty list rather than null.
    /// </summary>
    public List<InvGameItem> BackpackItems
    {
        get
        {
            if ( mBackpackItems == null )
            {
                mBackpackItems = new List<InvGameItem>();
            }

            return mBackpackItems;
        }

        set
        {
            mBackpackItems = value;
        }
    }

    public List<InvGameItem> m_Feathers
    {
        get
        {
            if ( mFeathers == null )
            {
                mFeathers = new List<InvGameItem>();
            }

            return mFeathers;
        }

        set
        {
            mFeathers = value;
        }
    }

    /// <summary>
    /// Public backing list for m_PetSkillItems. It can be set to null and is rebuilt on the next
    /// read through the property.
    /// </summary>
    public List<InvGameItem> mPetSkillItems = new List<InvGameItem>();

    public List<InvGameItem> m_PetSkillItems
    {
        get
        {
            if ( mPetSkillItems == null )
            {
                mPetSkillItems = new List<InvGameItem>();
            }

            return mPetSkillItems;
        }

        set
        {
            mPetSkillItems = value;
        }
    }

    public List<InvGameItem> TempBackpackItems
    {
        get
        {
            if ( mTempBackpackItems == null )
            {
                mTempBackpackItems = new List<InvGameItem>();
            }

            return mTempBackpackItems;
        }

        set
        {
            mTempBackpackItems = value;
        }
    }

    public List<InvGameItem> DepositoryItems
    {
        get
        {
            if ( mDepositoryItems == null )
            {
                mDepositoryItems = new List<InvGameItem>();
            }

            return mDepositoryItems;
        }

        set
        {
            mDepositoryItems = value;
        }
    }

    public List<InvGameItem> SoulStones
    {
        get
        {
            if ( mSoulStones == null )
            {
                mSoulStones = new List<InvGameItem>();
            }

            return mSoulStones;
        }

        set
        {
            mSoulStones = value;
        }
    }

    public List<InvGameItem> SealItems
    {
        get
        {
            if ( mSealItems == null )
            {
                mSealItems = new List<InvGameItem>();
            }

            return mSealItems;
        }

        set
        {
            mSealItems = value;
        }
    }

    public int missionMaxLmt = 25;
    #endregion

    public InvGameItem ShortCutItem
    {
        get
        {
            return mShortCutItem;
        }

        set
        {
            mShortCutItem = value;
        }
    }

    // mission
    public int currMission {
        get {
            return mCurMissId;
        }
        // Assigning 0 writes a log line with the role name. The attribute-change MISSION event
        // fires on any actual change, without the IsMaster check used by mVIPLevel.
        set {
            if ( value == 0 )
            {
                UTools.__LogInfo( " currmission ==== " + RoleName );
            }
            if ( mCurMissId != value ) {

                mCurMissId = value;

                if ( Hero.onAttrDataChanged != null )
                    Hero.onAttrDataChanged( Hero.E_ATTR_DATA.MISSION );
            }
        }
    }

    /// <summary>
    /// On a miss, data is set to null and the method returns false.
    /// </summary>
    public bool FindMissionByID(Int32 id, out MissionData data)
    {
        if ( m_DicMissionData.ContainsKey( id ) )
        {
            data = m_DicMissionData[id];
            return true;
        }
        data = null;
        return false;
    }

    public bool FindMissionByID( Int32 id )
    {
        if ( m_DicMissionData.ContainsKey( id ) )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ignores null, and ignores any ID already stored, so the first entry for an ID wins. Use
    /// updateCurrMissionByData to replace an entry.
    /// </summary>
    public void AddMission(MissionData data)
    {
        if ( data == null )
            return;

        if ( !m_DicMissionData.ContainsKey( data.nMissionID ) )
        {
            UTools.__LogInfo( "****Addmission = " + data.nMissionID.ToString() + ";status=" + data.nStatus.ToString() );
            m_DicMissionData.Add( data.nMissionID, data );
        }
    }

    public void DelMission(Int32 id)
    {
        if ( m_DicMissionData.ContainsKey( id ) )
        {
            m_DicMissionData.Remove( id );
        }
    }

    public int getCurrMission()
    {
        return currMission;
    }

    //update to next stage...
    public void updateCurrMission(int missionId)
    {
        // Goes through the currMission setter, so the MISSION event fires when the ID changes.
        currMission = missionId;
    }

    /// <summary>
    /// Makes the mission current, then inserts it or overwrites the stored entry with the same ID.
    /// Null input is ignored.
    /// </summary>
    public void updateCurrMissionByData( MissionData data )
    {
        if ( data == null )
            return;

        if ( m_DicMissionData.ContainsKey( data.nMissionID ) ) {

            currMission = data.nMissionID;
            m_DicMissionData[data.nMissionID] = data;

        } else {

            currMission = data.nMissionID;
            m_DicMissionData.Add( data.nMissionID, data );
        }

    }

    public bool IsMissionEmpty() {
        return m_DicMissionData.Count <= 0;
    }

    public int[] mSoulUpdate
    {
        get
        {
            return m_SoulUpdate;
        }
        set
        {
            m_SoulUpdate = value;
        }
    }

    public int[] mSoulUpdateStar
    {
        get
        {
            return m_SoulUpdateStar;
        }
        set
        {
            m_SoulUpdateStar = value;
        }
    }


    /// <summary>
    /// Returns a six-digit RRGGBB hex string for each of the seven soul slots, and a fallback
    /// string for any other value. GetSoulColor below uses the same six digits with alpha FF
    /// appended.
    /// </summary>
    public string GetSoulColorStr( SoulSlot slot )
    {
        switch ( slot )
        {
            case SoulSlot.SOUL_WEAPON:
                return "ff0000";
            case SoulSlot.SOUL_HELMET:
                return "5d68ff";
            case SoulSlot.SOUL_SHOULDER:
                return "fe00f5";
            case SoulSlot.SOUL_BODY:
                return "00ffea";
            case SoulSlot.SOUL_GLOVE:
                return "fe9b00";
            case SoulSlot.SOUL_BELT:
                return "42ff00";
            case SoulSlot.SOUL_BOOT:
                return "ffea01";
        }

        return "df0303";
    }

    /// <summary>
    /// Each constant is packed as RRGGBBAA with full alpha and converted by NGUIMath.HexToColor.
    /// </summary>
    public Color GetSoulColor( SoulSlot slot )
    {
        switch ( slot )
        {
            case SoulSlot.SOUL_WEAPON:
                return NGUIMath.HexToColor( 0xFF0000FF );
            case SoulSlot.SOUL_HELMET:
                return NGUIMath.HexToColor( 0x5D68FFFF );
            case SoulSlot.SOUL_SHOULDER:
                return NGUIMath.HexToColor( 0xFE00F5FF );
            case SoulSlot.SOUL_BODY:
                return NGUIMath.HexToColor( 0x00FFEAFF );
            case SoulSlot.SOUL_GLOVE:
                return NGUIMath.HexToColor( 0xFE9B00FF );
            case SoulSlot.SOUL_BELT:
                return NGUIMath.HexToColor( 0x42FF00FF );
            case SoulSlot.SOUL_BOOT:
                return NGUIMath.HexToColor( 0xFFEA01FF );
        }

        return NGUIMath.HexToColor( 0xDF0303FF );
    }

    /// <summary>
    /// Returns -1 once the next level would pass 100, that is, at level 100 or above. Otherwise it
    /// evaluates the cubic A·x³ + B·x² + C·x + D, using coefficients 0 to 3 below level 21 and 4 to
    /// 7 from 21 on, and scales the result by the slot's multiplier.
    /// </summary>
    public int GetSoulUpdateCost( SoulSlot slot )
    {
        if ( m_SoulUpdate[(int)slot] + 1 > 100 )
            return -1;

        float fvalue = m_SoulUpdate[( int )slot];
        float A, B, C, D;

        if ( fvalue < 21 )
        {
            A = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_SoulUpdate_Cost,0);
            B = SceneDefine.instance.DefineCoefficients( GameDefineNum.GameDefine_SoulUpdate_Cost, 1 );
            C = SceneDefine.instance.DefineCoefficients( GameDefineNum.GameDefine_SoulUpdate_Cost, 2 );
            D = SceneDefine.instance.DefineCoefficients( GameDefineNum.GameDefine_SoulUpdate_Cost, 3 );
        }
        else
        {
            A = SceneDefine.instance.DefineCoefficients( GameDefineNum.GameDefine_SoulUpdate_Cost, 4 );
            B = SceneDefine.instance.DefineCoefficients( GameDefineNum.GameDefine_SoulUpdate_Cost, 5 );
            C = SceneDefine.instance.DefineCoefficients( GameDefineNum.GameDefine_SoulUpdate_Cost, 6 );
            D = SceneDefine.instance.DefineCoefficients( GameDefineNum.GameDefine_SoulUpdate_Cost, 7 );
        }

        // The cubic is evaluated at level + 10, so level 0 is priced at x = 10.
        fvalue += 10;

        float chi = A * fvalue * fvalue * fvalue + B * fvalue * fvalue + C * fvalue + D;
        chi *= SceneDefine.instance.DefineCoefficients( GameDefineNum.GameDefine_SoulUpdate_Num, (int)slot );
        // Truncates, then rounds down to a whole hundred. For example, 12345.6 becomes 12345, then
        // 123, then 12300.
        return ( (int)chi / 100 ) * 100;
    }

    /// <summary>
    /// Maps each soul slot to its equipment slot. Any other value gives Slot.None.
    /// </summary>
    public ItemBase.Slot GetSlotbySoulSlot( SoulSlot slot )
    {
        switch ( slot )
        {
            case SoulSlot.SOUL_WEAPON:
                return ItemBase.Slot.Weapon;
            case SoulSlot.SOUL_HELMET:
                return ItemBase.Slot.Head;
            case SoulSlot.SOUL_SHOULDER:
                return ItemBase.Slot.Shoulder;
            case SoulSlot.SOUL_BODY:
                return ItemBase.Slot.Body;
            case SoulSlot.SOUL_GLOVE:
                return ItemBase.Slot.Hands;
            case SoulSlot.SOUL_BELT:
                return ItemBase.Slot.Belt;
            case SoulSlot.SOUL_BOOT:
                return ItemBase.Slot.Shoes;
        }

        return ItemBase.Slot.None;
    }

    /// <summary>
    /// True while the slot's soul level is at most the role level, the same limit SoulUpdate
    /// enforces.
    /// </summary>
    public bool IsCanUpdateSoulEQ( SoulSlot slot )
    {
        int soulLv = m_SoulUpdate[(int)slot];

        return soulLv <= this.Level;
    }

    /// <summary>
    /// Checks run in order: soul level against role level, the cost cap, then gold. Each failure
    /// clears SoulManager's auto-updating flag and returns false. In network mode nothing changes
    /// locally: a request with code 2 and the slot goes out, and an hourglass is shown unless
    /// auto-updating is on. In local mode the upgrade is applied here. True means the request was
    /// sent or the change applied.
    /// </summary>
    public bool SoulUpdate( SoulSlot slot )
    {
        if ( m_SoulUpdate[(int)slot] > this.Level )
        {
            UIFontEffectManager.AddFontEffect( "SoulLvUpFail_Level" );
            
            if ( SoulManager.MySoulManager.m_bIsAutoUpdating )
                SoulManager.MySoulManager.m_bIsAutoUpdating = false;

            return false;
        }

        int cost = GetSoulUpdateCost( slot );
        if ( cost < 0 )
        {
            if ( SoulManager.MySoulManager.m_bIsAutoUpdating )
                SoulManager.MySoulManager.m_bIsAutoUpdating = false;

            return false;
        }
        if ( cost > Gold )
        {
            UIFontEffectManager.AddFontEffect( "SoulLvUpFail_Money" );
            
            ExchangeManager.MyExchangeManager.OnGoldLack( );
            
            if ( SoulManager.MySoulManager.m_bIsAutoUpdating )
                SoulManager.MySoulManager.m_bIsAutoUpdating = false;

            return false;
        }

        if ( Game.Instance.m_GameMode == GameMode.MODE_NET )
        {
            NetLogic.Instance.CostMoneyAndOther( 2, (int)slot);

            if ( !SoulManager.MySoulManager.m_bIsAutoUpdating )
                GlobalTools.Instance.onShaLou( true );
        }
        else
        {
            // The local path raises the level before deducting gold, then recomputes attributes
            // through Hero.MyHero rather than through this instance.
            m_SoulUpdate[(int)slot]++;

            Hero.MyHero.Gold -= cost;

            Hero.MyHero.UpdateAttrData();

            UIFontEffectManager.AddFontEffect( "SoulLvUpSuccess" );
        }

        if ( onSoulUpdate != null)
            onSoulUpdate();

        return true;
    }

    /// <summary>
    /// Returns the current bonus and the next-level bonus. The current one is 5 per soul level plus
    /// 1 per star, so level 4 with 2 stars gives 22, next 27. Levels up to 20 add 5 for the next
    /// level, levels 21 to 99 add 1, and 100 or above report -1.
    /// </summary>
    public int[] SoulEffect( SoulSlot slot )
    {
        int [] rtnValue = new int[2];
        
        int perV = m_SoulUpdate[(int)slot] * 5 + mSoulUpdateStar[(int)slot] * 1;

        int nextPerV = 0;

        if ( m_SoulUpdate[(int)slot] < 21 )
        {
            nextPerV = perV + 5;
        }
        else
            if ( m_SoulUpdate[(int)slot] > 20 && m_SoulUpdate[(int)slot] < 100 )
            {
                nextPerV = perV + 1;
            }
            else
            {
                nextPerV = -1;
            }


        rtnValue[0] = perV;
        rtnValue[1] = nextPerV;

        return rtnValue;
    }

    /// <summary>
    /// Computes the same pair with the same branches as SoulEffect.
    /// </summary>
    public int[] SoulEffectOnEquip( SoulSlot slot )
    {
        int [] rtnValue = new int[2];
        
        int perV = m_SoulUpdate[(int)slot] * 5 + mSoulUpdateStar[(int)slot] * 1;
        int nextPerV = 0;

        if ( m_SoulUpdate[(int)slot] < 21 )
        {
            nextPerV = perV + 5;
        }
        else
            if ( m_SoulUpdate[(int)slot] > 20 && m_SoulUpdate[(int)slot] < 100 )
            {
                nextPerV = perV + 1;
            }
            else
            {
                nextPerV = -1;
            }


        rtnValue[0] = perV;
        rtnValue[1] = nextPerV;

        return rtnValue;
    }

    #region copy
    /// <summary>
    /// Builds a new dictionary each time, keyed by each config entry's m_nCopyID. Two entries with
    /// the same copy ID would make Dictionary.Add throw ArgumentException.
    /// </summary>
    private void InitCopyStatus( )
    {
        m_SingleCopyStatus = new Dictionary<Int32, CopyStatus>();
        foreach ( Int32 key in CopyConfig.dic.Keys )
        {
            m_SingleCopyStatus.Add(CopyConfig.dic[key].m_nCopyID, new CopyStatus( CopyConfig.dic[key].m_nCopyID ));
        }
    }
    #endregion

    #region guild
    /// <summary>
    /// Clears and refills the guild dictionaries from config. Skills of type 1 go to
    /// m_GuildTrainning, type 2 to m_GuildOpenSkill, and any other type is skipped. Each
    /// GuildTitleConfig key gets a fresh GuildTitle. m_GuildCurrentTitle is not touched.
    /// </summary>
    public void InitGuildBuff( )
    {
        m_GuildOpenSkill.Clear();
        m_GuildTrainning.Clear();
        //主动技能 人物独立

        foreach ( int key in GuildSkillConfig.dic.Keys )
        {
            if ( GuildSkillConfig.dic[key].SkillType == 1 )
            {
                GuildPersonalSkill x_skill = new GuildPersonalSkill();
                x_skill.id = key;
                m_GuildTrainning.Add( key, x_skill );
            }
            else
                if ( GuildSkillConfig.dic[key].SkillType == 2 )
                {
                    GuildPersonalSkill x_skill = new GuildPersonalSkill();
                    x_skill.id = key;
                    m_GuildOpenSkill.Add( key, x_skill );
                }
        }

        m_GuildTitle.Clear();

        //头衔 每个帮派对应不同的效果

        foreach ( int key in GuildTitleConfig.dic.Keys )
        {
            GuildTitle x_title = new GuildTitle();
            x_title.id = key;
            m_GuildTitle.Add( key, x_title );
        }
    }

    public Dictionary<int, GuildTitle> m_GuildCurrentTitle = new Dictionary<int, GuildTitle>();

    public Dictionary<int, GuildPersonalSkill> m_GuildTrainning = new Dictionary<int, GuildPersonalSkill>();      //自己的帮派战场技能


    public Dictionary<int, GuildPersonalSkill> m_GuildOpenSkill = new Dictionary<int, GuildPersonalSkill>();     //开放技能
    public Dictionary<int, GuildTitle> m_GuildTitle = new Dictionary<int, GuildTitle>();                      //帮派头衔

    #endregion

    /// <summary>
    /// For the master role, sums weighted UI attributes into one score. For example, damage 1000
    /// adds 2250 and life 10000 adds 1125. Other roles get 0. It shares m_nLastFightPower with
    /// mFightPower, so calling one right after the other leaves the second seeing no change.
    /// </summary>
    public int GetMyFP()
    {
        if ( IsMaster )
        {
            float x_fAtk = 0;

            x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_DAMAGE, false ) * 2.25f;
            x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_ARMOR_CLASS, false ) * 1.8f;
            x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_COLD_RES, false ) * 0.45f;
            x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_FIRE_RES, false ) * 0.45f;
            x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_LIGHT_RES, false ) * 0.45f;
            x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_POISON_RES, false ) * 0.45f;
            x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_LIFE, false ) * 0.1125f;
            x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_DODGE, false ) * 1.2f;
            x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_CRI_CLASS, false ) * 1.2f;
            x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_COLD_ATK, false ) * 0.5f;
            x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_FIRE_ATK, false ) * 0.5f;
            x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_LIGHT_ATK, false ) * 0.5f;
            x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_POISON_ATK, false ) * 0.5f;

            if ( ( int )x_fAtk != m_nLastFightPower )
            {
                // The first score after the baseline is 0 is only stored, with no pop-up. Later,
                // only increases show the gain.
                if ( ( int )x_fAtk > m_nLastFightPower && m_nLastFightPower != 0 )
                {
                    string[] x_params = new string[ 2 ];
                    x_params[ 0 ] = m_nLastFightPower.ToString();
                    x_params[ 1 ] = ( ( int )x_fAtk - m_nLastFightPower ).ToString();
                    UIFontEffectManager.AddFontEffect( "FightPowerUp", x_params, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f, true, true, 0, 24.0f, 24.0f );
                }
                m_nLastFightPower = ( int )x_fAtk;
            }

            return ( int )x_fAtk;
        }

        return 0;
    }

    /// <summary>
    /// Uses the same weights as GetMyFP. For the master role, a change can also send
    /// GetPlugInReward requests, and both checks may send one in the same call. Reading the getter
    /// updates m_nLastFightPower, so it has side effects. Other roles return the value stored
    /// through the setter.
    /// </summary>
    public int mFightPower
    {
        get
        {
            if ( IsMaster )
            {
                float x_fAtk = 0;

                x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_DAMAGE, false ) * 2.25f;
                x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_ARMOR_CLASS, false ) * 1.8f;
                x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_COLD_RES, false ) * 0.45f;
                x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_FIRE_RES, false ) * 0.45f;
                x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_LIGHT_RES, false ) * 0.45f;
                x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_POISON_RES, false ) * 0.45f;
                x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_LIFE, false ) * 0.1125f;
                x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_DODGE, false ) * 1.2f;
                x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_CRI_CLASS, false ) * 1.2f;
                x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_COLD_ATK, false ) * 0.5f;
                x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_FIRE_ATK, false ) * 0.5f;
                x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_LIGHT_ATK, false ) * 0.5f;
                x_fAtk += m_AttrData.GetUIAttr( AttrForUI.UI_POISON_ATK, false ) * 0.5f;

                if ( ( int )x_fAtk != m_nLastFightPower )
                {
                    if ( ( int )x_fAtk > m_nLastFightPower && m_nLastFightPower != 0 )
                    {
                        string[] x_params = new string[ 2 ];
                        x_params[ 0 ] = m_nLastFightPower.ToString();
                        x_params[ 1 ] = ( ( int )x_fAtk - m_nLastFightPower ).ToString();
                        UIFontEffectManager.AddFontEffect( "FightPowerUp", x_params, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f, true, true, 0, 24.0f, 24.0f );
                    }

                    if ( Hero.MyHero.myRoleData.PlayerInitOK )
                    {
                        int nClickInterval = ( int )SceneDefine.instance.DefineCoefficients( GameDefineNum.GameDefine_Power_Check, 0 );
                        if ( nClickInterval > 0 )
                        {
                            // The difference is taken before the baseline is updated. When the
                            // baseline is 0, the whole score counts as the increase.
                            if ( ( ( int )x_fAtk - m_nLastFightPower ) > nClickInterval )
                            {
                                if ( Game.Instance.NetWorkOk() )
                                {
                                    NetLogic.Instance.GetPlugInReward( CopyManager.MyCopyManager.m_nCurrentCopyID, (int)x_fAtk );
                                }
                            }
                        }
                    }

                    // The threshold index grows by one for every ten role levels. For example,
                    // Level 35 reads coefficient 4.
                    int nPowValue = (int)SceneDefine.instance.DefineCoefficients( GameDefineNum.GameDefine_Power_Check, Hero.MyHero.Level / 10 + 1 );
                    if ( ( int )x_fAtk >= nPowValue )
                    {
                        if ( Game.Instance.NetWorkOk() )
                        {
                            NetLogic.Instance.GetPlugInReward( CopyManager.MyCopyManager.m_nCurrentCopyID, (int)x_fAtk );
                        }
                    }
                    m_nLastFightPower = (int)x_fAtk;
                }

                return (int)x_fAtk;
            }
            else
            {
                return m_OtherPlayerPower;
            }
        }
        // Ignored for the master role, whose score is always computed.
        set
        {
            if ( !IsMaster )
            {
                m_OtherPlayerPower = value;
            }
        }
    }

    #region 天赋属性

    /// <summary>
    /// Each position in mSkillTraining is a training ID, and the config row at that ID decides
    /// whether it feeds the requested attribute.
    /// </summary>
    public int GetTrainningAttrData( ItemAddAttr nIndex )
    {
        int nValue = 0;

        if ( mSkillTraining != null )
        {
            for ( int i = 0; i < mSkillTraining.Length; i++ )
            {
                if ( SkillTraining.dic[i].AttrIndex == ( int )nIndex )
                {
                    nValue += GetSkillTrainingNum( i );
                }
            }
        }

        return nValue;
    }
    #endregion

    #region 装备属性

    /// <summary>
    /// Sums the attribute over all non-null regular equipment. Fashion items are not included.
    /// </summary>
    public int GetEquipAttrData( ItemAddAttr nIndex )
    {
        int nValue = 0;

        if ( Equipments != null )
        {
            for ( int i = 0; i < Equipments.Length; i++ )
            {
                if ( Equipments[i] != null )
                {
                    nValue += Equipments[i].GetAttrData( nIndex );
                }
            }
        }

        return nValue;
    }

    public int GetEquipBaseAttrData( ItemAddAttr nIndex )
    {
        int nValue = 0;
        if ( Equipments != null )
        {
            for ( int i = 0; i < Equipments.Length; i++ )
            {
                if ( Equipments[i] != null )
                {
                    // Passes the soul level and star arrays so each item can work them into its
                    // base value.
                    nValue += Equipments[i].GetBaseAttrData( nIndex, m_SoulUpdate, m_SoulUpdateStar );
                }
            }
        }
        return nValue;
    }

    #endregion

    #region 职业天赋
    //天赋技能属性

    public int GetSkillTrainingNum( int ID )
    {
        // Returns 0 when the trained level is 0 or below, or above the role's Level. Otherwise it
        // evaluates a·x² + b·x + c and applies the class coefficient. For example, a=1, b=2, c=3
        // at level 4 gives 27, and a coefficient of 1.5 gives 40.5, truncated to 40. Unknown
        // RoleType values are left unscaled.
        float fLv = mSkillTraining[ID];
        
        if ( fLv <= 0 || fLv > Level )
        {
            return 0;
        }
        //公式 Ax²+Bx+C
        float a = SkillTraining.dic[ID].NumA;
        float b = SkillTraining.dic[ID].NumB;
        float c = SkillTraining.dic[ID].NumC;
        float num = a * fLv * fLv + b * fLv + c;

        switch ( RoleType )
        {
            case 1:
                num *= SkillTraining.dic[ID].CoefWorrior;
                break;
            case 2:
                num *= SkillTraining.dic[ID].CoefArcher;
                break;
            case 3:
                num *= SkillTraining.dic[ID].CoefMage;
                break;
        }

        return ( int )num;
    }

    public int GetPeerageData( ItemAddAttr nIndex )
    {
        int nValue = 0;

        // A negative peerage level contributes nothing. Otherwise m_Peerages is indexed directly
        // by the level.
        if ( mHeroPeerage != null && mHeroPeerage.m_nLevel >= 0 )
            nValue = PeeragesManager.MyPeeragesManager.m_Peerages[mHeroPeerage.m_nLevel].GetAttrData( nIndex );

        return nValue;
    }

    #endregion

    #region 天翼

    #region 单条新增属性

    /// <summary>
    /// Pairs AttrType[i] with AttrNum[i] for the current wing, taking the count from AttrNum.
    /// Returns an empty list when WingConfig has no entry for WingID.
    /// </summary>
    public List<ExtraAttr> WingAttr()
    {
        List<ExtraAttr> tempList = new List<ExtraAttr>( );
        if ( WingConfig.dic.ContainsKey( WingID ) )
        {
            for ( int i = 0; i < WingConfig.dic[WingID].AttrNum.Length; i++ )
            {
                ExtraAttr tempAttr = new ExtraAttr( );
                int attrTempType = WingConfig.dic[WingID].AttrType[i];
                tempAttr.m_Index = ( ItemAddAttr )attrTempType;
                tempAttr.m_Attr = WingConfig.dic[WingID].AttrNum[i];
                tempList.Add( tempAttr );
            }
        }
        return tempList;
    }

    /// <summary>
    /// 单条新增属性
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public int GetWingAttrData( ItemAddAttr nIndex )
    {
        // Adds up every wing entry whose attribute matches, so repeated entries are summed.
        int nValue = 0;

        List<ExtraAttr> tempList = WingAttr();
        if ( tempList != null )
        {
            foreach ( ExtraAttr attr in tempList )
            {
                if ( attr.m_Index == nIndex )
                {
                    nValue += attr.m_Attr;
                }
            }
        }
        return nValue;
    }

    #endregion

    #endregion

    #region 装备附加属性（宝石）

    /// <summary>
    /// 装备强化附加属性
    /// </summary>
    /// <returns></returns>
    public List<GemAttr> m_zhuijiaAttr( )
    {
        // Every OrnamentsSuit tier whose StrengthenLV is at most the total jewelry upgrade level
        // contributes, so tiers stack. A tier's second attribute is added only when its type is
        // not -1.
        List<GemAttr> x_list = new List<GemAttr> ();
        int lv = jewelrysTotalLV();
        foreach ( KeyValuePair<int, OrnamentsSuit> attr in OrnamentsSuit.dic )
        {
            if ( attr.Value.StrengthenLV <= lv ) 
            {
                GemAttr addAttr = new GemAttr( );
                addAttr.m_Index = ( ItemAddAttr )attr.Value.AttributeType1;
                addAttr.m_Attr = attr.Value.Numerical1;
                x_list.Add( addAttr );
                if ( attr.Value.AttributeType2 != -1 )
                {
                    GemAttr addAttr2 = new GemAttr();
                    addAttr2.m_Index = (ItemAddAttr)attr.Value.AttributeType2;
                    addAttr2.m_Attr = attr.Value.Numerical2;
                    x_list.Add( addAttr2 );
                }
            }
        }

        return x_list;
    }

    /// <summary>
    /// 获取饰品Jewelry属性， 相加后平均饰品的建议
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public int GetJewelryAttrData( ItemAddAttr nIndex )
    {
        // Sums the matching tier values, then divides by the count of non-null Equipments across
        // all slots, not only jewelry. For example, 25 with 4 items equipped gives 6 by integer
        // division. With nothing equipped, the undivided sum is returned.
        int nValue = 0;
        //当前装备（饰品相关）强化附加属性
        List<GemAttr> bListGete = m_zhuijiaAttr();//宝石
        if ( bListGete != null )
        {
            foreach ( GemAttr attr in bListGete )
            {
                if ( attr.m_Index == nIndex )
                {
                    nValue += (int)attr.m_Attr;
                }
            }
        }

        int nCount = 0;
        //饰品强化角色属性作为一个总体参数，最终类型值取总和后平均，可保证角色属性须随饰品装备或解除而同步变化
        for ( int i = 0; i < Equipments.Length; i++ )
        {
            if ( Equipments[i] != null )
            {
                nCount++;
            }
        }
        if ( nCount <= 0 )
        {
            return nValue;
        }
        else
        {
            return nValue / nCount;
        }
    }

    #endregion

    #region 公会总言 公会技能

    /// <summary>
    /// -- 自己 --
    /// 帮派训练， 帮派战场建立好以后，取得的主动技能， 加上属性
    /// </summary>
    /// <returns></returns>
    public List<ExtraAttr> GuildPersonalAttr( )
    {
        // Adds one entry for every skill in m_GuildTrainning, each with its AttrType and AttrNum
        // as stored.
        List<ExtraAttr> x_list = new List<ExtraAttr>();
        if ( m_GuildTrainning != null )
        {
            foreach ( int key in m_GuildTrainning.Keys )
            {
                ExtraAttr x_attr = new ExtraAttr();
                x_attr.m_Index = ( ItemAddAttr )( m_GuildTrainning[key].AttrType );
                x_attr.m_Attr = m_GuildTrainning[key].AttrNum;
                x_list.Add( x_attr );
            }
        }

        return x_list;
    }

    public int GetGuildPersonalAttrData( ItemAddAttr nIndex )
    {
        // Sums AttrNum over the guild training entries whose type matches.
        int nValue = 0;

        List<ExtraAttr> tempList = GuildPersonalAttr();
        if ( tempList != null )
        {
            foreach ( ExtraAttr attr in tempList )
            {
                if ( attr.m_Index == nIndex )
                {
                    nValue += attr.m_Attr;
                }
            }
        }
        return nValue;
    }

    #endregion

    #region 套装属性

    /// <summary>
    /// Groups fashion items by baseItem.Broadcast, which serves as the suit type. Each group is
    /// counted from its first slot, and param keeps later members from starting a group of their
    /// own. Every threshold the count reaches adds its bonus, so with thresholds {2, 4}, three
    /// pieces earn only the first. SetConfig must hold every suit type as a key, or the lookup
    /// throws KeyNotFoundException.
    /// </summary>
    public List<ExtraAttr> SetAttr( )
    {
        List<ExtraAttr> x_list = new List<ExtraAttr>();

        int nSuitNum = 0;
        int nSuitType = 0;
        List<int> param = new List<int>();//已计入套装统计的部位

        for ( int i = 0; i < FashionEquipments.Length; i++ )
        {
            if ( param.Contains( i ) || FashionEquipments[i] == null )	//装备为空或已计入套装统计则跳过
                continue;

            nSuitNum = 1;
            nSuitType = (int)FashionEquipments[i].baseItem.Broadcast;
            for ( int j = i + 1; j < FashionEquipments.Length; j++ )
            {
                if ( FashionEquipments[j] == null )
                    continue;
                if ( nSuitType == ( int )FashionEquipments[j].baseItem.Broadcast )
                {
                    nSuitNum++;
                    param.Add( j );
                }
            }

            for ( int k = 0; k < SetConfig.dic[nSuitType].EquipAttrNum.Length; k++ ) //限制条件
            {
                if ( nSuitNum >= SetConfig.dic[nSuitType].EquipAttrNum[k] )
                {
                    ExtraAttr x_attr = new ExtraAttr();
                    x_attr.m_Index = (ItemAddAttr)SetConfig.dic[nSuitType].AttrType[k];
                    x_attr.m_Attr = SetConfig.dic[nSuitType].AttrNum[k];
                    x_list.Add( x_attr );
                }
            }
        }

        return x_list;
    }

    public int GetSetAttrData( ItemAddAttr nIndex )
    {
        // Sums every set bonus whose attribute matches the requested index.
        int nValue = 0;

        List<ExtraAttr> tempList = SetAttr();
        if ( tempList != null )
        {
            foreach ( ExtraAttr attr in tempList )
            {
                if ( attr.m_Index == nIndex )
                {
                    nValue += attr.m_Attr;
                }
            }

        }
        return nValue;
    }

    #endregion

    #region 计算饰品总共强化

    //计算饰品总共强化
    public int jewelrysTotalLV( )
    {
        // Adds the upgrade levels of Equipments[7], [8] and [9] and returns 0 when the array is
        // null. The array must hold at least ten slots.
        int totalLv = 0;
        if ( Equipments == null )
        {
            return 0;
        }

        if ( Equipments[7] != null )	//项链
        {
            totalLv += Equipments[7].m_nItemUpgradeLevel;
        }
        if ( Equipments[8] != null ) //戒指
        {
            totalLv += Equipments[8].m_nItemUpgradeLevel;
        }
        if ( Equipments[9] != null )
        {
            totalLv += Equipments[9].m_nItemUpgradeLevel;
        }
        return totalLv;
    }

    #endregion
}

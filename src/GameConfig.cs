/// <summary>
/// Runs the one-time loading of game data. Start calls Init at most once per isInit cycle. Init
/// initializes several manager singletons, builds the item, drop, action and mission databases, and
/// loads the static config tables that other classes read through their dic members. The database
/// properties return null until Init has run. FashionManager.InitSet reads SetConfig.dic and
/// GambleManager.UpdateItem reads GambleConfig.dic, so both rely on Start having run first.
/// </summary>
public class GameConfig
{
    /// <summary>
    /// Static, so the guard holds across instances. Start sets it only after Init returns, and
    /// DestroyInstance clears it.
    /// </summary>
    public static bool isInit = false;
    #region instance

    private static GameConfig mInstance = null;
    public static GameConfig Instance
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }


    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new GameConfig();
        }
    }
    /// <summary>
    /// Drops only this instance and the flag. The loaded tables and the manager singletons
    /// initialized by Init are left as they are.
    /// </summary>
    public static void DestroyInstance()
    {
        mInstance = null;
        isInit = false;
    }

    #endregion

    /// <summary>
    /// Assigned in Init; null before it runs.
    /// </summary>
    private ItemDatabase mItemDatabase;
    private ItemExAttrManager m_ItemExAttrManager;
    private IconSet mIconSet;
    private ItemDropManager m_DropMgr;
    private BuffDatabase m_BuffDatabase;
    private ActionDatabase m_ActionDatabase;
    private MissionInfoTable m_MissionInfoTable;

    public ItemExAttrManager ItemExAttr
    {
        get
        {
            return m_ItemExAttrManager;
        }
    }

    public ItemDatabase ItemDatabase
    {
        get
        {
            return mItemDatabase;
        }
    }

    public IconSet IconSet
    {
        get
        {
            return mIconSet;
        }
    }

    public ItemDropManager DropMgr
    {
        get
        {
            return m_DropMgr;
        }
    }

    public BuffDatabase BuffDB
    {
        get
        {
            return m_BuffDatabase;
        }
    }

    public ActionDatabase ActionDB
    {
        get
        {
            return m_ActionDatabase;
        }
    }

    public MissionInfoTable MissinTable
    {
        get
        {
            return m_MissionInfoTable;
        }
    }

    /// <summary>
    /// isInit is static and DestroyInstance clears it, so a new instance after destruction
    /// runs Init again and fills its database fields.
    /// </summary>
    public void Start()
    {
        if (!isInit)
        {
            Init();
            isInit = true;
        }
    }

    /// <summary>
    /// Calls run strictly in sequence with no error handling. An exception in any loader stops all
    /// the calls after it, and Start then leaves isInit false, so the next Start retries from the
    /// beginning.
    /// </summary>
    void Init()
    {
        MusicConfig.load();
        CopyManager.MyCopyManager.InitCopy();
        AssistantManager.MyAssistantManager.Init();
        ActivityManager.MyActivityManager.Init();
        ChestManager.MyChestManager.Init();
        GuildPKManager.CreateInstance();
        ItemUpgradeManager.MyItemUpgradeManager.Init();
        RoleAttrDatabase.Instance.Init();        
        PayGiftManager.MyPayGiftManager.Init();
        PetManager.MyPetManager.Init();
        DailyRegisterManager.MyManager.Init();

        // Each database is constructed and then initialized immediately, before the static tables
        // below are loaded.
        mItemDatabase = new ItemDatabase();
        mItemDatabase.Init();
        m_ItemExAttrManager = new ItemExAttrManager();
        m_ItemExAttrManager.Init();
        
        SkillManager.MySkill.Init();        
        // Only constructed here; its Init call comes much later, after most tables have loaded.
        mIconSet = new IconSet();
        m_DropMgr = new ItemDropManager();
        m_DropMgr.Init();

        // 角色动作数据库
        m_ActionDatabase = new ActionDatabase();
        m_ActionDatabase.Init();

        // 任务数据库
        m_MissionInfoTable = new MissionInfoTable();
        m_MissionInfoTable.Init();

        StringFilterSystem.instance.Init();

        MonsterConfig.load();

        buffconfig.load();

        StoryConfig.load();

        TrapInfo.load();

        SoulUpdate.load();

        SoulStoneAttr.load();

        SoulCircle.load();

        VIP.load();

        PeeragesConfig.load();

        SkillTraining.load();

        itemconfig.load();

        SealValue.load();

        skillsconfig.load();
        OccSkills.load();

        EquipPropertyDefine.Instance.Init();

        HeroExpDatabase.Instance.Init();

        ServerConfig.load();

        AngellShopItemConfig.load();

        Pushmessageconfig.load();

        CopyConfig.load();

        CopyMonsterConfig.load();

        InlaidStones.load();

        GiftConfig.load();

        StringFilter.load();

        AssistConfig.load();

        ActiveConfig.load();

        TopShowMessage.load();

        GameDefine.load();

        // Source of the pool entries that GambleManager filters by GambleID and role type.
        GambleConfig.load();

        NpcStore.load();

        pkward.load();

        MineConfig.load();

        ChallengeConfig.load();

        ChallengeMonsterConfig.load();

        AudioConfig.load();

        DropItemConfig.load();

        MonsterPrefabConfig.load();

        SkillPrefabConfig.load();

        BuffPrefabConfig.load();

        WeaponPrefabConfig.load();

        SceneMonsterPreLoadConfig.load();

        TreasureConfig.load();

        Message.load();

        LoginGift.load();

        NpcMap.load();

        PayGiftConfig.load();

        ActivityConfig.load();

        RefreshStone.load();

        PrintConfig.load();

        GameTipConfig.load();

        LevelTipCaonfig.load();

        GiftItemEx.load();

        ScreenTipConfig.load();

        RandomActivityConfig.load();

        frag_SceneConfig.load();

        randname.load();
        PowerRoad.load();

        PayConfig.load();

        ListConfig.load();

        // The icon set is initialized only after the tables loaded above it.
        mIconSet.Init();

        WingConfig.load();

        SocketConfig.load();

        HotchpotchConfig.load();

        ItemUpgradeConfig.load();

        SMTowerConfig.load();

        WorldCopyBuff.load();

        TrapPrefabConfig.load();

        ItemExchangeActivity.load();

        PetConfig.load();

        PetProximity.load();

        PetClass.load();

        PetLevel.load();

        PetPrefabConfig.load();

        PetProximity.load();

        PetSkill.load();

        PetSkillExp.load();

        WorldCopyAttackReward.load();

        RankChallengeBuff.load();

        RankChallengeWard.load();

        PlatformActiveConfig.load();

        // SetConfig.dic, filled here, is what FashionManager.InitSet walks to build the hero's
        // sets.
        SetConfig.load();

        GuildConfig.load();

        GuildMission.load();

        BranchMission.load();

        guildbossrollward.load();

        GuildGiftConfig.load();

        GuildSkillConfig.load();

        DigitalSignature.load();

        GuildTitleConfig.load();

        GuildTitleConfig.load();
        LuckyTree.load();
        SkillFocusConfig.load();
        SignIn.load();
        GuildCastleConfig.load();
        Collect.load();
        ChannelIDConfig.load();
        itemStrengthen.load();
        OrnamentsSuit.load();
        OrnamentsBox.load();
    }

    

   
   
}

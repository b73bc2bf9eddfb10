/*
 * Keeps the local player's character state. A shared RoleDataRaw record (myRoleData) backs most
 * properties, while RoleLoginData holds the login snapshot, several item packs hold items, and a
 * PlayerController drives the scene character. At login, SetLoginData parses a Photon hashtable
 * into RoleLoginData; InitNetRoleDataRW then copies that snapshot into the record and other
 * managers, InitRoleData builds attributes and the level-up threshold, and OnHeroObjAttach binds
 * the scene object. Attribute setters write the record and raise the static onAttrDataChanged and
 * the per-instance onSetAttrWithEffect. Item, dressing and pickup changes are sent to other
 * players as numbered RaiseEventData events, and only in multiplayer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Many members reach shared state through Hero.MyHero instead of this, so they act on the static
/// instance even when called on some other Hero object.
/// </summary>
public class Hero
{
    /// <summary>
    /// Passed to onAttrDataChanged and stored in AttrEventArg.type. SetAttrWithTips writes only
    /// GOLD, GEM, SPIRIT, SOULSPLINTER, ENERGY, COURAGEMEDAL, GAME_POINT2, INHERITCRYSTAL and
    /// ARENAPOINT; the other values are used only as change notices.
    /// </summary>
    public enum E_ATTR_DATA
    {
        HP,
        MP,
        EXP,
        LEVEL,
        GOLD,
        GEM,
        ROLE_TYPE,
        NAME,
        SEX,
        GAME_POINT1,
        GAME_POINT2,
        SOULSPLINTER,
        SPIRIT,
        ENERGY,
        COURAGEMEDAL,
        VIP,
        INHERITCRYSTAL,
        MISSION,
        ARENAPOINT,
    }

    /// <summary>
    /// MOVE is 0 and NONE is 1. OP_MOTION and OP_RUN have MOVE's value, so comparisons and switch
    /// cases cannot tell the three apart.
    /// </summary>
    public enum OPERATER_STATES
    {
        MOVE,
        NONE,
        /// <summary>
        /// The hero's movement, the state CharacterMovementMotor reports as MOVE.
        /// </summary>
        OP_MOTION = MOVE,
        OP_RUN = MOVE,
    }

    /// <summary>
    /// One instance (m_TmpArrtEventArg) is reused for every notice, so a handler that keeps the
    /// values must copy them. isCritical is written only by the HP methods, so other notices carry
    /// whatever value it last held.
    /// </summary>
    public class AttrEventArg
    {
        public Hero.E_ATTR_DATA type;

        public int oldValue;

        public int newValue;

        public bool isCritical;
    }

    public delegate void VoidDelegate();

    public delegate void intDelegate(int nNum, bool bFlash = false);

    public delegate void ObjectDelegate(GameObject go);

    public delegate void OnAttrDataChanged(Hero.E_ATTR_DATA type);

    public delegate void OnSetAttrChanged(Hero.AttrEventArg arg);

    public delegate void OnOpStateChanged(Hero.OPERATER_STATES state);

    public delegate void DeleteItemByUID(int itemuid);

    public delegate void INTDELEGATE(int index);

    public delegate void voidDelgate();

    public delegate void intDelgate(int id);

    /// <summary>
    /// The static initializer creates an instance without calling HeroInit. CreateInstance builds
    /// and initializes a new one only after HeroRecycle has set this back to null.
    /// </summary>
    public static Hero mInstance = new Hero();

    public int m_nLocalPid = -1;

    public Hero.VoidDelegate onMissionAccept;

    /// <summary>
    /// The static delegates outlive HeroRecycle. Instance delegates such as onMissionAccept,
    /// onSelect, onSetAttrWithEffect and onDeleteItemByUID are lost when a new instance replaces
    /// the old one.
    /// </summary>
    public static Hero.VoidDelegate onBagChanged;

    public static Hero.VoidDelegate onMissionChanged;

    public static Hero.VoidDelegate onMpNotEnough;

    public static Hero.VoidDelegate onDie;

    public static Hero.VoidDelegate onRieve;

    public Hero.intDelegate onCountAttack;

    public Hero.ObjectDelegate onSelect;

    public static Hero.VoidDelegate onTab;

    public static Hero.voidDelgate onGotNewSkill = null;

    public static Hero.voidDelgate onRefreshItems = null;

    public static Hero.OnOpStateChanged onOpStateChanged;

    private GameObject mHeroObj;

    private RoleDataRaw pmydata;

    public static Hero.VoidDelegate OnStartMove;

    public static Hero.VoidDelegate OnDamageBlood;

    public bool m_bFirstInit = true;

    public static Hero.VoidDelegate OnSellItem;

    public int killGoldGeBuLinNum;

    /// <summary>
    /// mRoleType and mSex are fallbacks that RoleType and Sex use while no role record is attached.
    /// Their setters keep both copies equal.
    /// </summary>
    private int mRoleType;

    private int mSex;

    /// <summary>
    /// Rebuilt from scratch on every IconName read. It only avoids allocating a new field and holds
    /// no lasting value.
    /// </summary>
    private string m_IconName;

    private HeroBackpack mHeroBackpack;

    private HeroDepository mHeroDepository;

    private HeroSoulPack mHeroSoulPack;

    /// <summary>
    /// HeroInit sets the feather pack to null. EmptySlot and ItemNumInPack use WingManager's
    /// feather pack instead, so this field matters only where HeroFeatherPack is read directly.
    /// </summary>
    private HeroBasePack mHeroFeatherPack;

    private HeroBasePack mHeroPetSkillPack;

    private HeroBasePack mHeroGemPack;

    public int CurIndexOfBagForBackpack;

    public int CurIndexOfDepository;

    private RoleLoginData mRoleLoginData;

    /// <summary>
    /// EquipAndFuwen clears and returns this same list on every read.
    /// </summary>
    private List<int> equipAndFuwen = new List<int>();

    /// <summary>
    /// Items thrown by ThrowItem wait here until PopThrownItemByUID removes them by UID.
    /// </summary>
    private List<InvGameItem> PlayerThrownItem = new List<InvGameItem>();

    public static Hero.OnAttrDataChanged onAttrDataChanged;

    public Hero.OnSetAttrChanged onSetAttrWithEffect;

    /// <summary>
    /// Shared by SetAttrWithTips and the *WithEffect methods. Each call overwrites it before
    /// handing it to onSetAttrWithEffect.
    /// </summary>
    private Hero.AttrEventArg m_TmpArrtEventArg = new Hero.AttrEventArg();

    public static Hero.INTDELEGATE onTrainningLevelUp = null;

    private List<object> managers = new List<object>();

    /// <summary>
    /// Set through SetPlayerController. Relive, FreeRelive and the level-up paths of AddExp call it
    /// without a check, so it must be set first. UpdateHeroSkill and ResetHeroAttrData skip their
    /// work when it is missing.
    /// </summary>
    public PlayerController m_Controller;

    /// <summary>
    /// Experience needed to pass the current level. InitExpData sets it, and AddExp and SubtractExp
    /// reset it whenever the level changes.
    /// </summary>
    private int m_UpLevelNeedExp;

    public Hero.DeleteItemByUID onDeleteItemByUID;

    /// <summary>
    /// The hang-on flag and its start time. BeginHangOn sets the time to Time.time and EndHangOn
    /// sets it to 0, which mTotalHangOnExp reads as not started.
    /// </summary>
    private bool m_bHangOn;

    private float m_fHangOnTime;

    /// <summary>
    /// Experience per minute of hang-on time, used by mTotalHangOnExp.
    /// </summary>
    public int mOnceHangOnExp = 300;

    public Hero.voidDelgate onBeginHangOn;

    public Hero.voidDelgate onEndHangOn;

    public int ExchangeTime;

    public int LoginGiftNum;

    /// <summary>
    /// The one record that nearly every property reads. OnHeroObjAttach can make the scene's
    /// RoleData component share this same object, so writes through either side are seen by both.
    /// </summary>
    public RoleDataRaw myRoleData
    {
        get
        {
            return this.pmydata;
        }
        set
        {
            this.pmydata = value;
        }
    }

    public GameObject heroObj
    {
        get
        {
            return this.mHeroObj;
        }
        set
        {
            this.mHeroObj = value;
        }
    }

    /// <summary>
    /// False in guide mode and in copy type 12. Otherwise, when a SceneDefine exists and
    /// ResourceLoadingManager is idle (NOTHING), the scene's m_bCity flag decides. While loading,
    /// or with no SceneDefine, only copy type 0 counts as a city.
    /// </summary>
    public bool InCity
    {
        get
        {
            return !Game.Instance.IsGuider && CopyManager.MyCopyManager.m_nCurrentCopyType != 12 && ((SceneDefine.instance != null && ResourceLoadingManager.s_Status == ResourceLoadingManager.STATUS.NOTHING) ? SceneDefine.instance.m_bCity : CopyManager.MyCopyManager.m_nCurrentCopyType == 0);
        }
    }

    /// <summary>
    /// Each read calls CreateInstance, so the first read after HeroRecycle builds and initializes a
    /// fresh hero. Keeping an old reference keeps the old object.
    /// </summary>
    public static Hero MyHero
    {
        get
        {
            Hero.CreateInstance();
            return Hero.mInstance;
        }
    }

    public static void CreateInstance()
    {
        if (Hero.mInstance == null)
        {
            UTools.__LogInfo("createNew hero..............");
            Hero.mInstance = new Hero();
            Hero.mInstance.HeroInit();
        }
    }

    /// <summary>
    /// Drops only the static reference. Anything still holding the old Hero, including delegates
    /// bound to its methods, keeps it alive until those are released.
    /// </summary>
    public static void HeroRecycle()
    {
        Hero.mInstance = null;
    }

    /// <summary>
    /// Logs when the garbage collector finalizes an instance. This shows whether a recycled hero
    /// was actually released.
    /// </summary>
    ~Hero()
    {
        UTools.__LogInfo("Hero ...Del ... ");
    }

    /// <summary>
    /// Resets the role record to null, so RoleType falls back to 1 until a record arrives through
    /// OnHeroObjAttach or myRoleData. The backpack, depository, soul pack and login record are
    /// replaced. The pet-skill and gem pack fields are left as they were.
    /// </summary>
    public void HeroInit()
    {
        this.myRoleData = null;
        this.mHeroBackpack = new HeroBackpack();
        this.mHeroDepository = new HeroDepository();
        this.mHeroSoulPack = new HeroSoulPack();
        this.mRoleType = 1;
        this.mRoleLoginData = new RoleLoginData();
        this.mHeroFeatherPack = null;
    }

    /// <summary>
    /// Role types 1 and 2 pick a variant by Sex (0 gives the _B name, anything else _G). Any other
    /// role type gets the single mage name whatever the sex. Example: RoleType 2 and Sex 1 give
    /// "Ranger_S_G".
    /// </summary>
    public string HalfIconName
    {
        get
        {
            int num = this.RoleType;
            if (num == 1)
            {
                if (this.Sex == 0)
                {
                    return "Warrior_S_B";
                }
                return "Warrior_S_G";
            }
            else if (num == 2)
            {
                if (this.Sex == 0)
                {
                    return "Ranger_S_B";
                }
                return "Ranger_S_G";
            }
            else
            {
                return "Mage_S";
            }
        }
    }

    /// <summary>
    /// InitAttrData must run first because UpdateAttrData returns early while AttrData is null.
    /// InitExpData then sets the level-up threshold from the level the record already holds.
    /// </summary>
    public void InitRoleData()
    {
        this.CurIndexOfBagForBackpack = 0;
        this.InitAttrData();
        this.InitExpData();
        this.UpdateAttrData();
    }

    /// <summary>
    /// Copies the snapshot that SetLoginData filled into the live record and into the other
    /// managers. Nothing happens unless both the record and the snapshot exist.
    /// </summary>
    public void InitNetRoleDataRW()
    {
        if (this.myRoleData == null || this.mRoleLoginData == null)
        {
            return;
        }
        this.myRoleData.RoleID = this.mRoleLoginData.RoleID;
        this.myRoleData.Exp = this.mRoleLoginData.Exp;
        this.myRoleData.Energy = this.mRoleLoginData.energy;
        this.myRoleData.Level = this.mRoleLoginData.Level;
        this.myRoleData.Spirit = this.mRoleLoginData.spirit;
        this.myRoleData.Gem = this.mRoleLoginData.Gem;
        this.myRoleData.Gold = this.mRoleLoginData.Gold;
        this.myRoleData.InheritCrystal = this.mRoleLoginData.nInheritCrystal;
        this.myRoleData.mVIPLevel = this.mRoleLoginData.viplevel;
        this.myRoleData.mVIPRealLevel = this.mRoleLoginData.nVipRealLevel;
        this.myRoleData.RoleName = this.mRoleLoginData.Name;
        this.myRoleData.RoleType = this.mRoleLoginData.RoleType;
        this.myRoleData.Sex = this.mRoleLoginData.Sex;
        SoulManager.MySoulManager.m_Splinter = this.mRoleLoginData.splinter;
        this.mHeroBackpack.m_nOpened = (int)this.mRoleLoginData.openslot;
        // Four login counters go into fixed slots of m_VIPActionTimes: vipactivetime to 0,
        // freecatchtime to 5, freerefresh to 6 and freerefresheal to 7.
        this.myRoleData.m_VIPActionTimes[0] = this.mRoleLoginData.vipactivetime;
        this.myRoleData.m_VIPActionTimes[6] = this.mRoleLoginData.freerefresh;
        this.myRoleData.m_VIPActionTimes[7] = this.mRoleLoginData.freerefresheal;
        this.myRoleData.m_VIPActionTimes[5] = this.mRoleLoginData.freecatchtime;
        this.myRoleData.mHeroPeerage.m_nExp = this.mRoleLoginData.peerexp;
        this.myRoleData.mHeroPeerage.m_nLevel = this.mRoleLoginData.peerlevel;
        CopyManager.MyCopyManager.FreeRevive = (int)this.mRoleLoginData.freerevive;
        GambleManager.MyGambleManager.TodayGambleTime = this.mRoleLoginData.freeGamble;
        MineManager.MyMineManager.RobTime = this.mRoleLoginData.vipstonetime;
        MineManager.MyMineManager.BuyRobTime = this.mRoleLoginData.vipbuystonetime;
        this.ExchangeTime = this.mRoleLoginData.exchangetime;
        // Fired after ExchangeTime is assigned, so the listener reads the new count.
        if (ExchangeManager.MyExchangeManager.onFirstExchange != null)
        {
            ExchangeManager.MyExchangeManager.onFirstExchange();
        }
        PeeragesManager.MyPeeragesManager.mPeerageAddTime = this.mRoleLoginData.peeragetime;
        ArenaManager.MyArenaManager.m_nTodayPKTime = (int)this.mRoleLoginData.PkTimes;
        this.myRoleData.CourageMedal = this.mRoleLoginData.eoPoint;
        this.myRoleData.nDayPointtime = (int)this.mRoleLoginData.nDayPointtime;
        // A negative game-point count is sent as 0. For example, gamepoint -5 yields args { 0,
        // pointtime }.
        object[] args = new object[]
        {
            (this.mRoleLoginData.gamepoint >= 0) ? this.mRoleLoginData.gamepoint : 0,
            this.mRoleLoginData.pointtime
        };
        Game.Instance.AddNewEvent(GameETypes.Hero_GamePoint, args);
        object[] args2 = new object[]
        {
            this.mRoleLoginData.nDayPointtime
        };
        Game.Instance.AddNewEvent(GameETypes.GamePoint_CanGet, args2);
        // Each of the seven packed soul values keeps the level above bit 3 and a star count in the
        // low three bits. Example: 45 (binary 101101) gives level 45 >> 3 = 5 and star 45 & 7 = 5.
        for (int i = 0; i < 7; i++)
        {
            this.myRoleData.mSoulUpdate[i] = (int)(this.mRoleLoginData.SoulLevels[i] >> 3);
            this.myRoleData.mSoulUpdateStar[i] = (int)(this.mRoleLoginData.SoulLevels[i] & 7);
        }
        // Allocated only once, sized to SkillTraining.dic. The copy loop indexes both this array
        // and PassiveSkills up to that count, so both must be at least that long.
        if (this.myRoleData.mSkillTraining == null)
        {
            this.myRoleData.mSkillTraining = new int[SkillTraining.dic.Count];
        }
        for (int j = 0; j < SkillTraining.dic.Count; j++)
        {
            this.myRoleData.mSkillTraining[j] = (int)this.mRoleLoginData.PassiveSkills[j];
        }
        PeeragesManager.MyPeeragesManager.UpdatePeerage();
        BranchMissionManager.MyManager.UpdatePeerage();
        VIPManager.MyVIPManager.BuyGamePointTime = this.mRoleLoginData.nGamePointBuyTime;
        CopyManager.MyCopyManager.mMultiCopyTime = this.mRoleLoginData.nMultiCopyTime;
        CopyManager.MyCopyManager.mLimitCopyTime = this.mRoleLoginData.nLimitCopyTime;
        WingManager.MyWingManager.m_nWingID = this.mRoleLoginData.mLoginData_WingID;
        PetManager.MyPetManager.m_PetAllPiece = (int)this.mRoleLoginData.mPetPiece;
        this.myRoleData.ArenaPoint = (int)this.mRoleLoginData.mLoginData_PkScore;
        // InitHeroSkill runs before the login skills are copied, so the copied values are not
        // replaced by its setup.
        SkillManager.MySkill.InitHeroSkill();
        // Login skill slots 0 and 1 go into PlayerSkill[0] and PlayerSkill[1]. Slots 2 to 5 go
        // into m_SelectedSkill[0] to [3] and are also passed to SetSkill. A null slot is skipped
        // in both ranges.
        for (int k = 0; k < 6; k++)
        {
            if (k <= 1 && this.mRoleLoginData.PlayerSkills[k] != null)
            {
                this.myRoleData.PlayerSkill[k] = this.mRoleLoginData.PlayerSkills[k];
            }
            else if (this.mRoleLoginData.PlayerSkills[k] != null)
            {
                this.myRoleData.m_SelectedSkill[k - 2] = this.mRoleLoginData.PlayerSkills[k];
                this.myRoleData.SetSkill(this.mRoleLoginData.PlayerSkills[k]);
            }
        }
        // Pushes the new skills to the controller. This does nothing when no controller is
        // attached yet.
        this.UpdateHeroSkill();
        SKBonjour.InitHero(this.myRoleData);
    }

    public string Name
    {
        get
        {
            // Returns an empty string when no record is attached.
            return (this.myRoleData != null) ? this.myRoleData.RoleName : string.Empty;
        }
    }

    public long RoleId
    {
        get
        {
            // Returns -1 when no record is attached.
            return (this.myRoleData == null) ? -1L : this.myRoleData.RoleID;
        }
    }

    /// <summary>
    /// The record's RoleType wins unless it is -1, which falls back to mRoleType. The setter writes
    /// both copies and raises ROLE_TYPE.
    /// </summary>
    public int RoleType
    {
        get
        {
            if (this.myRoleData != null && this.myRoleData.RoleType != -1)
            {
                return this.myRoleData.RoleType;
            }
            return this.mRoleType;
        }
        set
        {
            if (this.myRoleData != null)
            {
                this.mRoleType = (this.myRoleData.RoleType = value);
            }
            else
            {
                this.mRoleType = value;
            }
            if (Hero.onAttrDataChanged != null)
            {
                Hero.onAttrDataChanged(Hero.E_ATTR_DATA.ROLE_TYPE);
            }
        }
    }

    /// <summary>
    /// Unlike RoleType, an attached record's Sex is returned as it is, with no -1 fallback. The
    /// setter raises no change notice.
    /// </summary>
    public int Sex
    {
        get
        {
            return (this.myRoleData != null) ? this.myRoleData.Sex : this.mSex;
        }
        set
        {
            if (this.myRoleData != null)
            {
                this.mSex = (this.myRoleData.Sex = value);
            }
            else
            {
                this.mSex = value;
            }
        }
    }

    /// <summary>
    /// HeroIcon 1 gives ranger, 2 gives mage, and 0 or any other value gives warrior. The suffix
    /// comes from myRoleData.Sex, so both AttrData and the record must exist. This mapping differs
    /// from HalfIconName, where role type 2 is the ranger. Example: HeroIcon 2 and Sex 1 give
    /// "mage_girl".
    /// </summary>
    public string IconName
    {
        get
        {
            int heroIcon = this.AttrData.HeroIcon;
            if (heroIcon != 0)
            {
                if (heroIcon != 1)
                {
                    if (heroIcon != 2)
                    {
                        this.m_IconName = "warrior";
                    }
                    else
                    {
                        this.m_IconName = "mage";
                    }
                }
                else
                {
                    this.m_IconName = "ranger";
                }
            }
            else
            {
                this.m_IconName = "warrior";
            }
            if (this.myRoleData.Sex == 0)
            {
                this.m_IconName += "_boy";
            }
            else
            {
                this.m_IconName += "_girl";
            }
            return this.m_IconName;
        }
    }

    /// <summary>
    /// The controller revives the character first, so onRieve listeners see a living hero.
    /// </summary>
    public void Relive()
    {
        this.m_Controller.RealRelive();
        if (Hero.onRieve != null)
        {
            Hero.onRieve();
        }
    }

    /// <summary>
    /// Revives through DoRevive(true) and notifies listeners. It then moves the hero to a spawn
    /// point and sends the new position to others.
    /// </summary>
    public void FreeRelive()
    {
        this.m_Controller.DoRevive(true);
        if (Hero.onRieve != null)
        {
            Hero.onRieve();
        }
        GameObject gameObject = GameObject.Find("PhotonScripts");
        if (gameObject)
        {
            usePhoton usePhoton = gameObject.GetComponent<usePhoton>();
            if (usePhoton != null)
            {
                // With no born points, the PhotonScripts object's own position is used. Otherwise
                // every born point whose m_nCopyID matches the current copy is applied in order,
                // so the last match wins; with no match the hero stays where it is.
                if (usePhoton.m_BornPoint.Length == 0)
                {
                    Hero.MyHero.heroObj.transform.position = gameObject.transform.position;
                }
                else
                {
                    foreach (BornTransform bornTransform in usePhoton.m_BornPoint)
                    {
                        if (CopyManager.MyCopyManager.m_nCurrentCopyID == bornTransform.m_nCopyID)
                        {
                            Hero.MyHero.heroObj.transform.position = bornTransform.m_Transform.position;
                        }
                    }
                }
            }
        }
        // Runs whether or not a spawn point was applied, so peers always get the current position.
        // heroObj must exist here.
        CharacterMovementMotor component = Hero.MyHero.heroObj.GetComponent<CharacterMovementMotor>();
        if (component != null)
        {
            component.SendPositionData();
        }
    }

    public int MPActorID
    {
        get
        {
            // Returns 0 outside multiplayer. The thrown-item and pickup events use this value as
            // the owner ID.
            return (Game.Instance.IsMultiPlayer()) ? MultiplayManager.Instance.GetHeroActorID() : 0;
        }
    }

    /// <summary>
    /// Fills the packs with sample items, and only when the network is not working. The fixed
    /// ranges of AllItems (0 to 39, 779 to 794 and 838 to 847) must exist in the item database.
    /// </summary>
    public void ItemForDemo()
    {
        if (Game.Instance.NetWorkOk())
        {
            return;
        }
        this.HeroBackpack.ClearBag();
        for (int i = 0; i < 40; i++)
        {
            ItemBase itemBase = GameConfig.Instance.ItemDatabase.AllItems[i];
            if (itemBase != null)
            {
                InvGameItem item = new InvGameItem(InvGameItem.GetItemUID(), itemBase);
                this.myRoleData.BackpackItems.Add(item);
            }
            else
            {
                UTools.__LogWarning("Can't resolve the item ID of " + i);
            }
        }
        RefreshManager.MyRefreshManager.m_HeroSealPack.ClearBag();
        for (int j = 0; j < 16; j++)
        {
            ItemBase itemBase2 = GameConfig.Instance.ItemDatabase.AllItems[779 + j];
            if (itemBase2 != null)
            {
                InvGameItem item2 = InvGameItem.createNewItem((int)itemBase2.uid, 1, 0);
                RefreshManager.MyRefreshManager.m_HeroSealPack.AddItem(item2);
            }
            else
            {
                UTools.__LogWarning("Can't resolve the item ID of " + j);
            }
        }
        // Each of the ten items is added twice as separate stacks of 80.
        for (int k = 0; k < 10; k++)
        {
            for (int l = 0; l < 2; l++)
            {
                ItemBase itemBase3 = GameConfig.Instance.ItemDatabase.AllItems[838 + k];
                if (itemBase3 != null)
                {
                    InvGameItem invGameItem = InvGameItem.createNewItem((int)itemBase3.uid, 1, 0);
                    invGameItem.m_ItemNum = 80;
                    this.myRoleData.BackpackItems.Add(invGameItem);
                }
                else
                {
                    UTools.__LogWarning("Can't resolve the item ID of " + k);
                }
            }
        }
    }

    /// <summary>
    /// In guide mode the RoleData component's data always replaces the record. Otherwise the first
    /// attach adopts the component's data, and later attaches push the existing record into the new
    /// component, so role state carries across scene objects.
    /// </summary>
    public void OnHeroObjAttach()
    {
        RoleData roleData = this.mHeroObj.GetComponent(typeof(RoleData)) as RoleData;
        if (roleData)
        {
            if (Game.Instance.IsGuider)
            {
                this.myRoleData = roleData.DataRaw;
            }
            else if (this.myRoleData == null)
            {
                this.myRoleData = roleData.DataRaw;
            }
            else
            {
                roleData.DataRaw = this.myRoleData;
            }
        }
        // In copy type 9 with a monster creator present, the hero starts at the creator's
        // BeginPos.
        if (CopyManager.MyCopyManager.m_nCurrentCopyType == 9 && CopyManager.MyCopyManager.m_MonsterCreator != null)
        {
            Hero.MyHero.heroObj.transform.position = CopyManager.MyCopyManager.m_MonsterCreator.BeginPos.position;
        }
        // Equipment and models are refreshed after the record is settled, and the item-deletion
        // handlers are bound only after the packs exist.
        this.RefreshPlayerEquipment();
        this.HeroBackpack.SortItems();
        this.HeroDepository.SortItems();
        this.DeleteItemFunction();
    }

    /// <summary>
    /// Sends event 125 to the other players. Byte keys 7, 3, 4, 6 and 2 carry DressingModels slots
    /// 0 to 4, key 1 the weapon and key 20 the operation type. Slot 5 is not sent. SetLoginData
    /// reads LoginModelIDs with the same key layout.
    /// </summary>
    public void SendDressingData(byte nOperateType)
    {
        if (Game.Instance.IsMultiPlayer())
        {
            RaiseEventData raiseEventData = new RaiseEventData(125, ExitGames.Client.Photon.Lite.ReceiverGroup.Others)
            {
                HashData =
                {
                    {
                        (byte)20,
                        nOperateType
                    },
                    {
                        (byte)3,
                        this.DressingModels[1]
                    },
                    {
                        (byte)4,
                        this.DressingModels[2]
                    },
                    {
                        (byte)7,
                        this.DressingModels[0]
                    },
                    {
                        (byte)6,
                        this.DressingModels[3]
                    },
                    {
                        (byte)2,
                        this.DressingModels[4]
                    },
                    {
                        (byte)1,
                        this.WeaponID
                    }
                }
            };
            EventDataQueue.Instance.EnRaiseData(raiseEventData);
        }
    }

    /// <summary>
    /// Needs a PlayerDress component on heroObj. Without one the model is left unchanged.
    /// </summary>
    public void RefreshPlayerModel()
    {
        if (this.heroObj != null)
        {
            PlayerDress playerDress = this.heroObj.GetComponent(typeof(PlayerDress)) as PlayerDress;
            if (playerDress)
            {
                playerDress.UpdateModels(this.DressingModels, this.WeaponID, this.WingModelID);
            }
        }
    }

    /// <summary>
    /// Rebuilds the stored DressingModels from equipment. Any fashion item overrides the real
    /// equipment, regardless of FashionManager.m_bShowFashion. An empty slot gets model 1.
    /// </summary>
    public void RefreshPlayerEquipment()
    {
        if (this.myRoleData == null)
        {
            return;
        }
        for (int i = 0; i < 6; i++)
        {
            // ConvertFromEPart gives a 1-based slot number b. Equipment is read at b - 1 and
            // fashion at b - 2. For example, b = 1 reads Equipments[0] and has no fashion slot.
            byte b = (byte)ItemBase.ConvertFromEPart((EquipPart)i);
            InvGameItem invGameItem = this.myRoleData.Equipments[(int)(b - 1)];
            InvGameItem invGameItem2 = null;
            // b - 2 is computed as an int, so for b = 1 it is -1 and the fashion lookup is skipped
            // instead of indexing out of range.
            if (b - 2 >= 0)
            {
                invGameItem2 = this.myRoleData.FashionEquipments[(int)(b - 2)];
            }
            if (invGameItem2 != null)
            {
                invGameItem = invGameItem2;
            }
            if (invGameItem == null)
            {
                this.myRoleData.DressingModels[i] = 1;
            }
            else
            {
                this.myRoleData.DressingModels[i] = (int)invGameItem.baseItem.eqpartID;
            }
        }
        this.myRoleData.WeaponID = this.WeaponID;
        this.RefreshPlayerModel();
    }

    /// <summary>
    /// Returns a new array of six model IDs on each read, and calls
    /// FashionManager.UpdateEquippedSets each time. Fashion replaces equipment only when
    /// m_bShowFashion is on. With no record, every entry is 1.
    /// </summary>
    public int[] DressingModels
    {
        get
        {
            FashionManager.MyFashionManager.UpdateEquippedSets();
            int num = 6;
            int[] array = new int[num];
            for (int i = 0; i < num; i++)
            {
                byte b = (byte)ItemBase.ConvertFromEPart((EquipPart)i);
                if (this.myRoleData != null)
                {
                    InvGameItem invGameItem = this.myRoleData.Equipments[(int)(b - 1)];
                    if (FashionManager.m_bShowFashion && b >= 2 && this.myRoleData.FashionEquipments[(int)(b - 2)] != null)
                    {
                        invGameItem = this.myRoleData.FashionEquipments[(int)(b - 2)];
                    }
                    if (invGameItem == null)
                    {
                        array[i] = 1;
                    }
                    else
                    {
                        array[i] = (int)invGameItem.baseItem.eqpartID;
                    }
                }
                else
                {
                    array[i] = 1;
                }
            }
            return array;
        }
    }

    public int WeaponID
    {
        get
        {
            // Equipments[0] is the weapon slot. Returns -1 when it is empty, and needs a record.
            InvGameItem invGameItem = this.myRoleData.Equipments[0];
            return (invGameItem != null) ? ((int)invGameItem.baseItem.eqpartID) : -1;
        }
    }

    public int WingModelID
    {
        get
        {
            return this.myRoleData.WingModelID;
        }
    }

    /// <summary>
    /// A null item passes. Otherwise the role must be allowed and the level must be high enough;
    /// with tip set, each failure shows a font effect.
    /// </summary>
    public bool TestToEquip(InvGameItem item, bool tip = true)
    {
        if (item == null)
        {
            return true;
        }
        // Tests bit (RoleType - 1) of limitrole. Example: RoleType 2 tests the value 2, so
        // limitrole 5 (bits 0 and 2) gives 0 and the item is refused.
        if ((1 << this.myRoleData.RoleType - 1 & (int)item.baseItem.limitrole) == 0)
        {
            if (tip)
            {
                UIFontEffectManager.AddFontEffect("EquipRoleTypeUnSatisfy", new string[]
                {
                    Localization.instance.Get(ProfessionDefine.proessions[Hero.MyHero.RoleType - 1]),
                    item.baseItem.limitrole.ToString()
                }, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
            }
            return false;
        }
        // Each NeedLvReduce attribute lowers the required level, and the result is floored at 1.
        // Example: limitlevel 30 with reductions 5 and 10 needs 15, so a level 14 hero fails.
        int num = (int)item.baseItem.limitlevel;
        for (int i = 0; i < item.m_ExAttr.Count; i++)
        {
            if (item.m_ExAttr[i].m_Index == ItemAddAttr.ItemAttr_NeedLvReduce)
            {
                num -= item.m_ExAttr[i].m_Attr;
            }
        }
        if (num < 1)
        {
            num = 1;
        }
        if (this.Level < num)
        {
            if (tip)
            {
                UIFontEffectManager.AddFontEffect("EquipLevelUnSatisfy", new string[]
                {
                    Hero.MyHero.Level.ToString(),
                    item.baseItem.limitlevel.ToString()
                }, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Compares by reference, so only the exact equipped instance matches; a different object with
    /// the same UID does not.
    /// </summary>
    public bool HasEquipped(InvGameItem item)
    {
        if (this.myRoleData.Equipments != null)
        {
            for (int i = 0; i < this.myRoleData.Equipments.Length; i++)
            {
                if (this.myRoleData.Equipments[i] == item)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public HeroBackpack HeroBackpack
    {
        get
        {
            return this.mHeroBackpack;
        }
    }

    /// <summary>
    /// Chooses a pack by item type: 15 or 16 the wing manager's feather pack, 3 the seal pack, 2
    /// the soul pack, 18 the pet-skill pack, and anything else the backpack. Type 20 returns 999
    /// without asking any pack.
    /// </summary>
    public int EmptySlot(int itemtype = 1)
    {
        if (itemtype != 15 && itemtype != 16)
        {
            if (itemtype == 3)
            {
                return RefreshManager.MyRefreshManager.m_HeroSealPack.GetEmptySlotNum();
            }
            if (itemtype == 2)
            {
                return Hero.MyHero.HeroSoulPack.GetEmptySlotNum();
            }
            if (itemtype == 18)
            {
                return PetManager.MyPetManager.m_HeroPetSkillPack.GetEmptySlotNum();
            }
            if (itemtype == 20)
            {
                return 999;
            }
            return this.HeroBackpack.GetEmptySlotNum();
        }
        else
        {
            return WingManager.MyWingManager.m_HeroFeatherPack.GetEmptySlotNum();
        }
    }

    /// <summary>
    /// Unknown item IDs count 0. The same routing as EmptySlot applies, except that type 2 is not
    /// sent to the soul pack and falls through to the backpack count.
    /// </summary>
    public int ItemNumInPack(int itemid)
    {
        if (!itemconfig.dic.ContainsKey(itemid))
        {
            return 0;
        }
        int num = (int)itemconfig.dic[itemid].type;
        if (num == 15 || num == 16)
        {
            return WingManager.MyWingManager.m_HeroFeatherPack.CountItemNum(itemid);
        }
        if (num == 3)
        {
            return RefreshManager.MyRefreshManager.m_HeroSealPack.CountItemNum(itemid);
        }
        if (num == 18)
        {
            return PetManager.MyPetManager.m_HeroPetSkillPack.CountItemNum(itemid);
        }
        return this.HeroBackpack.CountItemNum(itemid);
    }

    /// <summary>
    /// Maps an item type to a pack code: 15 or 16 give 4, 3 gives 3, 2 gives 2, 18 gives 5, 22
    /// gives 0, and every other type gives 1.
    /// </summary>
    public int BackpackType(int itemtype = 1)
    {
        if (itemtype != 15 && itemtype != 16)
        {
            if (itemtype == 3)
            {
                return 3;
            }
            if (itemtype == 2)
            {
                return 2;
            }
            if (itemtype == 18)
            {
                return 5;
            }
            if (itemtype != 22)
            {
                return 1;
            }
            return 0;
        }
        else
        {
            return 4;
        }
    }

    /// <summary>
    /// Returns backpack positions, not UIDs, of equipment and fuwen items. Example: a backpack of
    /// [potion, sword, fuwen] gives [1, 2]. The same list is cleared on each read, so callers must
    /// copy it to keep it. The non-short-circuit | evaluates both tests.
    /// </summary>
    public List<int> EquipAndFuwen
    {
        get
        {
            this.equipAndFuwen.Clear();
            int num = 0;
            foreach (InvGameItem invGameItem in this.myRoleData.BackpackItems)
            {
                if (invGameItem.IsEquipment() | invGameItem.IsFuwen)
                {
                    this.equipAndFuwen.Add(num);
                }
                num++;
            }
            return this.equipAndFuwen;
        }
    }

    /// <summary>
    /// Returns null without a record or backpack list. The backpack is searched under Game's mutex
    /// and the loop does not stop early, so the last UID match wins. Feathers are searched only
    /// when the backpack has no match. The count is read once, before the loop.
    /// </summary>
    public InvGameItem GetBackpackItemByUID(int uID)
    {
        if (this.myRoleData == null || this.myRoleData.BackpackItems == null)
        {
            return null;
        }
        InvGameItem result = null;
        Game.EnterMutex();
        int j = 0;
        int count = this.myRoleData.BackpackItems.Count;
        while (j < count)
        {
            InvGameItem invGameItem = this.myRoleData.BackpackItems[j];
            if (invGameItem.ItemUID == uID)
            {
                result = invGameItem;
            }
            j++;
        }
        if (result == null)
        {
            for (int i = 0; i < this.myRoleData.m_Feathers.Count; i++)
            {
                InvGameItem invGameItem2 = this.myRoleData.m_Feathers[i];
                if (invGameItem2.ItemUID == uID)
                {
                    result = invGameItem2;
                }
            }
        }
        // Released on the single exit path after both searches.
        Game.RealseMutex();
        return result;
    }

    /// <summary>
    /// Returns the first soul stone with the UID, or null; GetSoulStoneByUID does the same.
    /// </summary>
    public InvGameItem GetSoulPackItemByUID(int uID)
    {
        foreach (InvGameItem current in this.myRoleData.SoulStones)
        {
            if (current.ItemUID == uID)
            {
                return current;
            }
        }
        return null;
    }

    public HeroDepository HeroDepository
    {
        get
        {
            return this.mHeroDepository;
        }
    }

    public InvGameItem GetDepositoryItemByUID(int uID)
    {
        foreach (InvGameItem current in this.myRoleData.DepositoryItems)
        {
            if (current.ItemUID == uID)
            {
                return current;
            }
        }
        return null;
    }

    public HeroSoulPack HeroSoulPack
    {
        get
        {
            return this.mHeroSoulPack;
        }
    }

    public HeroBasePack HeroFeatherPack
    {
        get
        {
            return this.mHeroFeatherPack;
        }
        set
        {
            this.mHeroFeatherPack = value;
        }
    }

    public HeroBasePack HeroPetSkillPack
    {
        get
        {
            return this.mHeroPetSkillPack;
        }
        set
        {
            this.mHeroPetSkillPack = value;
        }
    }

    public HeroBasePack HeroGemPack
    {
        get
        {
            return this.mHeroGemPack;
        }
        set
        {
            this.mHeroGemPack = value;
        }
    }

    public InvGameItem GetSoulStoneByUID(int uID)
    {
        foreach (InvGameItem current in this.myRoleData.SoulStones)
        {
            if (current.ItemUID == uID)
            {
                return current;
            }
        }
        return null;
    }

    public bool isBackPackFull()
    {
        // True only when the item count exceeds the opened slot count. Example: 40 opened slots
        // holding 40 items give false.
        return this.myRoleData.BackpackItems.Count - this.HeroBackpack.m_nOpened > 0;
    }

    public int BackPackEmptySlot()
    {
        // Returns 0 when items fill or exceed the opened slots, otherwise opened minus count plus
        // one. Example: 40 opened with 35 items gives 6.
        return (this.HeroBackpack.m_nOpened - this.myRoleData.BackpackItems.Count <= 0) ? 0 : (this.HeroBackpack.m_nOpened - this.myRoleData.BackpackItems.Count + 1);
    }

    /// <summary>
    /// On success the item is added and item data is saved straight away. A full bag shows the
    /// throttled tip and returns false.
    /// </summary>
    public bool PickupDropItem(InvGameItem item)
    {
        if (!this.isBackPackFull())
        {
            this.HeroBackpack.AddItem(item);
            Game.Instance.SaveItemData(false);
            return true;
        }
        this.PickupFullTips();
        return false;
    }

    public void PickupFullTips()
    {
        // The shared DropFunction.m_fPickTime limits the tip to at most once per 10 seconds of
        // Time.time.
        if (Time.time - DropFunction.m_fPickTime > 10f)
        {
            DropFunction.m_fPickTime = Time.time;
            UIFontEffectManager.AddFontEffect("BackPackFull", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
        }
    }

    /// <summary>
    /// Returning straight after Remove means the foreach never advances over the changed list,
    /// which would throw.
    /// </summary>
    public InvGameItem PopThrownItemByUID(int uID)
    {
        foreach (InvGameItem current in this.PlayerThrownItem)
        {
            if (current.ItemUID == uID)
            {
                InvGameItem result = current;
                this.PlayerThrownItem.Remove(current);
                return result;
            }
        }
        return null;
    }

    /// <summary>
    /// Quality 4 items are refused with a tip. The item is taken out of the backpack, kept in
    /// PlayerThrownItem, spawned as a drop at the hero with this player's actor ID, and then
    /// announced to peers.
    /// </summary>
    public void ThrowItem(InvGameItem item)
    {
        if ((int)item.baseItem.quality == 4)
        {
            UIFontEffectManager.AddFontEffect("ThrowFailCosCant", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
            return;
        }
        this.HeroBackpack.PickUpBackpackItemByUID(item.ItemUID);
        this.PlayerThrownItem.Add(item);
        DropRuleManager.ThrowItem(item, this.heroObj.transform, this.MPActorID);
        this.SendThrownItemInfo(item);
    }

    /// <summary>
    /// Event 126 sends key 0 as the item UID and key 3 as the base item uid.
    /// </summary>
    public void SendThrownItemInfo(InvGameItem item)
    {
        if (Game.Instance.IsMultiPlayer())
        {
            RaiseEventData raiseEventData = new RaiseEventData(126, ExitGames.Client.Photon.Lite.ReceiverGroup.Others)
            {
                HashData =
                {
                    {
                        (byte)0,
                        item.ItemUID
                    },
                    {
                        (byte)3,
                        item.baseItem.uid
                    }
                }
            };
            EventDataQueue.Instance.EnRaiseData(raiseEventData);
        }
    }

    /// <summary>
    /// Event 127 sends key 0 as the picked item's UID and key 254 as its owner's actor ID.
    /// </summary>
    public void SendPickupThrownItem(int uid, int ownerID)
    {
        if (Game.Instance.IsMultiPlayer())
        {
            RaiseEventData raiseEventData = new RaiseEventData(127, ExitGames.Client.Photon.Lite.ReceiverGroup.Others)
            {
                HashData =
                {
                    {
                        (byte)0,
                        uid
                    },
                    {
                        (byte)254,
                        ownerID
                    }
                }
            };
            EventDataQueue.Instance.EnRaiseData(raiseEventData);
        }
    }

    /// <summary>
    /// Event 128 sends the full item from GenerateNetItem under key 3, with key 254 naming the
    /// receiving actor.
    /// </summary>
    public void SendItemToOthers(InvGameItem item, int newOwnerID)
    {
        if (Game.Instance.IsMultiPlayer())
        {
            RaiseEventData raiseEventData = new RaiseEventData(128, ExitGames.Client.Photon.Lite.ReceiverGroup.Others)
            {
                HashData =
                {
                    {
                        (byte)254,
                        newOwnerID
                    },
                    {
                        (byte)0,
                        item.ItemUID
                    },
                    {
                        (byte)3,
                        item.GenerateNetItem()
                    }
                }
            };
            EventDataQueue.Instance.EnRaiseData(raiseEventData);
        }
    }

    /// <summary>
    /// Event 132 sends this player's own actor ID under key 254 along with the picked UID.
    /// </summary>
    public void SendPickUpSelf(int uid)
    {
        if (Game.Instance.IsMultiPlayer())
        {
            RaiseEventData raiseEventData = new RaiseEventData(132, ExitGames.Client.Photon.Lite.ReceiverGroup.Others)
            {
                HashData =
                {
                    {
                        (byte)254,
                        this.MPActorID
                    },
                    {
                        (byte)0,
                        uid
                    }
                }
            };
            EventDataQueue.Instance.EnRaiseData(raiseEventData);
        }
    }

    public RoleLoginData RoleLoginData
    {
        get
        {
            return this.mRoleLoginData;
        }
    }

    public void ClearLoginData()
    {
        this.mRoleLoginData.Clear();
    }

    /// <summary>
    /// Most keys are read without a ContainsKey check and must be present. Only 79, 58, 61, 62, 86,
    /// 91 and 92 are optional. Scalars pass through ToString and Parse, so any boxed numeric type
    /// works for them. The guild tables write straight into myRoleData, so a record must already be
    /// attached.
    /// </summary>
    public void SetLoginData(ExitGames.Client.Photon.Hashtable htdata)
    {
        ExitGames.Client.Photon.Hashtable hashtable = htdata;
        this.mRoleLoginData.RoleID = long.Parse(hashtable[(byte)0].ToString());
        this.mRoleLoginData.Name = hashtable[(byte)1].ToString();
        this.mRoleLoginData.RoleType = int.Parse(hashtable[(byte)2].ToString());
        this.mRoleLoginData.Level = int.Parse(hashtable[(byte)4].ToString());
        this.mRoleLoginData.Sex = int.Parse(hashtable[(byte)3].ToString());
        this.mRoleLoginData.Gem = int.Parse(hashtable[(byte)7].ToString());
        this.mRoleLoginData.Gold = int.Parse(hashtable[(byte)6].ToString());
        this.mRoleLoginData.gamepoint = int.Parse(hashtable[(byte)8].ToString());
        this.mRoleLoginData.energy = int.Parse(hashtable[(byte)9].ToString());
        this.mRoleLoginData.viplevel = int.Parse(hashtable[(byte)10].ToString());
        this.mRoleLoginData.nVipRealLevel = int.Parse(hashtable[(byte)50].ToString());
        this.mRoleLoginData.reputation = int.Parse(hashtable[(byte)29].ToString());
        this.mRoleLoginData.spirit = int.Parse(hashtable[(byte)34].ToString());
        this.mRoleLoginData.Exp = int.Parse(hashtable[(byte)5].ToString());
        this.mRoleLoginData.mPetPiece = int.Parse(hashtable[(byte)84].ToString());
        if (hashtable.ContainsKey((byte)79))
        {
            this.mRoleLoginData.GuildcCrrency = int.Parse(hashtable[(byte)79].ToString());
        }
        this.mRoleLoginData.vipactivetime = int.Parse(hashtable[(byte)14].ToString());
        this.mRoleLoginData.freecatchtime = int.Parse(hashtable[(byte)15].ToString());
        this.mRoleLoginData.freerefresh = int.Parse(hashtable[(byte)16].ToString());
        this.mRoleLoginData.freerefresheal = int.Parse(hashtable[(byte)17].ToString());
        this.mRoleLoginData.freerevive = int.Parse(hashtable[(byte)18].ToString());
        this.mRoleLoginData.freeGamble = int.Parse(hashtable[(byte)19].ToString());
        this.mRoleLoginData.peerexp = int.Parse(hashtable[(byte)30].ToString());
        this.mRoleLoginData.peerlevel = int.Parse(hashtable[(byte)31].ToString());
        this.mRoleLoginData.exchangetime = int.Parse(hashtable[(byte)32].ToString());
        this.mRoleLoginData.peeragetime = int.Parse(hashtable[(byte)33].ToString());
        this.mRoleLoginData.PkTimes = int.Parse(hashtable[(byte)22].ToString());
        this.mRoleLoginData.splinter = int.Parse(hashtable[(byte)28].ToString());
        this.mRoleLoginData.openslot = byte.Parse(hashtable[(byte)11].ToString());
        this.mRoleLoginData.vipstonetime = int.Parse(hashtable[(byte)23].ToString());
        this.mRoleLoginData.vipbuystonetime = int.Parse(hashtable[(byte)24].ToString());
        this.mRoleLoginData.eoPoint = int.Parse(hashtable[(byte)40].ToString());
        this.mRoleLoginData.pointtime = long.Parse(hashtable[(byte)43].ToString());
        this.mRoleLoginData.nDayPointtime = int.Parse(hashtable[(byte)45].ToString());
        this.mRoleLoginData.nGamePointBuyTime = int.Parse(hashtable[(byte)25].ToString());
        this.mRoleLoginData.nMultiCopyTime = int.Parse(hashtable[(byte)26].ToString());
        this.mRoleLoginData.nLimitCopyTime = int.Parse(hashtable[(byte)27].ToString());
        this.mRoleLoginData.nInheritCrystal = int.Parse(hashtable[(byte)51].ToString());
        this.mRoleLoginData.guildID = int.Parse(hashtable[(byte)74].ToString());
        this.mRoleLoginData.guildName = hashtable[(byte)75].ToString();
        this.mRoleLoginData.nRevertTime = int.Parse(hashtable[(byte)41].ToString());
        this.mRoleLoginData.guildDonateTime = int.Parse(hashtable[(byte)76].ToString());
        this.mRoleLoginData.guildDuty = (byte)int.Parse(hashtable[(byte)77].ToString());
        // Keys and values here are unboxed with (int), so they must be boxed ints; a boxed byte or
        // long throws InvalidCastException. IDs missing from m_GuildTrainning are ignored, and the
        // same holds for the two tables that follow.
        ExitGames.Client.Photon.Hashtable hashtable2 = (ExitGames.Client.Photon.Hashtable)hashtable[(byte)82];
        foreach (object current in hashtable2.Keys)
        {
            if (this.myRoleData.m_GuildTrainning.ContainsKey((int)current))
            {
                this.myRoleData.m_GuildTrainning[(int)current].m_bOpened = true;
                this.myRoleData.m_GuildTrainning[(int)current].Level = (int)hashtable2[current];
            }
        }
        ExitGames.Client.Photon.Hashtable hashtable3 = (ExitGames.Client.Photon.Hashtable)hashtable[(byte)83];
        foreach (object current2 in hashtable3.Keys)
        {
            if (this.myRoleData.m_GuildOpenSkill.ContainsKey((int)current2))
            {
                this.myRoleData.m_GuildOpenSkill[(int)current2].m_bOpened = true;
                this.myRoleData.m_GuildOpenSkill[(int)current2].Level = (int)hashtable3[current2];
            }
        }
        ExitGames.Client.Photon.Hashtable hashtable4 = (ExitGames.Client.Photon.Hashtable)hashtable[(byte)81];
        foreach (object current3 in hashtable4.Keys)
        {
            if (this.myRoleData.m_GuildTitle.ContainsKey((int)current3))
            {
                this.myRoleData.m_GuildTitle[(int)current3].m_bBuy = true;
                // A bought title's start is taken as the adjusted local now, its length as the
                // table value, and it is also recorded as a current title.
                this.myRoleData.m_GuildTitle[(int)current3].m_BeginTime = new DateTime?(LocalTimeAdjustment.Localtimeadjustment.Now);
                this.myRoleData.m_GuildTitle[(int)current3].LastTime = (int)hashtable4[current3];
                this.myRoleData.m_GuildCurrentTitle[(int)current3] = this.myRoleData.m_GuildTitle[(int)current3];
            }
        }
        // Uses the same key-to-slot layout as SendDressingData. The weapon under key 1 is stored
        // in both LoginModelIDs[5] and mLoginData_WeaponID.
        ExitGames.Client.Photon.Hashtable hashtable5 = (ExitGames.Client.Photon.Hashtable)hashtable[(byte)35];
        this.mRoleLoginData.LoginModelIDs[1] = int.Parse(hashtable5[(byte)3].ToString());
        this.mRoleLoginData.LoginModelIDs[2] = int.Parse(hashtable5[(byte)4].ToString());
        this.mRoleLoginData.LoginModelIDs[0] = int.Parse(hashtable5[(byte)7].ToString());
        this.mRoleLoginData.LoginModelIDs[3] = int.Parse(hashtable5[(byte)6].ToString());
        this.mRoleLoginData.LoginModelIDs[4] = int.Parse(hashtable5[(byte)2].ToString());
        this.mRoleLoginData.mLoginData_WeaponID = (this.mRoleLoginData.LoginModelIDs[5] = int.Parse(hashtable5[(byte)1].ToString()));
        if (hashtable.ContainsKey((byte)58))
        {
            this.mRoleLoginData.mLoginData_WingID = int.Parse(hashtable[(byte)58].ToString());
        }
        // Seven packed soul values, keyed by byte 0 to 6. InitNetRoleDataRW splits each one into a
        // level and a star count.
        ExitGames.Client.Photon.Hashtable hashtable6 = (ExitGames.Client.Photon.Hashtable)hashtable[(byte)37];
        this.mRoleLoginData.SoulLevels[0] = int.Parse(hashtable6[(byte)0].ToString());
        this.mRoleLoginData.SoulLevels[1] = int.Parse(hashtable6[(byte)1].ToString());
        this.mRoleLoginData.SoulLevels[2] = int.Parse(hashtable6[(byte)2].ToString());
        this.mRoleLoginData.SoulLevels[3] = int.Parse(hashtable6[(byte)3].ToString());
        this.mRoleLoginData.SoulLevels[4] = int.Parse(hashtable6[(byte)4].ToString());
        this.mRoleLoginData.SoulLevels[5] = int.Parse(hashtable6[(byte)5].ToString());
        this.mRoleLoginData.SoulLevels[6] = int.Parse(hashtable6[(byte)6].ToString());
        // Passive skill levels are keyed by byte index 0 to SkillTraining.dic.Count - 1 and stored
        // as bytes.
        ExitGames.Client.Photon.Hashtable hashtable7 = (ExitGames.Client.Photon.Hashtable)hashtable[(byte)38];
        for (int i = 0; i < SkillTraining.dic.Count; i++)
        {
            this.mRoleLoginData.PassiveSkills[i] = (byte)int.Parse(hashtable7[(byte)i].ToString());
        }
        this.mRoleLoginData.mLoginData_PkScore = int.Parse(hashtable[(byte)59].ToString());
        if (hashtable.ContainsKey((byte)61))
        {
            ExitGames.Client.Photon.Hashtable hashtable8 = (ExitGames.Client.Photon.Hashtable)hashtable[(byte)61];
            this.mRoleLoginData.nMissId = (int)hashtable8[(byte)1];
            this.mRoleLoginData.nMissStatus = (int)hashtable8[(byte)2];
        }
        if (hashtable.ContainsKey((byte)62))
        {
            // Unboxed directly as byte, so the value must be a boxed byte.
            byte b = (byte)hashtable[(byte)62];
            ExchangeManager.MyExchangeManager.m_nLoginGambleLeftTime = (int)b;
        }
        if (hashtable.ContainsKey((byte)86))
        {
            // Key 255 is removed before the loop, so every remaining entry must be a slot table.
            // Because hashtable is the caller's htdata, the removal also changes the caller's
            // table.
            ExitGames.Client.Photon.Hashtable hashtable9 = (ExitGames.Client.Photon.Hashtable)hashtable[(byte)86];
            if (hashtable9.ContainsKey((byte)255))
            {
                hashtable9.Remove((byte)255);
            }
            foreach (DictionaryEntry dictionaryEntry in hashtable9)
            {
                // Each entry's byte key is a login skill slot. Its table holds an int skill ID
                // under 1 and byte values for the level (2) and the three focus levels (3 to 5).
                // The slot gets a new PSkill.
                ExitGames.Client.Photon.Hashtable hashtable10 = (ExitGames.Client.Photon.Hashtable)dictionaryEntry.Value;
                int num = (int)((byte)dictionaryEntry.Key);
                int skillID = (int)hashtable10[(byte)1];
                int skillLevel = (int)((byte)hashtable10[(byte)2]);
                int num2 = (int)((byte)hashtable10[(byte)3]);
                int num3 = (int)((byte)hashtable10[(byte)4]);
                int num4 = (int)((byte)hashtable10[(byte)5]);
                this.mRoleLoginData.PlayerSkills[num] = new PSkill();
                this.mRoleLoginData.PlayerSkills[num].m_nSkillID = skillID;
                this.mRoleLoginData.PlayerSkills[num].m_nSkillLevel = skillLevel;
                this.mRoleLoginData.PlayerSkills[num].FocusLevel[0].Num = num2;
                this.mRoleLoginData.PlayerSkills[num].FocusLevel[1].Num = num3;
                this.mRoleLoginData.PlayerSkills[num].FocusLevel[2].Num = num4;
            }
        }
        if (hashtable.ContainsKey((byte)91))
        {
            BranchMissionManager.MyManager.curBranchEXP = int.Parse(hashtable[(byte)91].ToString());
        }
        if (hashtable.ContainsKey((byte)92))
        {
            object[] args = new object[]
            {
                hashtable[(byte)92].ToString()
            };
            // The server time is passed on as a string event.
            Game.Instance.AddNewEvent(GameETypes.UpdateServerTime, args);
        }
    }

    /// <summary>
    /// Sets only the five identity fields. Every other login field keeps its previous value.
    /// </summary>
    public void AddNewLoginData(long roleID, string roleName, int roleType, int roleSex, int lev)
    {
        if (this.mRoleLoginData == null)
        {
            return;
        }
        this.mRoleLoginData.RoleID = roleID;
        this.mRoleLoginData.Name = roleName;
        this.mRoleLoginData.RoleType = roleType;
        this.mRoleLoginData.Sex = roleSex;
        this.mRoleLoginData.Level = lev;
    }

    public void TestLoginData()
    {
    }

    /// <summary>
    /// AttrData lives on the record, so attaching another record switches attributes too. The
    /// setter is ignored while no record exists.
    /// </summary>
    public HeroAttrData AttrData
    {
        get
        {
            return (this.myRoleData != null) ? this.myRoleData.m_AttrData : null;
        }
        set
        {
            if (this.myRoleData != null)
            {
                this.myRoleData.m_AttrData = value;
            }
        }
    }

    /// <summary>
    /// Reading HP clamps the stored value to MaxHP and writes it back, so a read can change the
    /// record. The setter raises HP even when no record exists.
    /// </summary>
    public int HP
    {
        get
        {
            if (this.myRoleData == null)
            {
                return 0;
            }
            if (this.myRoleData.HP > this.MaxHP)
            {
                this.myRoleData.HP = this.MaxHP;
            }
            return this.myRoleData.HP;
        }
        set
        {
            if (this.myRoleData != null)
            {
                this.myRoleData.HP = value;
            }
            if (Hero.onAttrDataChanged != null)
            {
                Hero.onAttrDataChanged(Hero.E_ATTR_DATA.HP);
            }
        }
    }

    /// <summary>
    /// Unlike HP, the setter neither stores nor notifies when there is no record.
    /// </summary>
    public int MP
    {
        get
        {
            return (this.myRoleData != null) ? this.myRoleData.MP : 0;
        }
        set
        {
            if (this.myRoleData == null)
            {
                return;
            }
            this.myRoleData.MP = value;
            if (Hero.onAttrDataChanged != null)
            {
                Hero.onAttrDataChanged(Hero.E_ATTR_DATA.MP);
            }
        }
    }

    /// <summary>
    /// Floored at 1, so a missing AttrData or a zero or negative maximum still gives a positive
    /// value.
    /// </summary>
    public int MaxHP
    {
        get
        {
            if (this.AttrData != null)
            {
                int heroMaxHp = this.AttrData.GetHeroMaxHp();
                return (heroMaxHp > 0) ? heroMaxHp : 1;
            }
            return 1;
        }
    }

    public int MaxMP
    {
        get
        {
            if (this.AttrData != null)
            {
                int heroMaxSp = this.AttrData.GetHeroMaxSp();
                return (heroMaxSp > 0) ? heroMaxSp : 1;
            }
            return 1;
        }
    }

    /// <summary>
    /// The setter goes through SetAttrWithTips, which needs a record and raises
    /// onSetAttrWithEffect. onAttrDataChanged is raised afterwards. The other currency setters
    /// below follow the same order.
    /// </summary>
    public int Gold
    {
        get
        {
            return (this.myRoleData != null) ? this.myRoleData.Gold : 0;
        }
        set
        {
            this.SetAttrWithTips(Hero.E_ATTR_DATA.GOLD, value, true);
            if (Hero.onAttrDataChanged != null)
            {
                Hero.onAttrDataChanged(Hero.E_ATTR_DATA.GOLD);
            }
        }
    }

    /// <summary>
    /// Writes the same gold as Gold but without raising onSetAttrWithEffect.
    /// </summary>
    public int GoldNoTip
    {
        get
        {
            return (this.myRoleData != null) ? this.myRoleData.Gold : 0;
        }
        set
        {
            this.SetAttrWithTips(Hero.E_ATTR_DATA.GOLD, value, false);
            if (Hero.onAttrDataChanged != null)
            {
                Hero.onAttrDataChanged(Hero.E_ATTR_DATA.GOLD);
            }
        }
    }

    public int Energy
    {
        get
        {
            return (this.myRoleData != null) ? this.myRoleData.Energy : 0;
        }
        set
        {
            this.SetAttrWithTips(Hero.E_ATTR_DATA.ENERGY, value, true);
            if (Hero.onAttrDataChanged != null)
            {
                Hero.onAttrDataChanged(Hero.E_ATTR_DATA.ENERGY);
            }
        }
    }

    public int Gem
    {
        get
        {
            return (this.myRoleData != null) ? this.myRoleData.Gem : 0;
        }
        set
        {
            this.SetAttrWithTips(Hero.E_ATTR_DATA.GEM, value, true);
            if (Hero.onAttrDataChanged != null)
            {
                Hero.onAttrDataChanged(Hero.E_ATTR_DATA.GEM);
            }
        }
    }

    public int CourageMedal
    {
        get
        {
            return (this.myRoleData != null) ? this.myRoleData.CourageMedal : 0;
        }
        set
        {
            this.SetAttrWithTips(Hero.E_ATTR_DATA.COURAGEMEDAL, value, true);
            if (Hero.onAttrDataChanged != null)
            {
                Hero.onAttrDataChanged(Hero.E_ATTR_DATA.COURAGEMEDAL);
            }
        }
    }

    public int InheritCrystal
    {
        get
        {
            return (this.myRoleData != null) ? this.myRoleData.InheritCrystal : 0;
        }
        set
        {
            this.SetAttrWithTips(Hero.E_ATTR_DATA.INHERITCRYSTAL, value, true);
            if (Hero.onAttrDataChanged != null)
            {
                Hero.onAttrDataChanged(Hero.E_ATTR_DATA.INHERITCRYSTAL);
            }
        }
    }

    public int SoulSplinter
    {
        get
        {
            return (this.myRoleData != null) ? this.myRoleData.SoulSplinter : 0;
        }
        set
        {
            this.SetAttrWithTips(Hero.E_ATTR_DATA.SOULSPLINTER, value, true);
            if (Hero.onAttrDataChanged != null)
            {
                Hero.onAttrDataChanged(Hero.E_ATTR_DATA.SOULSPLINTER);
            }
        }
    }

    public int Spirit
    {
        get
        {
            return (this.myRoleData != null) ? this.myRoleData.Spirit : 0;
        }
        set
        {
            this.SetAttrWithTips(Hero.E_ATTR_DATA.SPIRIT, value, true);
            if (Hero.onAttrDataChanged != null)
            {
                Hero.onAttrDataChanged(Hero.E_ATTR_DATA.SPIRIT);
            }
        }
    }

    public int ArenaPoint
    {
        get
        {
            return (this.myRoleData != null) ? this.myRoleData.ArenaPoint : 0;
        }
        set
        {
            this.SetAttrWithTips(Hero.E_ATTR_DATA.ARENAPOINT, value, true);
            if (Hero.onAttrDataChanged != null)
            {
                Hero.onAttrDataChanged(Hero.E_ATTR_DATA.ARENAPOINT);
            }
        }
    }

    /// <summary>
    /// The game-point pools are numbered 1 and 2 inside AttrData. These getters need AttrData to
    /// exist.
    /// </summary>
    public int MaxGamePoint01
    {
        get
        {
            return this.AttrData.GetHeroMaxGamePoint(1);
        }
    }

    public int MaxGamePoint02
    {
        get
        {
            return this.AttrData.GetHeroMaxGamePoint(2);
        }
    }

    public int GamePoint01
    {
        get
        {
            return this.AttrData.GetHeroGamePoint(1);
        }
    }

    /// <summary>
    /// The setter passes no pool number. SetHeroGamePoint decides which pool it writes, and the
    /// notice is tagged GAME_POINT2.
    /// </summary>
    public int GamePoint02
    {
        get
        {
            return this.AttrData.GetHeroGamePoint(2);
        }
        set
        {
            this.SetAttrWithTips(Hero.E_ATTR_DATA.GAME_POINT2, value, true);
            if (Hero.onAttrDataChanged != null)
            {
                Hero.onAttrDataChanged(Hero.E_ATTR_DATA.GAME_POINT2);
            }
        }
    }

    /// <summary>
    /// Passes a change amount, not a new total, to AttrData and returns its result.
    /// </summary>
    public bool ChangeGamePoint(int nNum)
    {
        return this.AttrData.ChangeHeroGamePoint(nNum);
    }

    /// <summary>
    /// Creates AttrData on first use and initializes it for the record's role type. The level and
    /// base attributes are applied only when that succeeds. Returns false without a record or when
    /// initialization fails.
    /// </summary>
    public bool InitAttrData()
    {
        if (this.myRoleData != null)
        {
            if (this.AttrData == null)
            {
                this.AttrData = new HeroAttrData();
            }
            if (this.AttrData.InitHeroAttrData(this.myRoleData.RoleType))
            {
                this.AttrData.HeroLevel = this.myRoleData.Level;
                this.AttrData.UpdatePlayerBaseAttr();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Recomputes every attribute. Base attributes come before the advanced ones, FinalAttrIndex 0
    /// to 37 inclusive (38 indices), and DataMove commits the results. Then the hero's Health
    /// component gets the level and five defence values.
    /// </summary>
    public void UpdateAttrData()
    {
        if (this.AttrData == null)
        {
            return;
        }
        this.AttrData.NewAttrData();
        this.AttrData.UpdatePlayerBaseAttr();
        for (int i = 0; i <= 37; i++)
        {
            this.AttrData.UpdatePlayerAdvanceAttr((FinalAttrIndex)i);
        }
        this.AttrData.DataMove();
        if (Hero.MyHero.heroObj != null)
        {
            Health component = Hero.MyHero.heroObj.GetComponent<Health>();
            if (component)
            {
                component.MonsterLevel = Hero.MyHero.Level;
                component.defs[0] = this.AttrData.GetUIAttr(AttrForUI.UI_ARMOR_CLASS, true);
                component.defs[1] = this.AttrData.GetUIAttr(AttrForUI.UI_COLD_RES, true);
                component.defs[2] = this.AttrData.GetUIAttr(AttrForUI.UI_FIRE_RES, true);
                component.defs[3] = this.AttrData.GetUIAttr(AttrForUI.UI_LIGHT_RES, true);
                component.defs[4] = this.AttrData.GetUIAttr(AttrForUI.UI_POISON_RES, true);
            }
        }
    }

    /// <summary>
    /// Clears attributes, then the record, skill seals and the backpack, soul, seal, feather and
    /// pet-skill packs. The depository is not cleared here.
    /// </summary>
    public void ClearAttr()
    {
        if (this.AttrData != null)
        {
            this.AttrData.ClearAttr();
        }
        if (Hero.MyHero.myRoleData != null)
        {
            Hero.MyHero.myRoleData.Clean();
            Hero.MyHero.ClearSkills();
            if (this.HeroBackpack != null)
            {
                this.HeroBackpack.ClearBag();
            }
            if (this.HeroSoulPack != null)
            {
                this.HeroSoulPack.ClearBag();
            }
            if (RefreshManager.MyRefreshManager.m_HeroSealPack != null)
            {
                RefreshManager.MyRefreshManager.m_HeroSealPack.ClearBag();
            }
            if (this.HeroFeatherPack != null)
            {
                this.HeroFeatherPack.ClearBag();
            }
            if (this.HeroPetSkillPack != null)
            {
                this.HeroPetSkillPack.ClearBag();
            }
        }
    }

    /// <summary>
    /// On level-up, each learned skill counts when its own ActiveLevel[0] is at or below the level
    /// and the config of ID + 100 unlocks above it. Example: unlocks at 10 and 20 match levels 10
    /// to 19, so onGotNewSkill fires on each of those levels. The controller is refreshed in all
    /// cases.
    /// </summary>
    public void UpdateSkillData(bool bIsLvUp = false)
    {
        if (bIsLvUp)
        {
            skillsconfig value = null;
            skillsconfig value2 = null;
            foreach (PSkill pSkill in this.myRoleData.PlayerSkill)
            {
                if (skillsconfig.dic.TryGetValue(pSkill.m_nSkillID, out value) && skillsconfig.dic.TryGetValue(pSkill.m_nSkillID + 100, out value2) && (int)value.ActiveLevel[0] <= Hero.MyHero.Level && Hero.MyHero.Level < (int)value2.ActiveLevel[0])
                {
                    if (Hero.onGotNewSkill != null)
                    {
                        Hero.onGotNewSkill();
                    }
                    // Tips and auto-slotting apply only up to level 22 and only for skills with a
                    // screen tip. Every selected slot must be non-null here; UpdateHeroSkill fills
                    // null slots with empty PSkills.
                    if (Hero.MyHero.Level <= 22 && ScreenTipConfig.dic.ContainsKey(pSkill.m_nSkillID))
                    {
                        int num = 0;
                        for (int j = 0; j < this.myRoleData.m_SelectedSkill.Length; j++)
                        {
                            if (pSkill.m_nSkillID == this.myRoleData.m_SelectedSkill[j].m_nSkillID)
                            {
                                num++;
                            }
                        }
                        if (num == 0)
                        {
                            GameTipManager.instance.Push((int)ScreenTipConfig.dic[pSkill.m_nSkillID].TipID, null, null);
                        }
                        // Only on the exact unlock level is the skill put into the first null or
                        // zero-ID bar slot. The result is saved online, and the loop stops after
                        // one placement.
                        if ((int)value.ActiveLevel[0] == Hero.MyHero.Level)
                        {
                            for (int k = 0; k < this.myRoleData.m_SelectedSkill.Length; k++)
                            {
                                if (this.myRoleData.m_SelectedSkill[k] == null)
                                {
                                    this.SetSlotSkill(k, pSkill);
                                    this.UpdateHeroSkill();
                                    if (Game.Instance.NetWorkOk())
                                    {
                                        NetLogic.Instance.NetWork_SaveSkill();
                                    }
                                    break;
                                }
                                if (this.myRoleData.m_SelectedSkill[k].m_nSkillID == 0)
                                {
                                    this.SetSlotSkill(k, pSkill);
                                    this.UpdateHeroSkill();
                                    if (Game.Instance.NetWorkOk())
                                    {
                                        NetLogic.Instance.NetWork_SaveSkill();
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        this.UpdateHeroSkill();
    }

    /// <summary>
    /// Returns the index of the skill among the first 12 PlayerSkill entries. Failing that, it
    /// claims the first slot with ID 0 by writing the ID into it. The skill must already be present
    /// or a free slot must exist.
    /// </summary>
    public int GetSkillIndex(int nSkillID)
    {
        int result = -1;
        for (int i = 0; i < 12; i++)
        {
            if (this.myRoleData.PlayerSkill[i].m_nSkillID == nSkillID)
            {
                return i;
            }
            if (this.myRoleData.PlayerSkill[i].m_nSkillID == 0 && result == -1)
            {
                result = i;
            }
        }
        this.myRoleData.PlayerSkill[result].m_nSkillID = nSkillID;
        return result;
    }

    public void SetPlayerController(PlayerController pcl)
    {
        this.m_Controller = pcl;
        // Raises Hero_GamePoint with no arguments once a controller exists, so game-point
        // listeners refresh.
        Game.Instance.AddNewEvent(GameETypes.Hero_GamePoint, null);
    }

    public void ResetHeroAttrData()
    {
        // Uses the implicit bool test, which is false for a null controller and for a destroyed
        // one.
        if (this.m_Controller)
        {
            this.m_Controller.AttackPower = this.AttrData.GetHeroAttackPower();
            this.m_Controller.HitRate = this.AttrData.GetHeroHitRate();
            this.m_Controller.MFValue = this.AttrData.GetHeroMF();
        }
    }

    /// <summary>
    /// At level 999 or above the threshold is left as it was, but the call still returns true.
    /// Returns false only without a record.
    /// </summary>
    public bool InitExpData()
    {
        if (this.myRoleData != null)
        {
            int level = this.Level;
            if (level < 999)
            {
                this.m_UpLevelNeedExp = HeroExpDatabase.Instance.GetUpExpByLevel(level);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads are floored at 1, and 1 is returned without a record. The setter logs and ignores the
    /// value without a record. Otherwise it raises LEVEL, updates AttrData.HeroLevel (which must
    /// exist) and activates the current mission with a level-up source.
    /// </summary>
    public int Level
    {
        get
        {
            return (this.myRoleData == null) ? 1 : Math.Max(this.myRoleData.Level, 1);
        }
        set
        {
            if (this.myRoleData == null)
            {
                UTools.__LogInfo("Hero.Level Set Error");
                return;
            }
            this.myRoleData.Level = value;
            if (Hero.onAttrDataChanged != null)
            {
                Hero.onAttrDataChanged(Hero.E_ATTR_DATA.LEVEL);
            }
            this.AttrData.HeroLevel = value;
            MissionLogic_Agent.instance.MissionActive(MyHero.myRoleData.getCurrMission(), ActiveSource.Source_LevelUp, new int[]
            {
                this.Level
            });
        }
    }

    public long Exp
    {
        get
        {
            return (this.myRoleData == null) ? 0L : this.myRoleData.Exp;
        }
        // Needs a record. The gain is new minus old, and a tip appears only for a positive gain
        // while CopyManager.isShowCharactorExp is on.
        set
        {
            long exp = this.myRoleData.Exp;
            this.myRoleData.Exp = value;
            long num = -exp + this.myRoleData.Exp;
            if (num > 0L && CopyManager.isShowCharactorExp)
            {
                UIFontEffectManager.AddFontEffect("GetExpTip", new string[]
                {
                    num.ToString()
                }, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
            }
            if (Hero.onAttrDataChanged != null)
            {
                Hero.onAttrDataChanged(Hero.E_ATTR_DATA.EXP);
            }
        }
    }

    /// <summary>
    /// Records the old value and writes the new one for the nine handled types. Any other type
    /// changes nothing and leaves oldValue from the previous call. GAME_POINT2 reads its old value
    /// through GamePoint02 and writes through AttrData. With tip false no effect is raised.
    /// </summary>
    public void SetAttrWithTips(Hero.E_ATTR_DATA type, int newValue, bool tip = true)
    {
        this.m_TmpArrtEventArg.type = type;
        this.m_TmpArrtEventArg.newValue = newValue;
        switch (type)
        {
            case Hero.E_ATTR_DATA.GOLD:
                this.m_TmpArrtEventArg.oldValue = this.myRoleData.Gold;
                this.myRoleData.Gold = newValue;
                break;
            case Hero.E_ATTR_DATA.GEM:
                this.m_TmpArrtEventArg.oldValue = this.myRoleData.Gem;
                this.myRoleData.Gem = newValue;
                break;
            case Hero.E_ATTR_DATA.SPIRIT:
                this.m_TmpArrtEventArg.oldValue = this.myRoleData.Spirit;
                this.myRoleData.Spirit = newValue;
                break;
            case Hero.E_ATTR_DATA.SOULSPLINTER:
                this.m_TmpArrtEventArg.oldValue = this.myRoleData.SoulSplinter;
                this.myRoleData.SoulSplinter = newValue;
                break;
            case Hero.E_ATTR_DATA.ENERGY:
                this.m_TmpArrtEventArg.oldValue = this.myRoleData.Energy;
                this.myRoleData.Energy = newValue;
                break;
            case Hero.E_ATTR_DATA.COURAGEMEDAL:
                this.m_TmpArrtEventArg.oldValue = this.myRoleData.CourageMedal;
                this.myRoleData.CourageMedal = newValue;
                break;
            case Hero.E_ATTR_DATA.GAME_POINT2:
                this.m_TmpArrtEventArg.oldValue = this.GamePoint02;
                this.AttrData.SetHeroGamePoint(newValue);
                break;
            case Hero.E_ATTR_DATA.INHERITCRYSTAL:
                this.m_TmpArrtEventArg.oldValue = this.myRoleData.InheritCrystal;
                this.myRoleData.InheritCrystal = newValue;
                break;
            case Hero.E_ATTR_DATA.ARENAPOINT:
                this.m_TmpArrtEventArg.oldValue = this.myRoleData.ArenaPoint;
                this.myRoleData.ArenaPoint = newValue;
                break;
        }
        if (tip && this.onSetAttrWithEffect != null)
        {
            this.onSetAttrWithEffect(this.m_TmpArrtEventArg);
        }
    }

    /// <summary>
    /// Only reports an HP change to listeners and does not store it; nothing happens without a
    /// listener.
    /// </summary>
    public void SetHPWithEffect(int newValue, bool isCritical)
    {
        if (this.onSetAttrWithEffect != null)
        {
            this.m_TmpArrtEventArg.type = Hero.E_ATTR_DATA.HP;
            this.m_TmpArrtEventArg.newValue = newValue;
            this.m_TmpArrtEventArg.oldValue = this.HP;
            this.m_TmpArrtEventArg.isCritical = isCritical;
            this.onSetAttrWithEffect(this.m_TmpArrtEventArg);
        }
    }

    /// <summary>
    /// Unlike SetHPWithEffect, this also stores the new HP, but only when a listener is subscribed.
    /// The old value is read first, through the clamping HP getter.
    /// </summary>
    public void RecoverHPWithEffect(int newValue, bool isCritical)
    {
        if (this.onSetAttrWithEffect != null)
        {
            this.m_TmpArrtEventArg.type = Hero.E_ATTR_DATA.HP;
            this.m_TmpArrtEventArg.newValue = newValue;
            this.m_TmpArrtEventArg.oldValue = this.HP;
            this.m_TmpArrtEventArg.isCritical = isCritical;
            this.HP = newValue;
            this.onSetAttrWithEffect(this.m_TmpArrtEventArg);
        }
    }

    /// <summary>
    /// MP is updated only when a listener is subscribed.
    /// </summary>
    public void SetMPWithEffect(int newValue)
    {
        if (this.onSetAttrWithEffect != null)
        {
            this.m_TmpArrtEventArg.type = Hero.E_ATTR_DATA.MP;
            this.m_TmpArrtEventArg.newValue = newValue;
            this.m_TmpArrtEventArg.oldValue = this.MP;
            this.MP = newValue;
            this.onSetAttrWithEffect(this.m_TmpArrtEventArg);
        }
    }

    /// <summary>
    /// Gold is updated only when a listener is subscribed. It is written through the Gold property,
    /// which also runs SetAttrWithTips and onAttrDataChanged.
    /// </summary>
    public void SetGoldWithEffect(int newValue)
    {
        if (this.onSetAttrWithEffect != null)
        {
            this.m_TmpArrtEventArg.type = Hero.E_ATTR_DATA.GOLD;
            this.m_TmpArrtEventArg.newValue = newValue;
            this.m_TmpArrtEventArg.oldValue = this.Gold;
            this.Gold = newValue;
            this.onSetAttrWithEffect(this.m_TmpArrtEventArg);
        }
    }

    /// <summary>
    /// In net mode or while connected, the server is asked (request 247 with the monster ID) and
    /// false is returned without local changes. Offline, AddExp with no target level applies the
    /// gain when a record exists.
    /// </summary>
    public bool NetWorkAddExp(int nExp, int MonsterId)
    {
        if (Game.Instance.m_GameMode == GameMode.MODE_NET || Game.Instance.Connected)
        {
            NetLogic.Instance.Net_GetItem(247, MonsterId);
            return false;
        }
        return this.myRoleData != null && this.AddExp(nExp, 0);
    }

    /// <summary>
    /// A ResourceManager callback that receives the loaded clip and the volume as arg. The sound
    /// plays at the hero object, or not at all if there is none.
    /// </summary>
    private static void OnPlay3dSound(UnityEngine.Object clip, object arg)
    {
        if (null != Hero.MyHero.heroObj)
        {
            NGUITools.PlaySound((AudioClip)clip, (float)arg, Hero.MyHero.heroObj);
        }
    }

    private static void OnPlay2dSound(UnityEngine.Object clip, object arg)
    {
        NGUITools.PlaySound((AudioClip)clip, (float)arg);
    }

    public void Die()
    {
        Hero.PlaySound(202);
    }

    /// <summary>
    /// Unknown audio IDs are ignored. The clip is requested from the "Audio" group, with its
    /// configured volume passed through as the callback argument. m_Is3D == 1 picks the positional
    /// callback.
    /// </summary>
    public static void PlaySound(int id)
    {
        if (!AudioConfig.dic.ContainsKey(id))
        {
            return;
        }
        AudioConfig audioConfig = AudioConfig.dic[id];
        if (audioConfig != null)
        {
            if (audioConfig.m_Is3D == 1)
            {
                ResourceManager.MyResMgr.AddRequest(audioConfig.m_Name, "Audio", new ResourceManager.RequestDelegate(Hero.OnPlay3dSound), audioConfig.m_Volume, false, true);
            }
            else
            {
                ResourceManager.MyResMgr.AddRequest(audioConfig.m_Name, "Audio", new ResourceManager.RequestDelegate(Hero.OnPlay2dSound), audioConfig.m_Volume, false, true);
            }
        }
    }

    /// <summary>
    /// Returns false without a record or at level 999 and above. Online, nExp replaces the stored
    /// total, and a nonzero nlevel that differs from the current one applies the level-up steps
    /// once. Offline, experience carries over across as many levels as it covers, and each
    /// threshold must be positive for the loop to end.
    /// </summary>
    public bool AddExp(int nExp, int nlevel = 0)
    {
        if (this.myRoleData != null)
        {
            if (this.Level >= 999)
            {
                return false;
            }
            if (Game.Instance.NetWorkOk())
            {
                this.Exp = (long)nExp;
                if (nlevel != 0 && nlevel != this.Level)
                {
                    this.Level = nlevel;
                    this.m_UpLevelNeedExp = HeroExpDatabase.Instance.GetUpExpByLevel(this.Level);
                    this.UpdateAttrData();
                    this.UpdateSkillData(true);
                    SoulManager.MySoulManager.UpdateSoulEquip();
                    Hero.PlaySound(201);
                    this.m_Controller.PlayUpLevelEffect();
                }
                return true;
            }
            // Example: level 5 with 80 exp, threshold 100 and a gain of 150 makes 230. The first
            // step reaches level 6 with 130 left; if level 6 needs 120, the next step reaches
            // level 7 with 10 stored. The effect and event play once.
            long num = this.Exp + (long)nExp;
            if (num >= (long)this.m_UpLevelNeedExp)
            {
                bool flag = false;
                while (num >= (long)this.m_UpLevelNeedExp)
                {
                    this.Level++;
                    num -= (long)this.m_UpLevelNeedExp;
                    this.m_UpLevelNeedExp = HeroExpDatabase.Instance.GetUpExpByLevel(this.Level);
                    this.UpdateAttrData();
                    this.UpdateSkillData(true);
                    SoulManager.MySoulManager.UpdateSoulEquip();
                    flag = true;
                }
                this.Exp = num;
                if (flag)
                {
                    this.m_Controller.PlayUpLevelEffect();
                    this.m_Controller.SendUpLevelEvent();
                }
                return true;
            }
            // A gain that causes no level-up is added here and the call returns false.
            this.Exp += (long)nExp;
        }
        return false;
    }

    /// <summary>
    /// Refuses at level 1 or below. A result above zero is stored and returns false. At or below
    /// zero the level steps down until the total is no longer negative or level 1 is reached, so a
    /// negative total can remain at level 1.
    /// </summary>
    public bool SubtractExp(int nExp)
    {
        if (this.myRoleData != null)
        {
            if (this.Level <= 1)
            {
                return false;
            }
            long num = this.Exp - (long)nExp;
            if (num <= 0L)
            {
                // The first step adds the threshold of the level being left. Example: level 5 with
                // 20 exp, minus 50, gives -30; if level 5's threshold is 100, the hero drops to
                // level 4 with 70.
                int i = HeroExpDatabase.Instance.GetUpExpByLevel(this.Level);
                while (num < 0L)
                {
                    if (this.Level == 1)
                    {
                        break;
                    }
                    this.Level--;
                    num += (long)i;
                    i = HeroExpDatabase.Instance.GetUpExpByLevel(this.Level);
                    this.UpdateAttrData();
                    this.UpdateSkillData(false);
                    SoulManager.MySoulManager.UpdateSoulEquip();
                }
                this.Exp = num;
                this.m_UpLevelNeedExp = HeroExpDatabase.Instance.GetUpExpByLevel(this.Level);
                return true;
            }
            this.Exp = num;
        }
        return false;
    }

    public void InitHeroSkill()
    {
        if (this.myRoleData != null)
        {
            SkillManager.MySkill.InitHeroSkill();
            this.UpdateHeroSkill();
        }
    }

    /// <summary>
    /// Puts the skill into the bar slot and clears any other slot holding the same ID, so a skill
    /// appears only once on the bar.
    /// </summary>
    public void SetSlotSkill(int slotindex, PSkill skill)
    {
        Hero.MyHero.myRoleData.m_SelectedSkill[slotindex] = skill;
        for (int i = 0; i < Hero.MyHero.myRoleData.m_SelectedSkill.Length; i++)
        {
            if (i != slotindex && Hero.MyHero.myRoleData.m_SelectedSkill[i] != null && skill.m_nSkillID == Hero.MyHero.myRoleData.m_SelectedSkill[i].m_nSkillID)
            {
                Hero.MyHero.myRoleData.m_SelectedSkill[i] = null;
            }
        }
    }

    /// <summary>
    /// Rebuilds the controller's skill tables, but not in guide mode or without a controller. The
    /// three basic attacks get IDs RoleType * 10000 + 100 + 0 to 2 (RoleType 2 gives 20100, 20101
    /// and 20102) and share PlayerSkill[0]'s level array. PlayerSkill[1] fills m_Skills[0].
    /// </summary>
    public void UpdateHeroSkill()
    {
        if (!this.m_Controller)
        {
            return;
        }
        if (Game.Instance.IsGuider)
        {
            return;
        }
        this.m_Controller.m_SkillLv.Clear();
        this.m_Controller.m_Attacks[0] = Hero.MyHero.RoleType * 10000 + 100;
        this.m_Controller.m_Attacks[1] = Hero.MyHero.RoleType * 10000 + 100 + 1;
        this.m_Controller.m_Attacks[2] = Hero.MyHero.RoleType * 10000 + 100 + 2;
        // Level arrays hold [skill level, focus 0, focus 1, focus 2].
        int[] value = new int[]
        {
            this.myRoleData.PlayerSkill[0].m_nSkillLevel,
            this.myRoleData.PlayerSkill[0].FocusLevel[0].Num,
            this.myRoleData.PlayerSkill[0].FocusLevel[1].Num,
            this.myRoleData.PlayerSkill[0].FocusLevel[2].Num
        };
        this.m_Controller.m_SkillLv[this.m_Controller.m_Attacks[0]] = value;
        this.m_Controller.m_SkillLv[this.m_Controller.m_Attacks[1]] = value;
        this.m_Controller.m_SkillLv[this.m_Controller.m_Attacks[2]] = value;
        this.m_Controller.m_Skills[0] = this.myRoleData.PlayerSkill[1].m_nSkillID;
        // Null bar slots become empty PSkills. Slots with an ID are swapped for the learned PSkill
        // from GetSkill, so their levels match the skill list.
        for (int i = 0; i < this.myRoleData.m_SelectedSkill.Length; i++)
        {
            if (this.myRoleData.m_SelectedSkill[i] == null)
            {
                this.myRoleData.m_SelectedSkill[i] = new PSkill();
            }
            if (this.myRoleData.m_SelectedSkill[i].m_nSkillID > 0)
            {
                this.myRoleData.m_SelectedSkill[i] = this.myRoleData.GetSkill(this.myRoleData.m_SelectedSkill[i].m_nSkillID);
            }
            this.m_Controller.m_Skills[i + 1] = this.myRoleData.m_SelectedSkill[i].m_nSkillID;
        }
        // Covers the first four bar slots and gives level arrays only to slots with a positive
        // skill ID.
        for (int j = 0; j < 4; j++)
        {
            if (this.m_Controller.m_Skills[j + 1] > 0)
            {
                int[] value2 = new int[]
                {
                    this.myRoleData.m_SelectedSkill[j].m_nSkillLevel,
                    this.myRoleData.m_SelectedSkill[j].FocusLevel[0].Num,
                    this.myRoleData.m_SelectedSkill[j].FocusLevel[1].Num,
                    this.myRoleData.m_SelectedSkill[j].FocusLevel[2].Num
                };
                this.m_Controller.m_SkillLv[this.m_Controller.m_Skills[j + 1]] = value2;
            }
        }
        this.m_Controller.UpdateCopyUseSkill();
    }

    /// <summary>
    /// Resets the current seal on the first six PlayerSkill entries only. Does nothing without a
    /// record.
    /// </summary>
    public void ClearSkills()
    {
        if (this.myRoleData == null)
        {
            return;
        }
        this.myRoleData.PlayerSkill[0].m_nCurrentSeal = 0;
        this.myRoleData.PlayerSkill[1].m_nCurrentSeal = 0;
        this.myRoleData.PlayerSkill[2].m_nCurrentSeal = 0;
        this.myRoleData.PlayerSkill[3].m_nCurrentSeal = 0;
        this.myRoleData.PlayerSkill[4].m_nCurrentSeal = 0;
        this.myRoleData.PlayerSkill[5].m_nCurrentSeal = 0;
    }

    public int GetUpLevelExp()
    {
        return this.m_UpLevelNeedExp;
    }

    /// <summary>
    /// Checks run in a fixed order: null item, mission-gated item uids, type 21 (rename, which
    /// skips the death and usability checks), dying, usability, then level. Type-specific handling
    /// follows. Anything not handled ends with server request 23 and the item's action, whose
    /// result is returned.
    /// </summary>
    public bool UseItem(InvGameItem item, InvEquipment equipment = null)
    {
        if (item == null)
        {
            return false;
        }
        int currMission = MyHero.myRoleData.getCurrMission();
        // Item uids 330001 to 330003 need current mission 301, and 330101 to 330103 need 1001.
        // Otherwise a message box is shown and false is returned.
        if ((long)item.baseItem.uid == 330001L || (long)item.baseItem.uid == 330002L || (long)item.baseItem.uid == 330003L)
        {
            if (currMission != 301)
            {
                MessageBox.Show("tip", "MissionNotAccept", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6, null, null, null, null, null, null, null, false);
                return false;
            }
        }
        if ((long)item.baseItem.uid == 330101L || (long)item.baseItem.uid == 330102L || (long)item.baseItem.uid == 330103L)
        {
            if (currMission != 1001)
            {
                MessageBox.Show("tip", "MissionNotAccept", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6, null, null, null, null, null, null, null, false);
                return false;
            }
        }
        int type = (int)item.baseItem.type;
        if (type == 21)
        {
            UIUpRoleNickNameFrame.m_item = item;
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_UP_ROLE_NICKNAME_FRAME, null, false);
            return true;
        }
        if (this.m_Controller != null && this.m_Controller.m_bDieing)
        {
            return false;
        }
        if (!item.IsUseable())
        {
            return false;
        }
        if (Hero.MyHero.Level < (int)item.baseItem.limitlevel)
        {
            UIFontEffectManager.AddFontEffect("ItemLevelUnSatisfy", new string[]
            {
                Hero.MyHero.Level.ToString(),
                item.baseItem.limitlevel.ToString()
            }, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
            return false;
        }
        // Type 5 stacks larger than one open the quantity frame. A single type 5 item falls
        // through to the generic action path at the end. Action type 3 first checks the gift box
        // using its three params parsed as ints.
        if (type == 5)
        {
            ActionBase actionBase = GameConfig.Instance.ActionDB.FindActionByID((int)item.baseItem.actionID);
            if (actionBase == null)
            {
                return false;
            }
            if (actionBase.ActionType == 3)
            {
                int num = int.Parse(actionBase.param1);
                int num2 = int.Parse(actionBase.param2);
                int num3 = int.Parse(actionBase.param3);
                if (!GiftManager.MyGiftManager.IsCanGetGiftBox(num, num2, num3, 1))
                {
                    return false;
                }
            }
            if (item.m_ItemNum > 1)
            {
                UseItemFrame.m_UseItem = item;
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_USE_ITEM_FRAME, null, false);
                return true;
            }
        }
        // Types 6 and 27 open their chest or box UI and return true without the generic action
        // path.
        if (type == 6)
        {
            ChestManager.MyChestManager.UseChest(item);
            TreasureFrame.type = ChestType.Type_Normal;
            if (ChestManager.MyChestManager.onOpenChest != null)
            {
                ChestManager.MyChestManager.onOpenChest();
            }
            return true;
        }
        if (type == 27)
        {
            ChestManager.MyChestManager.boxID = (int)item.baseItem.uid;
            ChestManager.MyChestManager.invgameitem = item;
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ORNAMENTSBOX_FRAME, null, false);
            return true;
        }
        // Type 10 opens its UI only in a city and otherwise shows a "UseNotInCity" tip; both cases
        // return true.
        if (type == 10)
        {
            if (this.InCity)
            {
                if (ItemProduceManager.MyItemProduceManager.onOpenUI != null)
                {
                    ItemProduceManager.MyItemProduceManager.onOpenUI();
                }
            }
            else
            {
                object[] args = new object[]
                {
                    "UseNotInCity",
                    null,
                    true
                };
                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, args);
            }
            return true;
        }
        // Type 17 needs a free pet slot and uses EffectTime as the PetConfig key. Once the slot
        // check passes it returns true, whether or not a request was sent.
        if (type == 17)
        {
            if (PetManager.MyPetManager.PetSlotEmptyNum() <= 0)
            {
                UIFontEffectManager.AddFontEffect("PetSlotMax", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                return false;
            }
            int num4 = (int)item.baseItem.EffectTime;
            if (PetConfig.dic.ContainsKey(num4))
            {
                string petName = Localization.instance.Get(PetConfig.dic[num4].PetName);
                if (Game.Instance.NetWorkOk())
                {
                    NetLogic.Instance.UsePetItem((int)item.ItemUID, petName);
                }
            }
            return true;
        }
        else
        {
            // Type 19 stacks open the quantity frame. A single item is refused once the first pet
            // has reached the hero's level. Online with a pet, it is sent to the server. With no
            // pet, or offline, it falls through to the generic path.
            if (type == 19)
            {
                if (item.m_ItemNum > 1)
                {
                    UseItemFrame.m_UseItem = item;
                    CommonUIManager.Instance.ShowUI(ID_FRAME.ID_USE_ITEM_FRAME, null, false);
                    return true;
                }
                if (MyHero.myRoleData.m_Pets[0] != null && MyHero.myRoleData.m_Pets[0].Level >= MyHero.Level)
                {
                    UIFontEffectManager.AddFontEffect("PetLevelMax", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                    return false;
                }
                if (Game.Instance.NetWorkOk() && MyHero.myRoleData.m_Pets[0] != null)
                {
                    NetLogic.Instance.PetOperate_useitemtopet((int)item.ItemUID, 1, MyHero.myRoleData.m_Pets[0].m_nPetUID);
                    return true;
                }
            }
            NetLogic.Instance.CostMoneyAndOther(23, (int)item.ItemUID, 1, null, -1);
            return ActionManager.Instance.PlayAction((int)item.baseItem.actionID);
        }
    }

    /// <summary>
    /// Combines eight handlers so one call removes a UID from each pack in turn: backpack,
    /// depository, soul pack, temp backpack, then the seal, refresh, disenchant and disenchant-temp
    /// packs. Each delegate binds the pack instance present now, so a pack replaced later is not
    /// reached.
    /// </summary>
    private void DeleteItemFunction()
    {
        this.onDeleteItemByUID = (Hero.DeleteItemByUID)Delegate.Combine(this.onDeleteItemByUID, new Hero.DeleteItemByUID(Hero.MyHero.HeroBackpack.DeleteItemByUID));
        this.onDeleteItemByUID = (Hero.DeleteItemByUID)Delegate.Combine(this.onDeleteItemByUID, new Hero.DeleteItemByUID(Hero.MyHero.HeroDepository.DeleteItemByUID));
        this.onDeleteItemByUID = (Hero.DeleteItemByUID)Delegate.Combine(this.onDeleteItemByUID, new Hero.DeleteItemByUID(Hero.MyHero.HeroSoulPack.DeleteItemByUID));
        this.onDeleteItemByUID = (Hero.DeleteItemByUID)Delegate.Combine(this.onDeleteItemByUID, new Hero.DeleteItemByUID(Hero.MyHero.DeleteTempPackItemByUID));
        this.onDeleteItemByUID = (Hero.DeleteItemByUID)Delegate.Combine(this.onDeleteItemByUID, new Hero.DeleteItemByUID(RefreshManager.MyRefreshManager.m_HeroSealPack.DeleteItemByUID));
        this.onDeleteItemByUID = (Hero.DeleteItemByUID)Delegate.Combine(this.onDeleteItemByUID, new Hero.DeleteItemByUID(RefreshManager.MyRefreshManager.m_HeroRefreshPack.DeleteItemByUID));
        this.onDeleteItemByUID = (Hero.DeleteItemByUID)Delegate.Combine(this.onDeleteItemByUID, new Hero.DeleteItemByUID(RefreshManager.MyRefreshManager.m_HeroDisenchantPack.DeleteItemByUID));
        this.onDeleteItemByUID = (Hero.DeleteItemByUID)Delegate.Combine(this.onDeleteItemByUID, new Hero.DeleteItemByUID(RefreshManager.MyRefreshManager.m_HeroDisenchantTempPack.DeleteItemByUID));
    }

    /// <summary>
    /// Removes only the first temp item with the UID. The break right after RemoveAt keeps the loop
    /// from reading past the shortened list.
    /// </summary>
    public void DeleteTempPackItemByUID(int uID)
    {
        int i = 0;
        int count = Hero.MyHero.myRoleData.TempBackpackItems.Count;
        while (i < count)
        {
            InvGameItem invGameItem = Hero.MyHero.myRoleData.TempBackpackItems[i];
            if (invGameItem.ItemUID == uID)
            {
                Hero.MyHero.myRoleData.TempBackpackItems.RemoveAt(i);
                break;
            }
            i++;
        }
    }

    /// <summary>
    /// Refuses types 0 and 5, and type 1 items with a gem in socket 0. Online, the sale goes to the
    /// server (request 18) and gold is not changed locally. Offline, the item is deleted from all
    /// packs and, with bNeedAdd, its itemprice is added to Gold. The name in the tip is wrapped in
    /// NGUI colour tags.
    /// </summary>
    public void SellItem(InvGameItem item, bool bNeedAdd = true)
    {
        if (item == null)
        {
            return;
        }
        string text = Localization.instance.Get(item.baseItem.name);
        string[] array = new string[1];
        if ((int)item.baseItem.type == 0 || (int)item.baseItem.type == 5)
        {
            UIFontEffectManager.AddFontEffect("SellFailCosCant", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
            return;
        }
        if ((int)item.baseItem.type == 1 && item.mSocket != null && item.mSocket.Length > 0 && item.mSocket[0] != null)
        {
            UIFontEffectManager.AddFontEffect("SellFailCosSocket", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther(18, (int)item.ItemUID, (int)item.baseItem.uid, null, -1);
            if (bNeedAdd)
            {
                array[0] = "[" + item.ItemColorHex + "]" + text + "[-]";
                UIFontEffectManager.AddFontEffect("SellItemSuccess", array, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                if (Hero.OnSellItem != null)
                {
                    Hero.OnSellItem();
                }
            }
        }
        else
        {
            if (this.onDeleteItemByUID != null)
            {
                this.onDeleteItemByUID((int)item.ItemUID);
            }
            if (bNeedAdd)
            {
                array[0] = "[" + item.ItemColorHex + "]" + text + "[-]";
                UIFontEffectManager.AddFontEffect("SellItemSuccess", array, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                Hero.MyHero.Gold += (int)item.baseItem.itemprice;
                if (Hero.OnSellItem != null)
                {
                    Hero.OnSellItem();
                }
            }
        }
    }

    /// <summary>
    /// The server is told first (request 20). Bit 0 of the mask sells quality 1, bit 1 quality 2
    /// and bit 2 quality 3 type-1 items. Bit 3 sells items the current role cannot use: type 1 or
    /// 10 in the backpack, type 1 only in the temp pack. Example: mask 5 sells quality 1 and 3. No
    /// gold is added locally.
    /// </summary>
    public void NetOnceSell(int nMask)
    {
        NetLogic.Instance.CostMoneyAndOther(20, nMask, -1, null, -1);
        int i = 0;
        InvGameItem invGameItem = null;
        bool flag = (nMask & 1) > 0;
        bool flag2 = (nMask >> 1 & 1) > 0;
        bool flag3 = (nMask >> 2 & 1) > 0;
        bool flag4 = (nMask >> 3 & 1) > 0;
        // The index advances only for kept items. After a deletion it stays put, and the loop
        // relies on the deletion handlers removing the item so the next one moves into slot i.
        while (i < Hero.MyHero.myRoleData.BackpackItems.Count)
        {
            invGameItem = Hero.MyHero.myRoleData.BackpackItems[i];
            if ((int)invGameItem.baseItem.type == 0 || (int)invGameItem.baseItem.type == 5)
            {
                i++;
            }
            else if ((int)invGameItem.baseItem.type == 1 && invGameItem.mSocket != null && invGameItem.mSocket.Length > 0 && invGameItem.mSocket[0] != null)
            {
                i++;
            }
            else if ((int)invGameItem.baseItem.quality == 1 && flag && (int)invGameItem.baseItem.type == 1)
            {
                if (this.onDeleteItemByUID != null)
                {
                    this.onDeleteItemByUID((int)invGameItem.ItemUID);
                }
                if (Hero.OnSellItem != null)
                {
                    Hero.OnSellItem();
                }
            }
            else
            {
                if ((int)invGameItem.baseItem.quality == 2 && flag2 && (int)invGameItem.baseItem.type == 1)
                {
                    if (this.onDeleteItemByUID != null)
                    {
                        this.onDeleteItemByUID((int)invGameItem.ItemUID);
                    }
                    if (Hero.OnSellItem != null)
                    {
                        Hero.OnSellItem();
                    }
                    continue;
                }
                if ((int)invGameItem.baseItem.quality == 3 && flag3 && (int)invGameItem.baseItem.type == 1)
                {
                    if (this.onDeleteItemByUID != null)
                    {
                        this.onDeleteItemByUID((int)invGameItem.ItemUID);
                    }
                    if (Hero.OnSellItem != null)
                    {
                        Hero.OnSellItem();
                    }
                    continue;
                }
                if (flag4 && ((int)invGameItem.baseItem.limitrole >> this.RoleType - 1 & 1) == 0 && ((int)invGameItem.baseItem.type == 1 || (int)invGameItem.baseItem.type == 10))
                {
                    if (this.onDeleteItemByUID != null)
                    {
                        this.onDeleteItemByUID((int)invGameItem.ItemUID);
                    }
                    if (Hero.OnSellItem != null)
                    {
                        Hero.OnSellItem();
                    }
                    continue;
                }
                i++;
            }
        }
        // Unlike the backpack pass, the temp pack pass has no type 0 or 5 or socket exclusions.
        i = 0;
        while (i < Hero.MyHero.myRoleData.TempBackpackItems.Count)
        {
            invGameItem = Hero.MyHero.myRoleData.TempBackpackItems[i];
            if ((int)invGameItem.baseItem.quality == 1 && flag && (int)invGameItem.baseItem.type == 1)
            {
                if (this.onDeleteItemByUID != null)
                {
                    this.onDeleteItemByUID((int)invGameItem.ItemUID);
                }
                if (Hero.OnSellItem != null)
                {
                    Hero.OnSellItem();
                }
            }
            else if ((int)invGameItem.baseItem.quality == 2 && flag2 && (int)invGameItem.baseItem.type == 1)
            {
                if (this.onDeleteItemByUID != null)
                {
                    this.onDeleteItemByUID((int)invGameItem.ItemUID);
                }
                if (Hero.OnSellItem != null)
                {
                    Hero.OnSellItem();
                }
            }
            else if ((int)invGameItem.baseItem.quality == 3 && flag3 && (int)invGameItem.baseItem.type == 1)
            {
                if (this.onDeleteItemByUID != null)
                {
                    this.onDeleteItemByUID((int)invGameItem.ItemUID);
                }
                if (Hero.OnSellItem != null)
                {
                    Hero.OnSellItem();
                }
            }
            else
            {
                if (!flag4 || ((int)invGameItem.baseItem.limitrole >> this.RoleType - 1 & 1) != 0 || (int)invGameItem.baseItem.type != 1)
                {
                    i++;
                    continue;
                }
                if (this.onDeleteItemByUID != null)
                {
                    this.onDeleteItemByUID((int)invGameItem.ItemUID);
                }
                if (Hero.OnSellItem != null)
                {
                    Hero.OnSellItem();
                }
            }
        }
    }

    /// <summary>
    /// Sells every type-1 item of quality nIndex through SellItem without per-item tips or gold. It
    /// then shows one count tip and adds the summed itemprice. Gold is set even when the sum is 0,
    /// so change notices still fire. The index stays put after each sale, as in NetOnceSell.
    /// </summary>
    public void OneKeySell(int nIndex)
    {
        int count = Hero.MyHero.myRoleData.BackpackItems.Count;
        if (count <= 0)
        {
            return;
        }
        int i = 0;
        int num = 0;
        int num2 = 0;
        InvGameItem invGameItem = Hero.MyHero.myRoleData.BackpackItems[i];
        while (i < Hero.MyHero.myRoleData.BackpackItems.Count)
        {
            invGameItem = Hero.MyHero.myRoleData.BackpackItems[i];
            if ((int)invGameItem.baseItem.quality == nIndex && (int)invGameItem.baseItem.type == 1)
            {
                this.SellItem(invGameItem, false);
                num += (int)invGameItem.baseItem.itemprice;
                num2++;
            }
            else
            {
                i++;
            }
        }
        if (num2 > 0)
        {
            UIFontEffectManager.AddFontEffect("OneKeySellSuccess", new string[]
            {
                num2.ToString()
            }, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
        }
        Hero.MyHero.Gold += num;
    }

    /// <summary>
    /// Sells every item, of any type, whose limitrole lacks the current role's bit. Each sale shows
    /// its own tip and, offline, adds gold through SellItem.
    /// </summary>
    public void OneKeySellOther()
    {
        int count = Hero.MyHero.myRoleData.BackpackItems.Count;
        if (count <= 0)
        {
            return;
        }
        int i = 0;
        InvGameItem item = Hero.MyHero.myRoleData.BackpackItems[i];
        while (i < Hero.MyHero.myRoleData.BackpackItems.Count)
        {
            item = Hero.MyHero.myRoleData.BackpackItems[i];
            if (((int)item.baseItem.limitrole >> this.RoleType - 1 & 1) == 0)
            {
                this.SellItem(item, true);
            }
            else
            {
                i++;
            }
        }
    }

    public void DeleteItem(InvGameItem item)
    {
        // Invokes the handlers without a null check, so OnHeroObjAttach must already have bound
        // them.
        this.onDeleteItemByUID(item.ItemUID);
    }

    public int mFightPower
    {
        get
        {
            return this.myRoleData.mFightPower;
        }
    }

    public bool mHangOn
    {
        get
        {
            return this.m_bHangOn;
        }
    }

    public float mHangOnTime
    {
        get
        {
            // Seconds since BeginHangOn. Since the start time is 0 when not hanging on, this then
            // returns Time.time itself.
            return Time.time - this.m_fHangOnTime;
        }
    }

    /// <summary>
    /// Minutes elapsed times mOnceHangOnExp, truncated toward zero. Example: 90 seconds at 300 per
    /// minute gives 1.5 * 300 = 450. Returns 0 while not started.
    /// </summary>
    public int mTotalHangOnExp
    {
        get
        {
            float num = 0f;
            if (this.m_fHangOnTime != 0f)
            {
                num = (Time.time - this.m_fHangOnTime) / 60f * (float)this.mOnceHangOnExp;
            }
            return (int)num;
        }
    }

    /// <summary>
    /// The server is asked when online, but local state and listeners update either way. EndHangOn
    /// mirrors this and resets the start time to 0.
    /// </summary>
    public void BeginHangOn()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.AskHongOn(true);
        }
        this.m_bHangOn = true;
        this.m_fHangOnTime = Time.time;
        if (this.onBeginHangOn != null)
        {
            this.onBeginHangOn();
        }
    }

    public void EndHangOn()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.AskHongOn(false);
        }
        this.m_bHangOn = false;
        this.m_fHangOnTime = 0f;
        if (this.onEndHangOn != null)
        {
            this.onEndHangOn();
        }
    }

    /// <summary>
    /// Recomputes attributes and then raises an HP change so listeners read the new values.
    /// onAttrDataChanged must have a subscriber, since it is invoked unchecked.
    /// </summary>
    public void RefreshMainFrameAttr()
    {
        this.UpdateAttrData();
        Hero.onAttrDataChanged(Hero.E_ATTR_DATA.HP);
    }

    /// <summary>
    /// These gates return false without a record. Mission checks use getCurrMission() with a strict
    /// greater-than (above 1, 14, 32 and 126), and level checks are inclusive (16 and 20).
    /// </summary>
    public bool EnableRoleMenu()
    {
        return Hero.MyHero.myRoleData != null && Hero.MyHero.myRoleData.getCurrMission() > 1;
    }

    public bool EnableSaoDang()
    {
        return Hero.MyHero.myRoleData != null && Hero.MyHero.myRoleData.getCurrMission() > 14;
    }

    public bool EnableEliteCopy()
    {
        return Hero.MyHero.myRoleData != null && Hero.MyHero.myRoleData.getCurrMission() > 32 && Hero.MyHero.Level >= 16;
    }

    public bool EnableMultiCopy()
    {
        return Hero.MyHero.myRoleData != null && Hero.MyHero.Level >= 20;
    }

    public bool EnableDemonGallery()
    {
        return Hero.MyHero.myRoleData != null && Hero.MyHero.myRoleData.getCurrMission() > 126;
    }
}

using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>
/// Local combat and missions offline: a skill cast on a monster in reach, a buff that applies and
/// expires, a kill with its drop, and a kill mission counting to its end.
/// </summary>
[Collection("Engine")]
public class CombatTests
{
    const int SKILL = 9001;
    const int MONSTER_TYPE = 2001;

    const string ItemColumns = "uid,name,type,numberOfStack,quality,TypeString,iconName,eqpartID,dropPrefab,EQslot,limitrole,itemprice,limitlevel,needStr,needDex,needInt,needSta,atkValue,defValue,critical,dodge,HpValue,MpValue,ExtraAtkMin,ExtraAtkMax,ExtraHPMin,ExtraHPMax,AllRes,FireRes,ColdRes,LightRes,PoisonRes,itemLevel,SkillID,actionID,Consumable,Broadcast,Socket,LearnSkillID,EffectTime,ExistTime,CreateRule,Detail,description,SellType";
    const string ItemTypes = "int,string,int,int,int,string,string,int,int,int,int,int,int,int,int,int,int,int[],int[],int[],int[],int[],int[],int,int,int,int,int[],int[],int[],int[],int[],int,int,int,int,int,int,int,int,int,int,string,string,int";

    public CombatTests()
    {
        EngineHost.Reset();
        Game.Instance.m_GameMode = GameMode.MODE_SIGNLE;
        GameConfig.Instance.Start();
        UnityEngine.Random.seed = 5;

        Hero.HeroRecycle();
        Hero.MyHero.myRoleData = new RoleDataRaw();
        Hero.MyHero.myRoleData.RoleType = 1;
        Hero.MyHero.myRoleData.Level = 10;
        Hero.onAttrDataChanged = delegate(Hero.E_ATTR_DATA type) { };
        Hero.onMissionChanged = null;

        // Damage coefficients: defence reduction AC / (AC + (0 + 0·L)·L + 160), capped at 0.75,
        // defence divided by 4; critical chance rate / (rate + (1 + 0·L)·L + 0).
        SetDefine(GameDefineNum.GameDefine_AC_Reduce, 0f, 0f, 160f);
        SetDefine(GameDefineNum.GameDefine_Damage_ReduceMax, 0.75f);
        SetDefine(GameDefineNum.GameDefine_Damage_Reduce, 4f);
        SetDefine(GameDefineNum.GameDefine_Cri_Count, 1f, 0f, 0f);
        SetDefine(GameDefineNum.GameDefine_Cri_Multiple, 2f);
        new GameObject("SceneDefine").AddComponent<SceneDefine>();

        skillsconfig skill = new skillsconfig();
        skill.SkillID = SKILL;
        skill.Type = 0;
        skill.Attribute = 0;
        skill.LogicID = 0; // the base skill logic (SKILL_LOGIC_ID.SkillLogicID_BASE)
        skill.RangeType = TargetsFindLogic.FIND_SECTOR;
        skill.Distance = 5f;
        skill.Cos = 0.5f;
        skill.nDamageUpPer = 150f;
        skill.nParam5 = new ObscuredInt[] { 20 };
        skill.DamageWave = 0f;
        skill.SkillFocus = new ObscuredInt[0];
        skill.nUFBuff0 = new ObscuredInt[0];
        skill.nUFBuff1 = new ObscuredInt[0];
        skill.nFBuff0 = new ObscuredInt[0];
        skill.nFBuff1 = new ObscuredInt[0];
        skillsconfig.dic[SKILL] = skill;
    }

    static void SetDefine(GameDefineNum type, params float[] num)
    {
        GameDefine row = new GameDefine();
        row.ID = (int)type;
        row.Num = num;
        GameDefine.dic[(int)type] = row;
    }

    static void Feed(string table, string text)
    {
        ResourceLoadingManager.s_Buff.Last(cb => cb.name == table).onConfigLoaded(table, text);
    }

    /// <summary>
    /// A monster on layer 9 with health, defence and a buff manager, started as the scene does.
    /// </summary>
    static Health Monster(string name, Vector3 pos, int hp, int def)
    {
        GameObject go = new GameObject(name);
        go.layer = 9;
        go.transform.position = pos;
        go.AddComponent<BoxCollider>();
        BuffManager buffs = go.AddComponent<BuffManager>();
        buffs.m_BuffList = new BuffInfo[4];
        for (int i = 0; i < buffs.m_BuffList.Length; ++i)
        {
            buffs.m_BuffList[i] = new BuffInfo();
        }
        Health health = go.AddComponent<Health>();
        health.MaxHP = hp;
        health.defs[0] = def;
        health.DropMoneyRandom = -1;
        return health;
    }

    /// <summary>
    /// The hero's summon (layer 22, the player's side) at the origin facing +z, attack 200.
    /// </summary>
    static GameObject Attacker()
    {
        GameObject go = new GameObject("summon");
        go.layer = 22;
        go.AddComponent<Health>();
        MonsterAI ai = go.AddComponent<MonsterAI>();
        ai.m_AttackPow = 200f;
        return go;
    }

    /// <summary>
    /// Casts the skill as PlayerController.CheckHitted does: the find logic of its range type on
    /// the enemy layers, then the skill logic of its logic id.
    /// </summary>
    static void Cast(GameObject attacker)
    {
        skillsconfig skill = skillsconfig.dic[SKILL];
        TargetsFindLogic find = FindLogicManager.Instance().GetLogicByID(skill.RangeType);
        find.Init(skillLogicManager.Instance().GetEnimy_MaskLayerByPlayer(attacker.layer), null);
        var enemies = find.Find(attacker, skill.RangeType, skill.Distance, skill.Cos);
        SkillLogic logic = skillLogicManager.Instance().GetLogicByID(skill.LogicID);
        logic.Init(enemies, null, attacker, skill, attacker.transform, null);
        logic.CastSkill(false);
    }

    [Fact]
    public void SkillHitLowersTheMonsterHealthByTheSkillAndAttributes()
    {
        Health front = Monster("front", new Vector3(0, 0, 2), 1000, 40);
        Health behind = Monster("behind", new Vector3(0, 0, -2), 1000, 40);
        Health far = Monster("far", new Vector3(0, 0, 9), 1000, 40);
        EngineHost.RunFrame();
        GameObject attacker = Attacker();

        Cast(attacker);

        // 200 × 150% + 20 = 320; minus defence 40 / 4 = 310; reduction 40 / (40 + 160) = 0.2
        // leaves 248.
        Assert.Equal(1000 - 248, front.health);
        Assert.Same(attacker, front.m_Attacker);
        // Out of the sector, and out of reach: untouched.
        Assert.Equal(1000, behind.health);
        Assert.Equal(1000, far.health);
        Assert.False(front.dead);
    }

    /// <summary>
    /// A monster's threat (HateControl, whose messages MonsterAI takes): the player seen first
    /// holds 40, each blow adds twice its damage, whoever strikes.
    /// </summary>
    [Fact]
    public void BlowsAddThreatToAMonsterThatAlreadyHasATarget()
    {
        GameObject monster = new GameObject("monster");
        HateControl hate = monster.AddComponent<HateControl>();
        hate.m_MsgToReceive = monster;
        GameObject hero = new GameObject("hero");
        GameObject other = new GameObject("other");
        EngineHost.RunFrame();

        hate.AddHateBySee(hero);
        hate.AddHateByDmg(hero, 30f);
        hate.AddHateByDmg(other, 100f);
        EngineHost.RunFrame();
        Assert.Equal(2, hate.GetHateCount());

        // 3.5 s on: the hero's 100 has lost 20 a second twice (the seen 40 alone would be gone).
        for (int i = 0; i < 105; ++i)
        {
            EngineHost.RunFrame();
        }
        Assert.Equal(2, hate.GetHateCount());
    }

    /// <summary>
    /// The hero on its character model, as usePhoton spawns the master: its controller takes the
    /// skill of a skill slot, and the hit lands at the animation's damage key (DoAttackDmg).
    /// </summary>
    [Fact]
    public void HeroSkillHitLowersTheMonsterHealthByTheSkillAndTheHerosAttack()
    {
        skillsconfig.dic[SKILL].Type = 1; // a skill of the skill slots
        Health front = Monster("front", new Vector3(0, 0, 2), 1000, 40);
        Health far = Monster("far", new Vector3(0, 0, 9), 1000, 40);
        PlayerController pc = HeroOnItsModel();
        GameObject hero = pc.gameObject;
        Hero.MyHero.AttrData.SetFinalAttr(FinalAttrIndex.FinalAttr_AttackPower, 200);
        pc.m_Skills[1] = SKILL;
        pc.m_SkillLv[SKILL] = new int[] { 0, 0, 0, 0 };

        // A loaded scene that is no city (SceneDefine.m_bCity off): the skill slots hold the
        // combat skills.
        ResourceLoadingManager.STATUS status = ResourceLoadingManager.s_Status;
        ResourceLoadingManager.s_Status = ResourceLoadingManager.STATUS.NOTHING;
        try
        {
            Assert.False(Hero.MyHero.InCity);
            pc.CmdSkillsById(SKILL);
            pc.DoAttackDmg();
        }
        finally
        {
            ResourceLoadingManager.s_Status = status;
        }

        // Attack 200 (no weapon, no strength) × 150% + 20 = 320; minus defence 40 / 4 = 310;
        // reduction 40 / (40 + 160) = 0.2 leaves 248.
        Assert.Equal(1000 - 248, front.health);
        Assert.Same(hero, front.m_Attacker);
        Assert.Equal(1000, far.health);
    }

    /// <summary>The hero's character model, spawned as the master and joined to Hero.</summary>
    static PlayerController HeroOnItsModel()
    {
        new GameObject("PathPoint").AddComponent<PathControllerManager>();
        EngineHost.ResourcesPath = UnityPlayer.Program.ReadSettings(new string[0])["resources"];
        VIP.dic[0] = new VIP();
        GameObject hero = (GameObject)Object.Instantiate(Resources.Load("Character/zj1001"));
        RoleData role = hero.GetComponent<RoleData>();
        role.DataRaw = Hero.MyHero.myRoleData;
        role.IsMaster = true;
        PlayerController pc = hero.GetComponent<PlayerController>();
        Hero.MyHero.heroObj = hero;
        Hero.MyHero.SetPlayerController(pc);
        EngineHost.RunFrame();
        return pc;
    }

    /// <summary>
    /// A summon's critical hit doubles its damage (GameDefine_Cri_Multiple 2) while the hero, on
    /// his model, has a crit-damage stat of his own: the summon's hit does not take it.
    /// </summary>
    [Fact]
    public void SummonsCriticalHitDoublesItsDamageWithoutTheHerosCritDamage()
    {
        Health front = Monster("front", new Vector3(0, 0, 2), 1000, 40);
        HeroOnItsModel();
        Hero.MyHero.AttrData.SetFinalAttr(FinalAttrIndex.FinalAttr_CriDamage, 500);
        Assert.Equal(500, Hero.MyHero.AttrData.GetUIAttr(AttrForUI.UI_CRI_DAMAGE, true));
        GameObject attacker = Attacker();
        attacker.GetComponent<MonsterAI>().HitRate = 1; // rate 1 / (1 + 0): every hit a crit

        Cast(attacker);

        // 248 as in the summon's plain hit, × 2.
        Assert.Equal(1000 - 496, front.health);
    }

    [Fact]
    public void LimitBuffForbidsMovingUntilItExpires()
    {
        buffconfig limit = new buffconfig();
        limit.BuffID = 501;
        limit.nBuffType = 3;
        limit.nMutal = 501;
        limit.nLogicId = 2;
        limit.nParam0 = 1;
        limit.ContinuousTime = 0.5f;
        limit.nMaxCount = 1;
        buffconfig.dic[501] = limit;
        Health monster = Monster("monster", new Vector3(0, 0, 2), 1000, 0);
        EngineHost.RunFrame();
        BuffManager buffs = monster.GetComponent<BuffManager>();

        Assert.True(buffs.AddBuff(501));

        Assert.True(buffs.HasBuff(501));
        Assert.False(buffs.CanDoActioon(BUFF_LIMIT.BUFF_LIMIT_CANT_MOVE));
        Assert.True(buffs.CanDoActioon(BUFF_LIMIT.BUFF_LIMIT_CANT_USESKILL));
        float end = Time.time + limit.ContinuousTime;
        while (Time.time <= end + 0.1f)
        {
            EngineHost.RunFrame();
        }
        Assert.False(buffs.HasBuff(501));
        Assert.True(buffs.CanDoActioon(BUFF_LIMIT.BUFF_LIMIT_CANT_MOVE));
    }

    [Fact]
    public void ImmunityBuffRefusesBuffsOfItsType()
    {
        buffconfig immunity = new buffconfig();
        immunity.BuffID = 601;
        immunity.nMutal = 601;
        immunity.nLogicId = 9;
        immunity.nParam0 = 3;
        immunity.ContinuousTime = 10f;
        buffconfig.dic[601] = immunity;
        buffconfig limit = new buffconfig();
        limit.BuffID = 501;
        limit.nBuffType = 3;
        limit.nMutal = 501;
        limit.nLogicId = 2;
        limit.nParam0 = 1;
        limit.ContinuousTime = 10f;
        buffconfig.dic[501] = limit;
        Health monster = Monster("monster", new Vector3(0, 0, 2), 1000, 0);
        EngineHost.RunFrame();
        BuffManager buffs = monster.GetComponent<BuffManager>();

        Assert.True(buffs.AddBuff(601));
        Assert.False(buffs.AddBuff(501));

        Assert.False(buffs.HasBuff(501));
        Assert.True(buffs.CanDoActioon(BUFF_LIMIT.BUFF_LIMIT_CANT_MOVE));
    }

    [Fact]
    public void KilledMonsterDiesAndDropsByTheDropTable()
    {
        // The drop table: drop 77 gives item 120001 always and item 120002 never.
        Feed("ItemDrop", "ID,ItemID,Rate\nint,int[],int[]\nID,ItemID,Rate\n77,120001:120002,100:0\n");
        string[] cols = new string[45];
        cols[0] = "120001"; cols[1] = "item_ore"; cols[2] = "12"; cols[3] = "20"; cols[4] = "1"; cols[8] = "1";
        string[] cols2 = (string[])cols.Clone();
        cols2[0] = "120002";
        Feed("itemconfig", ItemColumns + "\n" + ItemTypes + "\n" + ItemColumns + "\n" + string.Join(",", cols) + "\n" + string.Join(",", cols2) + "\n");
        Feed("DropItemConfig", "m_Id,m_Name\nint,string\nm_Id,m_Name\n1,drop_box\n");
        string res = Path.Combine(Path.GetTempPath(), "CombatTests_" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(res, "DropItem"));
        File.WriteAllText(Path.Combine(res, "DropItem", "drop_box.prefab.json"),
            "{\"name\":\"drop_box\",\"active\":true,\"tag\":\"Untagged\",\"layer\":0,\"components\":[],\"children\":[]}");
        string resources = EngineHost.ResourcesPath;
        EngineHost.ResourcesPath = res;
        try
        {
            KillAndDrop();
        }
        finally
        {
            EngineHost.ResourcesPath = resources;
        }
    }

    static void KillAndDrop()
    {
        Health monster = Monster("monster", new Vector3(0, 0, 2), 100, 0);
        monster.DropID = 77;
        Health died = null;
        monster.OnDie += delegate(Health h) { died = h; };
        EngineHost.RunFrame();
        GameObject attacker = Attacker();

        Cast(attacker);

        Assert.True(monster.dead);
        Assert.Equal(0, monster.health);
        Assert.Same(monster, died);
        DropItemInfo[] drops = Object.FindObjectsOfType<DropItemInfo>();
        Assert.Single(drops);
        Assert.Equal(120001, drops[0].m_ItemID);
        Assert.Equal(monster.transform.position, drops[0].transform.position);
    }

    [Fact]
    public void MonsterSwitchIsThrownWhenTheLastOfItsMonstersDies()
    {
        Health first = Monster("first", new Vector3(0, 0, 2), 100, 0);
        Health second = Monster("second", new Vector3(0, 0, 3), 100, 0);
        first.gameObject.AddComponent<MonsterAI>().m_nMonsterID = 31;
        second.gameObject.AddComponent<MonsterAI>().m_nMonsterID = 32;
        TrapSwitch_Monster sw = new GameObject("switch").AddComponent<TrapSwitch_Monster>();
        sw.m_StartStatus = TrapSwitchStatus.Close;
        sw.m_MonsterIDs.Add(31);
        sw.m_MonsterIDs.Add(32);
        sw.gameObject.SetActive(false);
        sw.gameObject.SetActive(true);
        int thrown = 0;
        TrapSwitchStatus status = TrapSwitchStatus.Close;
        sw.DoSwitch += delegate(TrapSwitchStatus action, bool isNormalClose) { ++thrown; status = action; };
        // As RegionManager hands the switch its monsters when it creates them.
        sw.AddMonster(first);
        sw.AddMonster(second);

        // The death signal Health.MonsterDie raises.
        first.OnDie(first);
        Assert.Equal(0, thrown);
        second.OnDie(second);

        Assert.Equal(1, thrown);
        Assert.Equal(TrapSwitchStatus.Open, status);
        Assert.Equal(TrapSwitchStatus.Open, sw.m_Opened);
    }

    static void KillMission(int id, int count)
    {
        // id, name, icon, small type 1 (kill monsters), NPC 11, no dynamic copy, monster, count
        Feed("MissionInfo", "ID,sName,sIcon,nSmallType,nNpcId,nDestDynamicNpcId,nParam0,nParam1,nParam2,nStoryFinish\n"
            + "int,string,string,int,int,int,int,int,int,int\n"
            + "ID,sName,sIcon,nSmallType,nNpcId,nDestDynamicNpcId,nParam0,nParam1,nParam2,nStoryFinish\n"
            + id + ",mission_kill,icon_kill,1,11,0," + MONSTER_TYPE + "," + count + ",0,0\n"
            + (id + 1) + ",mission_next,icon_next,3,12,0,0,1,0,0\n");
    }

    [Fact]
    public void KillMissionCountsKillsOfItsMonsterAndCompletes()
    {
        KillMission(5, 2);
        Assert.Equal(5, MissionLogic_Agent.instance.MissionAccept(5));
        int changes = 0;
        Hero.onMissionChanged = delegate { ++changes; };
        MissionData data;
        Assert.True(Hero.MyHero.myRoleData.FindMissionByID(5, out data));

        // What MonsterAI reports on each death: another monster type, then two of the target.
        MissionLogic_Agent.instance.MissionActive(5, ActiveSource.Source_Monster, MONSTER_TYPE + 1);
        Assert.Equal(0, data.nParam[0]);
        MissionLogic_Agent.instance.MissionActive(5, ActiveSource.Source_Monster, MONSTER_TYPE);
        Assert.Equal(1, data.nParam[0]);
        Assert.Equal(EMissionStatus.unfinished, data.nStatus);
        string key = null;
        string[] progress = null;
        MissionPlane.Instance.getTraceContent(ref key, ref progress);
        Assert.Equal("mission_kill", key);
        Assert.Equal(new[] { "1", "2" }, progress);

        MissionLogic_Agent.instance.MissionActive(5, ActiveSource.Source_Monster, MONSTER_TYPE);

        Assert.Equal(2, data.nParam[0]);
        Assert.Equal(EMissionStatus.finished, data.nStatus);
        Assert.Equal(2, changes);
        ConditionMission fail = new ConditionMission();
        Assert.True(MissionLogic_Agent.instance.MayFinish(5, ref fail));
        Assert.True(MissionLogic_Agent.instance.MissionComplete(5));
        Assert.Equal(6, Hero.MyHero.myRoleData.getCurrMission());
        Assert.Equal(6, MissionLogic_Agent.instance.MissionAccept(Hero.MyHero.myRoleData.getCurrMission()));
    }

    [Fact]
    public void MissionCountsNoMoreOnceCompleteAndUnfinishedCantBeHandedIn()
    {
        KillMission(5, 1);
        MissionLogic_Agent.instance.MissionAccept(5);
        MissionData data;
        Hero.MyHero.myRoleData.FindMissionByID(5, out data);
        ConditionMission fail = new ConditionMission();

        Assert.False(MissionLogic_Agent.instance.MayFinish(5, ref fail));
        Assert.Equal(ConditionMission.TARGET_UNFINISHED, fail.nTarget);
        Assert.False(MissionLogic_Agent.instance.MissionComplete(5));
        // A copy passed is not this mission's kind of event.
        MissionLogic_Agent.instance.MissionActive(5, ActiveSource.Source_Copy, MONSTER_TYPE, 0);
        Assert.Equal(0, data.nParam[0]);

        MissionLogic_Agent.instance.MissionActive(5, ActiveSource.Source_Monster, MONSTER_TYPE);
        MissionLogic_Agent.instance.MissionActive(5, ActiveSource.Source_Monster, MONSTER_TYPE);

        Assert.Equal(1, data.nParam[0]);
        Assert.Equal(EMissionStatus.finished, data.nStatus);
    }
}

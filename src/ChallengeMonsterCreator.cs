/*
 * Spawns the monsters of challenge and tower stages in waves, reading ChallengeConfig rows for
 * turns and ChallengeMonsterConfig rows for the monsters in each wave. Start registers the creator
 * with CopyManager only when its copy ID matches the current copy, loads that copy's turn rows,
 * and InitNum schedules PrepareCurrentTurn. PrepareCurrentTurn preloads prefab names and then
 * calls BeginCurrentTurn a second later, which spawns wave 0 and schedules timed monsters. Each
 * spawn fills m_PointData or m_TimeMonsterData in UpdateMonsterData, then a coroutine requests
 * prefabs one by one and hands each loaded object to the RegionManager. OnKillMonster counts down
 * WaveMonsterNum, advances waves or opens a tower door, and ends the turn or the game once every
 * wave and timed monster is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChallengeMonsterCreator : MonoBehaviour {
    /// <summary>
    /// Start looks up the scene object with this name to obtain m_RegionMgr, which receives every
    /// spawned monster and is used by KillAll and RestartCurrentTurn without a null check.
    /// </summary>
    private string m_RegionManagerName = "MonsterCacheManager";
    public int m_nCopyID = -1;//副本的Id

    /// <summary>
    /// Spawn anchors indexed by the position numbers in ChallengeMonsterConfig and SMTowerConfig.
    /// GetPosition indexes the array directly, so every configured position, and every index below
    /// MonsterPosition_Num used for random placement, must fall inside it.
    /// </summary>
    public Transform[] m_Positions;
    /// <summary>
    /// Rebuilt by UpdateMonsterData for each normal wave and read by the spawn coroutine through
    /// the same reference.
    /// </summary>
    public List<RebornPointData> m_PointData;
    /// <summary>
    /// Kept apart from m_PointData so that a timed spawn, which clears its own list first, does not
    /// empty the list a running normal-wave coroutine is still reading.
    /// </summary>
    public List<RebornPointData> m_TimeMonsterData;
    private RegionManager m_RegionMgr;
    private int CurrentCopyID;
    /// <summary>
    /// One ChallengeConfig row per turn of the current copy, indexed by CurrentTurn; the order is
    /// whatever ChallengeConfig.dic enumerates its keys in.
    /// </summary>
    public List<ChallengeConfig> m_CurrentCopyMonsterInfo;
    /// <summary>
    /// Index 0 to 6 into the wave fields m_nWave1 to m_nWave7 of the current turn's row.
    /// </summary>
    private int CurrentWave;
    private int CurrentWaveID;
    /// <summary>
    /// ChallengeMonsterConfig ID of the wave after the current one, or -1 when the current wave is
    /// the last; OnKillMonster reads it to decide whether to advance.
    /// </summary>
    private int NextWaveID;
    /// <summary>
    /// Running counter that gives each configured monster its UID; reset at every turn start, so
    /// UIDs are unique only within one turn.
    /// </summary>
    private int MonsterUID;
    /// <summary>
    /// Monsters added by UpdateMonsterData minus kills counted by OnKillMonster; timed monsters add
    /// to it too. It is raised when a wave is configured, before the prefabs finish loading.
    /// </summary>
    private int WaveMonsterNum;
    /// <summary>
    /// Live-monster count at which the next wave starts. It is only set by waves whose requirement
    /// is 1, so otherwise it keeps its previous value, 0 by default, and the wave advances when all
    /// monsters are dead.
    /// </summary>
    private int WaveMonsterEndNum;
    private bool WaveEnd;
    public bool TimeMonsterEnd;
    private float fBeginTime;
    /// <summary>
    /// Cleared when a turn ends or restarts and set to true only when the last turn of a non-tower
    /// stage ends.
    /// </summary>
    public bool TurnBegin;
    /// <summary>
    /// Distinct prefab names requested for the current turn. A non-empty list makes
    /// PrepareCurrentTurn clear ResourceManager before the next turn's names are collected.
    /// </summary>
    List<string> MonsterName = new List<string>();
    /// <summary>
    /// When false, CreateMonsterWavebyID neither rebuilds spawn data nor starts the coroutine, so
    /// waves and timed monsters are skipped.
    /// </summary>
    public bool canCreateMonsterWave = true;

    /// <summary>
    /// Index of the next entry in the current turn's m_nTimeMonster array to spawn.
    /// </summary>
    private int TimeMonster;
    public bool enterGoldMonde = false;
    // Use this for initialization
    void Start() {
        // The default m_nCopyID of -1 never passes this test, so a creator left unconfigured or
        // placed for another copy deactivates itself and does nothing else.
        if(m_nCopyID > 0 && m_nCopyID == CopyManager.MyCopyManager.m_nCurrentCopyID) {
            CopyManager.MyCopyManager.m_MonsterCreator = this;
        } else {
            gameObject.SetActive(false);
            return;
        }
        if (null == m_RegionMgr) {
            GameObject RegionManager = GameObject.Find(this.m_RegionManagerName);
            if (RegionManager) {
                m_RegionMgr = RegionManager.GetComponent<RegionManager>();
            }
        }
        // InitCurrentCopyMonster must run before InitNum, because InitNum's
        // GetCurrentTurnMonsterNum reads CurrentTurnID from the list built here.
        InitCurrentCopyMonster();
        InitNum();
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Reads the GoldDropPos definition as a flat list of coefficients and groups each three
    /// consecutive values into x, y, z. With num = 6 the loop runs for i = 0 and i = 3, giving keys
    /// 0 and 1.
    /// </summary>
    public Dictionary<int, Vector3> AllGoldPos() {
        Dictionary<int, Vector3> dic = new Dictionary<int, Vector3>();
        int num = SceneDefine.instance.DefineNum(GameDefineNum.GameDefine_GoldDropPos);
        int ss = 0;
        for (int i = 0; i < num; i += 3) {
            float x = SceneDefine.instance.DefineCoefficients(
                    GameDefineNum.GameDefine_GoldDropPos, i);
            float y = SceneDefine.instance.DefineCoefficients(
                GameDefineNum.GameDefine_GoldDropPos, i + 1);
            float z = SceneDefine.instance.DefineCoefficients(
                GameDefineNum.GameDefine_GoldDropPos, i + 2);
            dic[ss] = new Vector3(x, y, z);
            ++ss;
        }
        return dic;
    }

    /// <summary>
    /// Keys from AllGoldPos run from 0 without gaps, and Random.Range with int arguments excludes
    /// its upper bound, so with two positions i is 0 or 1 and the lookup hits. With no positions
    /// the range returns 0 and dic[0] throws KeyNotFoundException.
    /// </summary>
    public void DropGoldMode() {
        var dic = AllGoldPos();
        int i = Random.Range(0, dic.Count);
        var pos = dic[i];
        // The item ID is coefficient 0 of the GoldDropID definition, truncated to an int.
        var itemid = (int)SceneDefine.instance.DefineCoefficients(
            GameDefineNum.GameDefine_GoldDropID, 0);
        NetLogic.Instance.AskDropItem(itemid, -1, pos);
    }

    //初始化副本怪物生成的配置数据
    public void InitCurrentCopyMonster() {
        CurrentCopyID = CopyManager.MyCopyManager.m_nCurrentCopyID;
        // The list is cleared first so that calling this again does not append a second copy of
        // the rows.
        m_CurrentCopyMonsterInfo.Clear();
        foreach (int ID in ChallengeConfig.dic.Keys) {
            if (ChallengeConfig.dic[ID].m_nCopyID == CurrentCopyID) {
                m_CurrentCopyMonsterInfo.Add(ChallengeConfig.dic[ID]);
            }
        }
        // WaveMonsterNum and WaveMonsterEndNum are left as they are here; RestartCurrentTurn is
        // the method that zeroes them.
        CurrentWave = 0;
        MonsterUID = 0;
        WaveEnd = false;
        TimeMonsterEnd = false;
        TimeMonster = 0;
    }

    /// <summary>
    /// Looks up SMTowerConfig under the same ID as the current ChallengeConfig row and uses its
    /// first TransPos entry as an index into m_Positions.
    /// </summary>
    public Transform BeginPos {
        get {
            return GetPosition((int)SMTowerConfig.dic[CurrentTurnID].TransPos[0]);
        }
    }
    //查找怪物
    public GameObject FindMonster(int nid) {
        return PrefabInstance.Instance.FindMonster(nid);
    }

    /// <summary>
    /// Challenge and challenge turn stages count rounds by turn and tower stages count them by floor. Every other
    /// type is treated as round 0.
    /// </summary>
    int CurrentTurn {
        get {
            switch (CopyManager.MyCopyManager.m_nCurrentCopyType) {
            case (int)GameCopyType.TYPE_CHALLENGE:
            case (int)GameCopyType.TYPE_CHALLENGE_TURN:
                return CopyManager.MyCopyManager.m_nCurrentTurn;
            case (int)GameCopyType.TYPE_SMTOWER:
                return CopyManager.MyCopyManager.m_nCurrentFloor;
            default:
                break;
            }
            return 0;
        }
    }

    /// <summary>
    /// Indexes the list directly, so it throws ArgumentOutOfRangeException once CurrentTurn reaches
    /// the number of rows; IsCanBeginTurn is the check for that.
    /// </summary>
    int CurrentTurnID {
        get {
            return m_CurrentCopyMonsterInfo[CurrentTurn].ID;
        }
    }

    public bool IsCanBeginTurn {
        get {
            if (m_CurrentCopyMonsterInfo.Count <= CurrentTurn) {
                return false;
            }
            return true;
        }
    }
    
    /// <summary>
    /// Names recorded for an earlier turn cause a full ResourceManager clear before this turn's
    /// names are collected and requested. BeginCurrentTurn runs one second later, after the preload
    /// requests have been issued.
    /// </summary>
    public void PrepareCurrentTurn() {
        if (MonsterName.Count > 0) {
            ResourceManager.MyResMgr.Clear();
            MonsterName.Clear();
        }
		
        AddCurrentTurnMonsterResource();
		RequestCurrentMonsterResource();		
        Invoke("BeginCurrentTurn", 1.0f);
    }

    /// <summary>
    /// Resets the wave and UID counters, spawns wave 0, and schedules one CreateTimeMonster call
    /// per valid timed entry, each delayed by that entry's m_nRequireNum seconds. For entries {5,
    /// 8}, calls fire at both delays; the first call to fire spawns entry 5 and the second spawns
    /// entry 8, whichever delay is shorter.
    /// </summary>
    public void BeginCurrentTurn() {
        CurrentWave = 0;
        MonsterUID = 0;
        WaveEnd = false;
        TimeMonsterEnd = false;
        TimeMonster = 0;
        CreateWave();
        // A turn with no valid timed entries is marked done straight away, so only the normal
        // waves decide when the turn ends.
        if (m_CurrentCopyMonsterInfo.Count > CurrentTurn) {
            bool ifHaveTimeMonster = false;
            int[] timemonsters = m_CurrentCopyMonsterInfo[CurrentTurn].m_nTimeMonster;
            foreach (int wave in timemonsters) {
                if (wave != -1 && ChallengeMonsterConfig.dic.ContainsKey(wave)) {
                    ifHaveTimeMonster = true;
                    float delayTime = ChallengeMonsterConfig.dic[wave].m_nRequireNum;
                    Invoke("CreateTimeMonster", delayTime);
                }
            }
            if (ifHaveTimeMonster == false) {
                TimeMonsterEnd = true;
            }
        }

        // Records the start time and the total monster count of the turn in the copy evaluation,
        // then notifies any listener.
        fBeginTime = Time.time;
        CopyManager.MyCopyManager.m_CurrentCopyEvaluation.m_fBeginTime = fBeginTime;
        CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CopyKillNum = 0;
        CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CopyMaxKillNum = GetCurrentTurnMonsterNum();
        if (null != CopyManager.MyCopyManager.onUpdateCopyRequire) {
            CopyManager.MyCopyManager.onUpdateCopyRequire();
        }
    }

    /// <summary>
    /// Zeroes the counters, kills every live monster and cancels all pending CreateTimeMonster
    /// calls. CurrentWave, MonsterUID and TimeMonster are reset by the next BeginCurrentTurn.
    /// </summary>
    public void RestartCurrentTurn() {
        WaveMonsterNum = 0;
        WaveMonsterEndNum = 0;
        WaveEnd = false;
        TimeMonsterEnd = false;
        fBeginTime = 0;
        TurnBegin = false;
        CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CopyKillNum = 0;
        CopyManager.MyCopyManager.m_CurrentCopyEvaluation.m_fBeginTime = fBeginTime;
        if (null != CopyManager.MyCopyManager.onUpdateCopyRequire) {
            CopyManager.MyCopyManager.onUpdateCopyRequire();
        }
        m_RegionMgr.KillAllMonster();
        CancelInvoke("CreateTimeMonster");
    }

    public void KillAll() {
        m_RegionMgr.KillAllMonster();
    }

    /// <summary>
    /// Load callback for the next-wave door effect. It places the door at the hero and points it at
    /// the tower TransPos entry for CurrentWave, which OnKillMonster has already advanced to the
    /// new wave.
    /// </summary>
    void OnNextWaveDoor(UnityEngine.Object obj, object args) {
        if (null == obj) { return; }
        if (null == Hero.MyHero.heroObj) { return; }
        if (null == transform) { return; }

        // Setting the door layer and the tag "UICode" happens only when AddComponent returns a
        // FubenDoor.
        GameObject dificulty_gomedal_exp_door = ObjectPool.poolHandle.CreateObject((GameObject)obj,
            Hero.MyHero.heroObj.transform.position, Hero.MyHero.heroObj.transform.rotation);
        if (dificulty_gomedal_exp_door != null) {
            FubenDoor fubenDoor = dificulty_gomedal_exp_door.AddComponent<FubenDoor>();
            if (fubenDoor != null) {
                dificulty_gomedal_exp_door.layer = (int)GameLayer.LM_TeleTown_Door;
                dificulty_gomedal_exp_door.tag = "UICode";
                fubenDoor.m_type = FUBEN_DOOR_TYPE.NEXT_WAVE;
                fubenDoor.pos = GetPosition((int)SMTowerConfig.dic[CurrentTurnID].TransPos[CurrentWave]);
            }
        }
    }

    /// <summary>
    /// Same as OnNextWaveDoor but makes a NEXT_FLOOR door, and does nothing once the current floor
    /// has reached the copy's total floor count.
    /// </summary>
    void OnNextFloorDoor(UnityEngine.Object obj, object args) {
        if (null == obj) { return; }
        if (null == Hero.MyHero.heroObj) { return; }
        if (null == transform) { return; }
        if (CopyManager.MyCopyManager.m_nCurrentFloor >= CopyManager.MyCopyManager.m_nTotalFloor) { return; }

        GameObject fubenDoorObj = ObjectPool.poolHandle.CreateObject((GameObject)obj, Hero.MyHero.heroObj.transform.position, Hero.MyHero.heroObj.transform.rotation);
        if (fubenDoorObj != null) {
            FubenDoor fDoor = fubenDoorObj.AddComponent<FubenDoor>();
            if (fDoor != null) {
                fubenDoorObj.layer = (int)GameLayer.LM_TeleTown_Door;
                fubenDoorObj.tag = "UICode";
                fDoor.m_type = FUBEN_DOOR_TYPE.NEXT_FLOOR;
                fDoor.pos = GetPosition((int)SMTowerConfig.dic[CurrentTurnID].TransPos[CurrentWave]);
            }
        }
    }

    /// <summary>
    /// Maps CurrentWave to a wave field and records the following field in NextWaveID so that
    /// OnKillMonster knows whether another wave follows. Wave index 6 has no successor, and any
    /// higher index spawns nothing. Once WaveEnd is set, further calls return at once.
    /// </summary>
    public void CreateWave() {
        if (WaveEnd == true) {
            return;
        }
        if (ChallengeConfig.dic.ContainsKey(CurrentTurnID)) {
            switch (CurrentWave) {
                case 0:
                    CurrentWaveID = ChallengeConfig.dic[CurrentTurnID].m_nWave1;
                    NextWaveID = ChallengeConfig.dic[CurrentTurnID].m_nWave2;
                    break;
                case 1:
                    CurrentWaveID = ChallengeConfig.dic[CurrentTurnID].m_nWave2;
                    NextWaveID = ChallengeConfig.dic[CurrentTurnID].m_nWave3;
                    break;
                case 2:
                    CurrentWaveID = ChallengeConfig.dic[CurrentTurnID].m_nWave3;
                    NextWaveID = ChallengeConfig.dic[CurrentTurnID].m_nWave4;
                    break;
                case 3:
                    CurrentWaveID = ChallengeConfig.dic[CurrentTurnID].m_nWave4;
                    NextWaveID = ChallengeConfig.dic[CurrentTurnID].m_nWave5;
                    break;
                case 4:
                    CurrentWaveID = ChallengeConfig.dic[CurrentTurnID].m_nWave5;
                    NextWaveID = ChallengeConfig.dic[CurrentTurnID].m_nWave6;
                    break;
                case 5:
                    CurrentWaveID = ChallengeConfig.dic[CurrentTurnID].m_nWave6;
                    NextWaveID = ChallengeConfig.dic[CurrentTurnID].m_nWave7;
                    break;
                case 6:
                    CurrentWaveID = ChallengeConfig.dic[CurrentTurnID].m_nWave7;
                    NextWaveID = -1;
                    break;
                default:
                    CurrentWaveID = -1;
                    NextWaveID = -1;
                    break;
            }
            // -1 marks an empty wave slot in the config.
            if (CurrentWaveID != -1) {
                CreateMonsterWavebyID(CurrentWaveID);
            }
        }
    }

    /// <summary>
    /// Sums the monster counts of all seven waves and every timed entry of the current turn;
    /// BeginCurrentTurn and InitNum store the result as the maximum kill count. For wave1 = 10 with
    /// counts 3 and 2, wave2 = 11 with count 4 and one timed entry with count 1, the total is 10.
    /// </summary>
    public int GetCurrentTurnMonsterNum() {
        int MonsterNum = 0;
        if (ChallengeConfig.dic.ContainsKey(CurrentTurnID)) {
            int ID = ChallengeConfig.dic[CurrentTurnID].m_nWave1;
            if (ID != -1) {
                MonsterNum += GetWaveMonsterNumByID(ID);
            }
            ID = ChallengeConfig.dic[CurrentTurnID].m_nWave2;
            if (ID != -1) {
                MonsterNum += GetWaveMonsterNumByID(ID);
            }
            ID = ChallengeConfig.dic[CurrentTurnID].m_nWave3;
            if (ID != -1) {
                MonsterNum += GetWaveMonsterNumByID(ID);
            }
            ID = ChallengeConfig.dic[CurrentTurnID].m_nWave4;
            if (ID != -1) {
                MonsterNum += GetWaveMonsterNumByID(ID);
            }
            ID = ChallengeConfig.dic[CurrentTurnID].m_nWave5;
            if (ID != -1) {
                MonsterNum += GetWaveMonsterNumByID(ID);
            }
            ID = ChallengeConfig.dic[CurrentTurnID].m_nWave6;
            if (ID != -1) {
                MonsterNum += GetWaveMonsterNumByID(ID);
            }
            ID = ChallengeConfig.dic[CurrentTurnID].m_nWave7;
            if (ID != -1) {
                MonsterNum += GetWaveMonsterNumByID(ID);
            }
            int[] TimeMonsters = ChallengeConfig.dic[CurrentTurnID].m_nTimeMonster;
            foreach (int Time in TimeMonsters) {
                ID = Time;
                if (ID != -1) {
                    MonsterNum += GetWaveMonsterNumByID(ID);
                }
            }
        }
        return MonsterNum;
    }
    /// <summary>
    /// Adds only the counts of slots whose monster ID is not -1; an unknown wave ID yields 0.
    /// </summary>
    public int GetWaveMonsterNumByID(int ID) {
        int MonsterNum = 0;
        if (ChallengeMonsterConfig.dic.ContainsKey(ID)) {
            if (ChallengeMonsterConfig.dic[ID].m_nMonsterID1 != -1) {
                MonsterNum += ChallengeMonsterConfig.dic[ID].m_nMonsterNum1;
            }
            if (ChallengeMonsterConfig.dic[ID].m_nMonsterID2 != -1) {
                MonsterNum += ChallengeMonsterConfig.dic[ID].m_nMonsterNum2;
            }
            if (ChallengeMonsterConfig.dic[ID].m_nMonsterID3 != -1) {
                MonsterNum += ChallengeMonsterConfig.dic[ID].m_nMonsterNum3;
            }
            if (ChallengeMonsterConfig.dic[ID].m_nMonsterID4 != -1) {
                MonsterNum += ChallengeMonsterConfig.dic[ID].m_nMonsterNum4;
            }
        }
        return MonsterNum;
    }
    /// <summary>
    /// Each call spawns the entry at TimeMonster and advances the index, so entries are used in
    /// array order. An entry of 0 or less marks timed monsters as done, and so does using up the
    /// array.
    /// </summary>
    public void CreateTimeMonster() {
        if (m_CurrentCopyMonsterInfo.Count > CurrentTurn) {
            if (m_CurrentCopyMonsterInfo[CurrentTurn].m_nTimeMonster[TimeMonster] > 0) {
                CreateMonsterWavebyID(m_CurrentCopyMonsterInfo[CurrentTurn].m_nTimeMonster[TimeMonster], true);
                TimeMonster++;
                if (TimeMonster >= m_CurrentCopyMonsterInfo[CurrentTurn].m_nTimeMonster.Length) {
                    TimeMonsterEnd = true;
                }
            } else {
                TimeMonsterEnd = true;
            }
        }
    }

    /// <summary>
    /// The null test uses Unity's overloaded comparison, so a missing or destroyed anchor yields
    /// null. The spawn coroutine then falls back to the entry's m_Position.
    /// </summary>
    public Transform GetPosition(int nIndex) {
        Transform point = null;
        if (null != m_Positions[nIndex]) {
            point = m_Positions[nIndex];
        }
        return point;
    }

    /// <summary>
    /// UpdateMonsterData must run before the coroutine starts, because the coroutine reads the list
    /// that this call rebuilds.
    /// </summary>
    public void CreateMonsterWavebyID(int waveid, bool bTimeMonster = false) {
        if (ChallengeMonsterConfig.dic.ContainsKey(waveid) && canCreateMonsterWave == true) {
            UpdateMonsterData(waveid, bTimeMonster);
            StartCoroutine(InstantiateOutLineMonster(true, bTimeMonster));
        }
    }

    /// <summary>
    /// Collects the prefab names of every wave and timed entry of the current turn into
    /// MonsterName, with duplicates removed, so that RequestCurrentMonsterResource can preload
    /// them.
    /// </summary>
    public void AddCurrentTurnMonsterResource() {
        if (ChallengeConfig.dic.ContainsKey(CurrentTurnID)) {
            int ID = ChallengeConfig.dic[CurrentTurnID].m_nWave1;
            if (ID != -1) {
                AddWaveMonsterResource(ID);
            }
            ID = ChallengeConfig.dic[CurrentTurnID].m_nWave2;
            if (ID != -1) {
                AddWaveMonsterResource(ID);
            }
            ID = ChallengeConfig.dic[CurrentTurnID].m_nWave3;
            if (ID != -1) {
                AddWaveMonsterResource(ID);
            }
            ID = ChallengeConfig.dic[CurrentTurnID].m_nWave4;
            if (ID != -1) {
                AddWaveMonsterResource(ID);
            }
            ID = ChallengeConfig.dic[CurrentTurnID].m_nWave5;
            if (ID != -1) {
                AddWaveMonsterResource(ID);
            }
            ID = ChallengeConfig.dic[CurrentTurnID].m_nWave6;
            if (ID != -1) {
                AddWaveMonsterResource(ID);
            }
            ID = ChallengeConfig.dic[CurrentTurnID].m_nWave7;
            if (ID != -1) {
                AddWaveMonsterResource(ID);
            }
            int[] TimeMonsters = ChallengeConfig.dic[CurrentTurnID].m_nTimeMonster;
            foreach (int Time in TimeMonsters) {
                ID = Time;
                if (ID != -1) {
                    AddWaveMonsterResource(ID);
                }
            }
        }

    }

    /// <summary>
    /// The RebornPointData built for each slot only carries the IDs for the lookup and is
    /// discarded. A name is recorded only when the monster type exists in MonsterConfig, and its
    /// prefab is then looked up in MonsterPrefabConfig without a key check.
    /// </summary>
    void AddWaveMonsterResource(int waveid) {
        if (!ChallengeMonsterConfig.dic.ContainsKey(waveid)) { return; }
        if (ChallengeMonsterConfig.dic[waveid].m_nMonsterID1 != -1) {
            RebornPointData data1 = new RebornPointData();
            data1.m_MonsterType = ChallengeMonsterConfig.dic[waveid].m_nMonsterID1;
            data1.PrefabId = ChallengeMonsterConfig.dic[waveid].m_nMonsterObj1;
            if (MonsterConfig.dic.ContainsKey(data1.m_MonsterType)) {
                string szMonsterName = MonsterPrefabConfig.dic[data1.PrefabId].m_Name;
                if (!MonsterName.Contains(szMonsterName)) {
                    MonsterName.Add(szMonsterName);
                }
            }
        }
        if (ChallengeMonsterConfig.dic[waveid].m_nMonsterID2 != -1) {
            RebornPointData data2 = new RebornPointData();
            data2.m_MonsterType = ChallengeMonsterConfig.dic[waveid].m_nMonsterID2;
            data2.PrefabId = ChallengeMonsterConfig.dic[waveid].m_nMonsterObj2;
            if (MonsterConfig.dic.ContainsKey(data2.m_MonsterType)) {
                string szMonsterName = MonsterPrefabConfig.dic[data2.PrefabId].m_Name;
                if (!MonsterName.Contains(szMonsterName)) {
                    MonsterName.Add(szMonsterName);
                }
            }
        }
        if (ChallengeMonsterConfig.dic[waveid].m_nMonsterID3 != -1) {
            RebornPointData data3 = new RebornPointData();
            data3.m_MonsterType = ChallengeMonsterConfig.dic[waveid].m_nMonsterID3;
            data3.PrefabId = ChallengeMonsterConfig.dic[waveid].m_nMonsterObj3;
            if (MonsterConfig.dic.ContainsKey(data3.m_MonsterType)) {
                string szMonsterName = MonsterPrefabConfig.dic[data3.PrefabId].m_Name;
                if (!MonsterName.Contains(szMonsterName)) {
                    MonsterName.Add(szMonsterName);
                }
            }
        }
        if (ChallengeMonsterConfig.dic[waveid].m_nMonsterID4 != -1) {
            RebornPointData data4 = new RebornPointData();
            data4.m_MonsterType = ChallengeMonsterConfig.dic[waveid].m_nMonsterID4;
            data4.PrefabId = ChallengeMonsterConfig.dic[waveid].m_nMonsterObj4;
            if (MonsterConfig.dic.ContainsKey(data4.m_MonsterType)) {
                string szMonsterName = MonsterPrefabConfig.dic[data4.PrefabId].m_Name;
                if (!MonsterName.Contains(szMonsterName)) {
                    MonsterName.Add(szMonsterName);
                }
            }
        }
    }
	
    /// <summary>
    /// Clears the target list and adds one entry per non-empty slot, each with consecutive UIDs.
    /// With MonsterUID at 5 and a slot count of 3, the entry gets UIDs 5, 6, 7 and MonsterUID
    /// becomes 8; WaveMonsterNum rises by the sum of the counts.
    /// </summary>
    void UpdateMonsterData(int waveid, bool bTimeMonster = false) {
        List<RebornPointData> AllData = m_PointData;
        if (bTimeMonster == true) {
            AllData = m_TimeMonsterData;
        }
        AllData.Clear();
        // Timed waves pass through here too, so a timed wave with requirement 1 also moves the
        // threshold that normal waves advance on.
        if (ChallengeMonsterConfig.dic[waveid].m_nRequirement == 1) {
            WaveMonsterEndNum = ChallengeMonsterConfig.dic[waveid].m_nRequireNum;
        }
        if (ChallengeMonsterConfig.dic[waveid].m_nMonsterID1 != -1) {
            RebornPointData data1 = new RebornPointData();
            data1.m_MonsterType = ChallengeMonsterConfig.dic[waveid].m_nMonsterID1;
            data1.PrefabId = ChallengeMonsterConfig.dic[waveid].m_nMonsterObj1;
            // The value 99 picks a random anchor from index 0 up to, but not including,
            // MonsterPosition_Num instead of a fixed one.
            if (ChallengeMonsterConfig.dic[waveid].m_nMonsterPos1 != 99) {
                data1.m_Range = GetPosition(ChallengeMonsterConfig.dic[waveid].m_nMonsterPos1);
            } else {
                data1.m_Range = GetPosition(Random.Range(0, (int)ChallengeMonsterPosition.MonsterPosition_Num));
            }
            data1.m_MonsterUIDs = new int[ChallengeMonsterConfig.dic[waveid].m_nMonsterNum1];
            for (int i = 0; i < ChallengeMonsterConfig.dic[waveid].m_nMonsterNum1; ++i) {
                data1.m_MonsterUIDs[i] = MonsterUID;
                ++MonsterUID;
            }
            AllData.Add(data1);
            WaveMonsterNum += ChallengeMonsterConfig.dic[waveid].m_nMonsterNum1;
        }
        if (ChallengeMonsterConfig.dic[waveid].m_nMonsterID2 != -1) {
            RebornPointData data2 = new RebornPointData();
            data2.m_MonsterType = ChallengeMonsterConfig.dic[waveid].m_nMonsterID2;
            data2.PrefabId = ChallengeMonsterConfig.dic[waveid].m_nMonsterObj2;
            if (ChallengeMonsterConfig.dic[waveid].m_nMonsterPos2 != 99) {
                data2.m_Range = GetPosition(ChallengeMonsterConfig.dic[waveid].m_nMonsterPos2);
            } else {
                data2.m_Range = GetPosition(Random.Range(0, (int)ChallengeMonsterPosition.MonsterPosition_Num));
            }
            data2.m_MonsterUIDs = new int[ChallengeMonsterConfig.dic[waveid].m_nMonsterNum2];
            for (int i = 0; i < ChallengeMonsterConfig.dic[waveid].m_nMonsterNum2; ++i) {
                data2.m_MonsterUIDs[i] = MonsterUID;
                ++MonsterUID;
            }
            AllData.Add(data2);
            WaveMonsterNum += ChallengeMonsterConfig.dic[waveid].m_nMonsterNum2;
        }
        if (ChallengeMonsterConfig.dic[waveid].m_nMonsterID3 != -1) {
            RebornPointData data3 = new RebornPointData();
            data3.m_MonsterType = ChallengeMonsterConfig.dic[waveid].m_nMonsterID3;
            data3.PrefabId = ChallengeMonsterConfig.dic[waveid].m_nMonsterObj3;
            if (ChallengeMonsterConfig.dic[waveid].m_nMonsterPos3 != 99) {
                data3.m_Range = GetPosition(ChallengeMonsterConfig.dic[waveid].m_nMonsterPos3);
            } else {
                data3.m_Range = GetPosition(Random.Range(0, (int)ChallengeMonsterPosition.MonsterPosition_Num));
            }
            data3.m_MonsterUIDs = new int[ChallengeMonsterConfig.dic[waveid].m_nMonsterNum3];
            for (int i = 0; i < ChallengeMonsterConfig.dic[waveid].m_nMonsterNum3; ++i) {
                data3.m_MonsterUIDs[i] = MonsterUID;
                ++MonsterUID;
            }
            AllData.Add(data3);
            WaveMonsterNum += ChallengeMonsterConfig.dic[waveid].m_nMonsterNum3;
        }
        if (ChallengeMonsterConfig.dic[waveid].m_nMonsterID4 != -1) {
            RebornPointData data4 = new RebornPointData();
            data4.m_MonsterType = ChallengeMonsterConfig.dic[waveid].m_nMonsterID4;
            data4.PrefabId = ChallengeMonsterConfig.dic[waveid].m_nMonsterObj4;
            if (ChallengeMonsterConfig.dic[waveid].m_nMonsterPos4 != 99) {
                data4.m_Range = GetPosition(ChallengeMonsterConfig.dic[waveid].m_nMonsterPos4);
            } else {
                data4.m_Range = GetPosition(Random.Range(0, (int)ChallengeMonsterPosition.MonsterPosition_Num));
            }
            data4.m_MonsterUIDs = new int[ChallengeMonsterConfig.dic[waveid].m_nMonsterNum4];
            for (int i = 0; i < ChallengeMonsterConfig.dic[waveid].m_nMonsterNum4; ++i) {
                data4.m_MonsterUIDs[i] = MonsterUID;
                ++MonsterUID;
            }
            AllData.Add(data4);
            WaveMonsterNum += ChallengeMonsterConfig.dic[waveid].m_nMonsterNum4;
        }
    }

    /// <summary>
    /// For challenge stages the turn is reset before the maximum kill count is taken, so the count
    /// comes from turn 0. Tower stages read the floor instead, so they start at the current floor.
    /// Both types prepare their first turn after three seconds.
    /// </summary>
    public void InitNum() {
        if (CopyManager.MyCopyManager.m_nCurrentCopyType == (int)GameCopyType.TYPE_CHALLENGE) {
            CopyManager.MyCopyManager.m_nCurrentTurn = 0;
        }
        CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CopyKillNum = 0;
        CopyManager.MyCopyManager.m_CurrentCopyEvaluation.CopyMaxKillNum = GetCurrentTurnMonsterNum();
        if (null != CopyManager.MyCopyManager.onUpdateCopyRequire) {
            CopyManager.MyCopyManager.onUpdateCopyRequire();
        }
        if (CopyManager.MyCopyManager.m_nCurrentCopyType == (int)GameCopyType.TYPE_CHALLENGE
            || CopyManager.MyCopyManager.m_nCurrentCopyType == (int)GameCopyType.TYPE_SMTOWER) {
            CopyManager.MyCopyManager.m_nCurrentTurn = 0;
            Invoke("PrepareCurrentTurn", 3.0f);
        }
    }

    /// <summary>
    /// Advances only when the count equals the threshold exactly. With a threshold of 2 and a wave
    /// of 5, the third kill leaves 2 and starts the next wave, whose monsters raise the count
    /// again. Tower stages do not spawn here; they request the door effect, and the door is what
    /// moves the player on.
    /// </summary>
    public void OnKillMonster() {
        --WaveMonsterNum;
        if (WaveMonsterNum == WaveMonsterEndNum && NextWaveID != -1) {
            ++CurrentWave;
            if (CopyManager.MyCopyManager.m_nCurrentCopyType == (int)GameCopyType.TYPE_SMTOWER) {
                // 503 is used only as a key into SkillPrefabConfig to find the door effect's
                // resource name.
                if (CurrentWave > 0 && SMTowerConfig.dic.ContainsKey(CurrentTurnID) && SkillPrefabConfig.dic.ContainsKey(503)) {
                    ResourceManager.MyResMgr.AddRequest(SkillPrefabConfig.dic[503].m_Name, "Effect", OnNextWaveDoor, null, false, true);
                }
            } else {
                CreateWave();
            }
        }
        // The waves count as finished only when no monster is left and no wave follows; a
        // NextWaveID of 0 is treated the same as -1.
        if (WaveMonsterNum == 0) {
            if (NextWaveID == -1 || NextWaveID == 0) {
                WaveEnd = true;
            }
        }
        // A turn ends only when the waves are finished, the timed monsters are finished and
        // nothing is alive.
        if (WaveEnd && TimeMonsterEnd && WaveMonsterNum == 0) {

            TurnBegin = false;
            CopyManager.MyCopyManager.m_CurrentCopyEvaluation.m_fEndTime = Time.time;
            // On turns before the last, challenge stages move to the next turn after three
            // seconds, tower stages update status, end the round and raise game end at once, and
            // other types end the round after one second.
            if (CurrentTurn != (m_CurrentCopyMonsterInfo.Count - 1)) {
                if (CopyManager.MyCopyManager.m_nCurrentCopyType == (int)GameCopyType.TYPE_CHALLENGE) {
                    ++CopyManager.MyCopyManager.m_nCurrentTurn;
                    Invoke("PrepareCurrentTurn", 3.0f);
                } else if (CopyManager.MyCopyManager.m_nCurrentCopyType == (int)GameCopyType.TYPE_SMTOWER) {
                    CopyManager.MyCopyManager.UpdateCopyStatus();
                    Invoke("RoundEnd", 0f);
                    GameObject GameEndMgr = GameObject.Find("GameEndMgr");
                    if (GameEndMgr) {
                        GameEnd gameEnd = GameEndMgr.GetComponent<GameEnd>();
                        if (gameEnd) {
                            gameEnd.Recover();
                            gameEnd.OnMsgGameEnd();
                        }
                    }
                } else {
                    Invoke("RoundEnd", 1.0f);
                }
            } else {
                if (CopyManager.MyCopyManager.m_nCurrentCopyType == (int)GameCopyType.TYPE_SMTOWER) {
                    CopyManager.MyCopyManager.UpdateCopyStatus();
                    Invoke("RoundEnd", 0f);
                    GameObject GameEndMgr = GameObject.Find("GameEndMgr");
                    if (GameEndMgr) {
                        GameEnd gameEnd = GameEndMgr.GetComponent<GameEnd>();
                        if (gameEnd) {
                            gameEnd.Recover();
                            gameEnd.OnMsgGameEnd();
                        }
                    }
                } else {
                    // On the last turn of a non-tower stage the game end is raised without calling
                    // Recover first.
                    TurnBegin = true;
                    GameObject GameEndMgr = GameObject.Find("GameEndMgr");
                    if (GameEndMgr) {
                        GameEnd gameEnd = GameEndMgr.GetComponent<GameEnd>();
                        if (gameEnd) {
                            gameEnd.OnMsgGameEnd();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Wraps CopyManager.RoundEnd so that Invoke can call it by name.
    /// </summary>
    void RoundEnd() {
        CopyManager.MyCopyManager.RoundEnd();
    }
	
    /// <summary>
    /// Carries one monster's spawn data through ResourceManager's callback argument to
    /// OnMonsterLoaed.
    /// </summary>
    public class MonsterParam {
        public RebornPointData tData;
        public bool bMaster;
        public Vector3 pos;
        public int MonsterUID;
    }
	/// <summary>
	/// Creates the loaded prefab from the object pool at the chosen point with no rotation and
	/// attaches it to the region manager with its entry and UID.
	/// </summary>
	void OnMonsterLoaed(UnityEngine.Object go, object arg) {
			MonsterParam param = (MonsterParam)arg;
			GameObject quad = ObjectPool.poolHandle.CreateObject((GameObject)go, param.pos, Quaternion.identity);
			//挂接
			m_RegionMgr.InitMonster(quad, param.tData, param.bMaster, param.MonsterUID);
	}
	
    /// <summary>
    /// Issues a load request with no callback for every name collected in MonsterName, so that the
    /// prefabs are cached before the turn begins.
    /// </summary>
    void RequestCurrentMonsterResource(bool bTimeMonster = false) {        
        List<RebornPointData> AllData = m_PointData;
        if (bTimeMonster == true) {
            AllData = m_TimeMonsterData;
        }
        foreach (string szMonsterName in MonsterName) {
            ResourceManager.MyResMgr.AddRequest(szMonsterName, "Monster", null, null, false, true);
        }
    }
   
    /// <summary>
    /// Spawns the entries of the chosen list one request at a time, waiting 0.2 s after each
    /// monster and 0.1 s after each entry. Entries of 3 and 2 monsters therefore take 5 × 0.2 + 2 ×
    /// 0.1 = 1.2 s to request. Entries whose monster type is missing from MonsterConfig are
    /// skipped.
    /// </summary>
    IEnumerator InstantiateOutLineMonster(bool bMaster, bool bTimeMonster = false) {
        transform.localScale = Vector3.one;
        List<RebornPointData> AllData = m_PointData;
        if (bTimeMonster == true) {
            AllData = m_TimeMonsterData;
        }
        for (int k = 0; k < AllData.Count; ++k) {
            RebornPointData tData = AllData[k];
            if (!MonsterConfig.dic.ContainsKey(tData.m_MonsterType)) {
                continue;
            }
            // With an anchor, each monster gets a random point from the anchor's RangeTool;
            // without one, every monster uses the entry's stored m_Position.
            if (null != tData.m_Range) {
                RangeTool range = tData.m_Range.GetComponent<RangeTool>();
                // A slot configured with count 0 gets an empty UID array and so falls into the
                // m_Number branch instead.
                if (tData.m_MonsterUIDs.Length > 0) {
                    for (int i = 0; i < tData.m_MonsterUIDs.Length; ++i) {
                        Vector3 point = range.getRandomPoint(true);
                        string szMonsterName = MonsterPrefabConfig.dic[tData.PrefabId].m_Name;
                        MonsterParam param = new MonsterParam();
                        param.bMaster = bMaster;
                        param.tData = tData;
                        param.pos = point;
                        param.MonsterUID = tData.m_MonsterUIDs[i];
						ResourceManager.MyResMgr.AddRequest(szMonsterName, "Monster", OnMonsterLoaed, param, false, true);
                        // Recording the name here ensures that the next PrepareCurrentTurn clears
                        // this prefab along with the preloaded ones.
                        if (!MonsterName.Contains(szMonsterName)) {
                            MonsterName.Add(szMonsterName);
                        }
                        yield return new WaitForSeconds(0.2f);
                    }
                } else {
                    for (int i = 0; i < tData.m_Number; ++i) {
                        Vector3 point = range.getRandomPoint(true);
                        string szMonsterName = MonsterPrefabConfig.dic[tData.PrefabId].m_Name;
                        MonsterParam param = new MonsterParam();
                        param.bMaster = bMaster;
                        param.tData = tData;
                        param.pos = point;
						ResourceManager.MyResMgr.AddRequest(szMonsterName, "Monster", OnMonsterLoaed, param, false, true);
                        if (!MonsterName.Contains(szMonsterName)) {
                            MonsterName.Add(szMonsterName);
                        }
                        yield return new WaitForSeconds(0.2f);
                    }
                }
            } else {
                if (tData.m_MonsterUIDs.Length > 0) {
                    for (int i = 0; i < tData.m_MonsterUIDs.Length; ++i) {
                        string szMonsterName = MonsterPrefabConfig.dic[tData.PrefabId].m_Name;
                        MonsterParam param = new MonsterParam();
                        param.bMaster = bMaster;
                        param.tData = tData;
                        param.pos = tData.m_Position;
                        param.MonsterUID = tData.m_MonsterUIDs[i];
						ResourceManager.MyResMgr.AddRequest(szMonsterName, "Monster", OnMonsterLoaed, param, false, true);
                        if (!MonsterName.Contains(szMonsterName)) {
                            MonsterName.Add(szMonsterName);
                        }
                        yield return new WaitForSeconds(0.2f);
                    }
                } else {
                    // An entry with no anchor and no UIDs spawns exactly one monster, and no UID
                    // is set in its parameters.
                    string szMonsterName = MonsterPrefabConfig.dic[tData.PrefabId].m_Name;
                    MonsterParam param = new MonsterParam();
                    param.bMaster = bMaster;
                    param.tData = tData;
                    param.pos = tData.m_Position;
					ResourceManager.MyResMgr.AddRequest(szMonsterName, "Monster", OnMonsterLoaed, param, false, true);
                    if (!MonsterName.Contains(szMonsterName)) {
                        MonsterName.Add(szMonsterName);
                    }
                    yield return new WaitForSeconds(0.2f);
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Returns the row's cost for the front strategy, or 0 when the row is missing.
    /// </summary>
    public int GetFrontStrategyNeedPoint() {
        if (ChallengeConfig.dic.ContainsKey(CurrentTurnID)) {
            return ChallengeConfig.dic[CurrentTurnID].m_nSPCostFront;
        }
        return 0;
    }

    /// <summary>
    /// Maps the strategy index to the row's cost field; an index that matches no case returns 0.
    /// </summary>
    public int GetBattleStrategyNeedPoint(int nIndex) {
        if (ChallengeConfig.dic.ContainsKey(CurrentTurnID)) {
            switch (nIndex) {
                case (int)StrategyBattle.StrategyBttle_Immunity:
                    return ChallengeConfig.dic[CurrentTurnID].m_nSPCostImmunity;
                case (int)StrategyBattle.StrategyBttle_Attack:
                    return ChallengeConfig.dic[CurrentTurnID].m_nSPCostAtk;
                case (int)StrategyBattle.StrategyBttle_Recover:
                    return ChallengeConfig.dic[CurrentTurnID].m_nSPCostRecover;
                case (int)StrategyBattle.StrategyBttle_Bomb:
                    return ChallengeConfig.dic[CurrentTurnID].m_nSPCostBomb;
            }
        }
        return 0;
    }

    /// <summary>
    /// CurrentTurnID still indexes the turn list directly, so these getters need CurrentTurn to be
    /// below the number of rows.
    /// </summary>
    public int CurrentTurnMedal {
        get {
            if (CurrentTurn >= 0 && ChallengeConfig.dic.ContainsKey(CurrentTurnID)) {
                return ChallengeConfig.dic[CurrentTurnID].m_nCourageMedal;
            }
            return 0;
        }
    }

    public int CurrentTurnExp {
        get {
            if (CurrentTurn >= 0 && ChallengeConfig.dic.ContainsKey(CurrentTurnID)) {
                return ChallengeConfig.dic[CurrentTurnID].m_nExp;
            }
            return 0;
        }
    }

    public int CurrentTurnSP {
        get {
            if (CurrentTurn >= 0 && ChallengeConfig.dic.ContainsKey(CurrentTurnID)) {
                return ChallengeConfig.dic[CurrentTurnID].m_nStrategyPoint;
            }
            return 0;
        }
    }

    public int CurrentTurnFirstGem {
        get {
            if (CurrentTurn >= 0 && ChallengeConfig.dic.ContainsKey(CurrentTurnID)) {
                return ChallengeConfig.dic[CurrentTurnID].m_nFirstClearGem;
            }
            return 0;
        }
    }
}

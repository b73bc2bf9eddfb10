/*
 * Spawns a region's monsters once, when something touches its trigger collider, and then closes
 * the region. When the game is not a networked multi-copy with room members, any trigger contact
 * calls Instantiate. Inside such a game, only the master player's contact is passed to
 * Game.Instance.OnEnterRegion. Instantiate starts InstantiateOutLineMonster, which queues one
 * ResourceManager load per monster, each carrying a MonsterParam. Each finished load comes back
 * through OnMonsterLoaed, waits the point's delay, takes an instance from ObjectPool and passes it
 * to RegionManager.InitMonster. RegionManager also keeps a set of active region IDs, so a region
 * that is already open is only closed here.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RebornPointData
{
    public int m_MonsterType = 0;
    public GameObject m_Monster;//之前直接挂预设的方式是为关卡编辑器里的,现在换成prefabId引用,这个字段备留,不要删
    public int PrefabId = 0;//对应MonsterPrefabConfig中的Id
    public Transform m_Range;
    /// <summary>
    /// Read only when m_MonsterUIDs is empty and m_Range is set; that many monsters are then
    /// spawned at random points in the range.
    /// </summary>
    public int m_Number = 0;
    /// <summary>
    /// When this array is non-empty, one monster is spawned per entry and that entry becomes its
    /// UID; the array length then takes the place of m_Number.
    /// </summary>
    public int[] m_MonsterUIDs;
    /// <summary>
    /// Spawn position used when m_Range is null; OnDrawGizmos also draws it.
    /// </summary>
    public Vector3 m_Position = new Vector3(0, 0, 0);
    public bool m_PatrolRun;
    public Vector3[] m_PatrolPosList = new Vector3[0];
    public bool m_EndBoss = false;// 是否是最终boss
    public float m_fAppearDely = 0;//刷怪延时
}

[System.Serializable]
public class GuiderRebornPointData
{
    public int m_MonsterType = 0;
    public GameObject m_Monster;//之前直接挂预设的方式是为关卡编辑器里的,现在换成prefabId引用,这个字段备留,不要删
    public int PrefabId = 0;//对应MonsterPrefabConfig中的Id
    public Transform m_Range;
    public int m_Number = 0;
    public int[] m_MonsterUIDs;
    public Vector3 m_Position = new Vector3(0, 0, 0);
    public bool m_PatrolRun;
    public Vector3[] m_PatrolPosList = new Vector3[0];
    public bool m_EndBoss = false;// 是否是最终boss
    public bool m_IsTriggerTrap;//是否是触发怪
    public ActionTrapInfo[] m_ActionTrapInfos;//该触发怪触发的连环陷阱
}

public class RegionNode : MonoBehaviour
{
    /// <summary>
    /// EN_INIT until the region spawns or is closed, EN_ACTIVED afterwards; every entry point below
    /// returns early once the state is EN_ACTIVED.
    /// </summary>
    public enum REGION_STATE : byte
    {
        EN_INIT = 0,
        EN_ACTIVED
    }
    public int m_RegionID = 0;
    public RegionNode.REGION_STATE CurState { get { return m_CurState; } }
    /// <summary>
    /// Both delays are in seconds and are waited only when positive. m_fAppearDelay is waited once
    /// before the first request; m_fInstanceMonsterDelay is waited after each request and again
    /// after each point.
    /// </summary>
    float m_fAppearDelay = 0;
    float m_fInstanceMonsterDelay = 0;
    public RebornPointData[] m_PointData;
    private RegionNode.REGION_STATE m_CurState = RegionNode.REGION_STATE.EN_INIT;
    private RegionManager m_RegionMgr = null;
    /// <summary>
    /// Name of the scene object that Instantiate looks up to find the RegionManager component.
    /// </summary>
    private string m_RegionManagerName = "MonsterCacheManager";
    private RegionGroup m_RegionGroup = null;
    public BossAppearControl m_Control;
    /// <summary>
    /// The spawn coroutine ends at once, spawning nothing, when Id has reached IdEnd.
    /// </summary>
    int Id = 100;
    int IdEnd = 1000;
    /// <summary>
    /// Payload handed to ResourceManager.AddRequest and given back in OnMonsterLoaed; MonsterUID
    /// stays 0 for points that have no UID list.
    /// </summary>
    public class MonsterParam
    {
        public RebornPointData tData;
        public bool bMaster;
        public Vector3 pos;
        public int MonsterUID;
    }
    void Start()
    {
        // Falls back to a scene object named BossAppearControl when none is assigned; if that
        // object is absent, m_Control stays null and the boss hand-off is skipped.
        if (m_Control == null)
        {
            var obj = GameObject.Find("BossAppearControl");
            if (obj != null)
            {
                m_Control = obj.GetComponent<BossAppearControl>();
            }
        }
        m_CurState = RegionNode.REGION_STATE.EN_INIT;
        // Expects a BoxCollider on this object; re-enabling it here lets trigger callbacks fire
        // again after CloseRegion had switched it off.
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }
    /// <summary>
    /// True only in a multi-copy game whose room has at least one member; the trigger callbacks
    /// then take the networked path instead of spawning locally.
    /// </summary>
    bool CheckNeedNetActive(int type)
    {
        if (Game.Instance.IsMultiCopy())
        {           
             int num = MultiplayManager.Instance.MembersInRoom.Count;
            if (num > 0)
            {
                return true;
            }
            else
            {
                return false;
            }            
        }
        else
        {
            return false;
        }
    }
    public void OnTriggerEnter(Collider other)
    {

        // Trigger callbacks can repeat, and OnTriggerStay fires every physics step, so this state
        // check is what keeps the region from spawning more than once.
        if (m_CurState == RegionNode.REGION_STATE.EN_ACTIVED)
        {
            return;
        }
        int type = CopyManager.MyCopyManager.m_nCurrentCopyType;
        bool bNeedNet = CheckNeedNetActive(type);
        // In the local path, any collider starts spawning, not only the player. The stopwatch logs
        // the milliseconds taken by the synchronous part of Instantiate, which includes the
        // coroutine's run up to its first yield.
        if (!bNeedNet)
        {
            System.Diagnostics.Stopwatch star = new System.Diagnostics.Stopwatch();
            star.Start();
            Instantiate();
            star.Stop();
            UTools.__LogInfo(star.ElapsedMilliseconds);
            return;
        }
        // In the networked path, only a contact whose RoleData is the master reports the region.
        // This method spawns nothing itself and leaves the state at EN_INIT.
        if (other.CompareTag("Player"))
        {
            RoleData rd = other.gameObject.GetComponent<RoleData>();
            if (rd && rd.IsMaster)
            {
                if (m_CurState == RegionNode.REGION_STATE.EN_INIT)
                {
                    Game.Instance.OnEnterRegion(m_RegionID);
                }
            }
        }
    }

    /// <summary>
    /// Same logic as OnTriggerEnter, so leaving the trigger also activates a region that is not yet
    /// active.
    /// </summary>
    public void OnTriggerExit(Collider other)
    {

        if (m_CurState == RegionNode.REGION_STATE.EN_ACTIVED)
        {
            return;
        }
        int type = CopyManager.MyCopyManager.m_nCurrentCopyType;
        bool bNeedNet = CheckNeedNetActive(type);
        if (!bNeedNet)
        {
            System.Diagnostics.Stopwatch star = new System.Diagnostics.Stopwatch();
            star.Start();
            Instantiate();
            star.Stop();
            UTools.__LogInfo(star.ElapsedMilliseconds);
            return;
        }
        if (other.CompareTag("Player"))
        {
            RoleData rd = other.gameObject.GetComponent<RoleData>();
            if (rd && rd.IsMaster)
            {
                if (m_CurState == RegionNode.REGION_STATE.EN_INIT)
                {
                    Game.Instance.OnEnterRegion(m_RegionID);
                }
            }
        }
    }
    /// <summary>
    /// Same logic again; it runs every physics step while a collider stays inside, until the region
    /// is closed.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {
		
        if (m_CurState == RegionNode.REGION_STATE.EN_ACTIVED)
        {
            return;
        }
        

        int type = CopyManager.MyCopyManager.m_nCurrentCopyType;
        bool bNeedNet = CheckNeedNetActive(type);
        if(!bNeedNet)
        {
            System.Diagnostics.Stopwatch star = new System.Diagnostics.Stopwatch();
            star.Start();
            Instantiate();
            star.Stop();
            UTools.__LogInfo(star.ElapsedMilliseconds);
            return;
        }
        if (other.CompareTag("Player"))
        {
            RoleData rd = other.gameObject.GetComponent<RoleData>();
            if (rd && rd.IsMaster)
            {
                if (m_CurState == RegionNode.REGION_STATE.EN_INIT)
                {
                    Game.Instance.OnEnterRegion(m_RegionID);
                }
            }
        }		
    }
    /// <summary>
    /// Spawns this region's monsters at most once; bMaster is copied into every MonsterParam and
    /// reaches RegionManager.InitMonster.
    /// </summary>
    public void Instantiate(bool bMaster = true)
    {
        if (m_CurState == RegionNode.REGION_STATE.EN_ACTIVED)
        {
            return;
        }
		// The RegionManager is looked up by name on first use and cached. If it is not found,
		// spawning still starts but the region is not registered.
		if (m_RegionMgr == null)
        {
            GameObject go = GameObject.Find(m_RegionManagerName);
            if (go)
            {
            	m_RegionMgr = go.GetComponent<RegionManager>();
            }
        }
        // When the manager already lists this region ID as active, the region is closed without
        // spawning. Each region ID therefore spawns once across all nodes that share the manager.
        if (m_RegionMgr != null && m_RegionMgr.IsRegionNodeActive(m_RegionID)) // 协同相同场景副本的所有玩家
        { 
            CloseRegion();
            return;
        }
        StartCoroutine(InstantiateOutLineMonster(bMaster));
        // CloseRegion runs right after the coroutine starts, so later trigger callbacks stop at
        // the state check. Switching off the collider does not stop the coroutine, which belongs
        // to this MonoBehaviour.
        CloseRegion();
        if (m_RegionMgr)
        {
            // Registering the ID is what lets the check above close other nodes with the same
            // region ID.
            m_RegionMgr.AddActiveRegionNode(m_RegionID);
        }
    }
    /// <summary>
    /// Load callback from ResourceManager: go is the loaded prefab and arg is the MonsterParam
    /// passed with the request. The work moves into a coroutine so that the per-point delay can be
    /// waited.
    /// </summary>
    void OnMonsterLoaed(Object go, object arg)
    {
		StartCoroutine(OnMonsterLoaded_Delay(go,arg));
    }

	IEnumerator OnMonsterLoaded_Delay(Object go, object arg)
	{
		MonsterParam param = (MonsterParam)arg;
		
		//-----***----刷怪间隔
		if(param.tData.m_fAppearDely > 0)
		{
			yield return new WaitForSeconds(param.tData.m_fAppearDely);
		}
		
		Vector3 pos = param.pos;
        GameObject goMonster = ObjectPool.poolHandle.CreateObject((GameObject)go, pos, Quaternion.identity);
        // Every spawned monster is turned to 180 degrees around Y, whatever rotation the pool
        // returned.
        goMonster.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
        // Uses the RegionManager cached by Instantiate.
        m_RegionMgr.InitMonster(goMonster, param.tData, param.bMaster, param.MonsterUID);
        // Only a point flagged m_EndBoss hands its monster to an active BossAppearControl; if
        // several flagged monsters spawn, the last one loaded becomes m_Boss.
        if (m_Control != null && m_Control.gameObject.activeInHierarchy && goMonster != null && param.tData.m_EndBoss == true)
        {
            m_Control.m_Boss = goMonster;
            m_Control.BeginControl();
        }
	}

    /// <summary>
    /// Walks the points in order and handles four cases: range with UIDs, range with a count, fixed
    /// position with UIDs, and a single monster at a fixed position. For example, with
    /// m_fInstanceMonsterDelay 0.5, two points of three UIDs each produce eight waits of 0.5
    /// seconds, 4 seconds in all: three after the requests plus one after each point.
    /// </summary>
    public IEnumerator InstantiateOutLineMonster(bool bMaster)
    {
        if (m_fAppearDelay > 0)
        {
            yield return new WaitForSeconds(m_fAppearDelay);
        }
        //安全校验
        if (Id >= IdEnd)
        {
            yield break;
        }
        

        // Resets this node's scale to one before any spawn point is read.
        transform.localScale = Vector3.one;
        for (int j = 0; j < m_PointData.Length; ++j)
        {
            RebornPointData tData = m_PointData[j];

            // A point whose monster type is missing from MonsterConfig is skipped without a log.
            if (!MonsterConfig.dic.ContainsKey(tData.m_MonsterType))
            {
                continue;
            }
            
            if (tData.m_Range != null)
            {
                RangeTool range = tData.m_Range.GetComponent<RangeTool>();

                if (tData.m_MonsterUIDs.Length > 0)
                {
                    for (int i = 0; i < tData.m_MonsterUIDs.Length; ++i)
                    {
                        // Each UID gets its own random point inside the range.
                        Vector3 point = range.getRandomPoint(true);
                        MonsterPrefabConfig mpc;
                        if (MonsterPrefabConfig.dic.TryGetValue(tData.PrefabId, out mpc))
                        {
                            string szMonsterName = mpc.m_Name;
                            MonsterParam param = new MonsterParam();
                            param.bMaster = bMaster;
                            param.tData = tData;
                            param.pos = point;
                            param.MonsterUID = tData.m_MonsterUIDs[i];
                            ResourceManager.MyResMgr.AddRequest(szMonsterName, "Monster", OnMonsterLoaed, param,false,true);
                            if (m_fInstanceMonsterDelay > 0)
                            {
                                yield return new WaitForSeconds(m_fInstanceMonsterDelay);
                            }
                        }
                        else
                        {
                            // A missing prefab ID logs once per monster that would have spawned,
                            // and the loop moves on without waiting.
                            UTools.__LogError("MonsterPrefabConfig does not contian " + tData.PrefabId);
                        }
                    }

                }
                else
                {
                    // Count-based spawning, used only when the point has a range and no UIDs.
                    for (int i = 0; i < tData.m_Number; ++i)
                    {
                        MonsterPrefabConfig mpc;
                        if (MonsterPrefabConfig.dic.TryGetValue(tData.PrefabId, out mpc))
                        {
                            Vector3 point = range.getRandomPoint(true);
                            string szMonsterName = mpc.m_Name;
                            MonsterParam param = new MonsterParam();
                            param.bMaster = bMaster;
                            param.tData = tData;
                            param.pos = point;
                            ResourceManager.MyResMgr.AddRequest(szMonsterName, "Monster", OnMonsterLoaed, param, false, true);
                            if (m_fInstanceMonsterDelay > 0)
                            {
                                yield return new WaitForSeconds(m_fInstanceMonsterDelay);
                            }
                        }
                        else
                        {
                            UTools.__LogError("MonsterPrefabConfig does not contian " + tData.PrefabId);
                        }
                    }
                }

            }
            else
            {
                if (tData.m_MonsterUIDs.Length > 0)
                {
                    for (int i = 0; i < tData.m_MonsterUIDs.Length; ++i)
                    {   
                        MonsterPrefabConfig mpc;
                        if (MonsterPrefabConfig.dic.TryGetValue(tData.PrefabId, out mpc))
                        {
                            MonsterParam param = new MonsterParam();
                            param.bMaster = bMaster;
                            param.tData = tData;
                            // Without a range, every monster of the point shares m_Position.
                            param.pos = tData.m_Position;
                            param.MonsterUID = tData.m_MonsterUIDs[i];
                            ResourceManager.MyResMgr.AddRequest(mpc.m_Name, "Monster", OnMonsterLoaed, param, false, true);
                            if (m_fInstanceMonsterDelay > 0)
                            {
                                yield return new WaitForSeconds(m_fInstanceMonsterDelay);
                            }
                        }
                        else
                        {
                            UTools.__LogError("MonsterPrefabConfig does not contian " + tData.PrefabId);
                        }
                    }
                }
                else
                {
                    // No range and no UIDs gives exactly one monster; m_Number is not read on this
                    // path.
                    MonsterPrefabConfig mpc;
                    if (MonsterPrefabConfig.dic.TryGetValue(tData.PrefabId, out mpc))
                    {
                        MonsterParam param = new MonsterParam();
                        param.bMaster = bMaster;
                        param.tData = tData;
                        param.pos = tData.m_Position;
                        ResourceManager.MyResMgr.AddRequest(mpc.m_Name, "Monster", OnMonsterLoaed, param, false, true);
                        if (m_fInstanceMonsterDelay > 0)
                        {
                            yield return new WaitForSeconds(m_fInstanceMonsterDelay);
                        }
                    }
                    else
                    {
                        UTools.__LogError("MonsterPrefabConfig does not contian " + tData.PrefabId);
                    }
                }
            }
            // Extra wait between points, added after the per-monster waits.
            if (m_fInstanceMonsterDelay > 0)
            {
                yield return new WaitForSeconds(m_fInstanceMonsterDelay);
            }
        }
    }

    public void InstantiateTrap()
    {
    }

    /// <summary>
    /// Marks the region active and switches off its collider. It is used both after spawning and
    /// when the manager reports the region as already active.
    /// </summary>
    public void CloseRegion()
    {
        m_CurState = RegionNode.REGION_STATE.EN_ACTIVED;
        gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Draws a red 0.2-unit sphere at m_Position for each point without a range; points with a
    /// range draw nothing here.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        foreach (var pos in m_PointData)
        {
            if (pos.m_Range == null)
            {
                Gizmos.DrawSphere(pos.m_Position, 0.2f);
            }
        }
    }
}

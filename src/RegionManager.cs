/*
 * Keeps the client-side registry of a dungeon's monsters and pets, picks and builds the active
 * region group, and turns network messages into monster state changes. Update chooses a region
 * group once, either from the current copy's config or from a default object. ActiveRegion then
 * spawns or closes individual region nodes. Monsters and pets live in two dictionaries keyed by
 * their MonsterAI id. Spawns arrive as asynchronous resource requests whose callbacks read back an
 * ArrayList of parameters by position, configure Health and MonsterAI from MonsterConfig, and
 * register the result. ProcMonsterNetMsg and ProcWorldCopyMsg look up a registered entry by id and
 * forward each message type to its Health or MonsterAI component.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>
/// Scene component that owns region activation and the monster and pet tables. Other scripts reach
/// it through the static Instance.
/// </summary>
public class RegionManager : MonoBehaviour 
{
	public GameObject m_GroupObject;
	public GameObject m_RegionObject;
	public GameObject m_DefaultGroupObject;
	public BossTrigger m_BossTrigger = null;
	/// <summary>
	/// Filled in Update from every RegionGroup under m_GroupObject, then searched by ResetRegion
	/// for a matching m_GroupID.
	/// </summary>
	[HideInInspector]
	public RegionGroup[] m_RegionGroups;
	/// <summary>
	/// Stays null until ResetRegion finds a group. While it is null, Update retries the whole setup
	/// every frame.
	/// </summary>
	public RegionGroup m_CurrentGroup;
	
	/// <summary>
	/// Copied from the chosen group's node scripts in ResetRegion. ActiveRegion scans it by
	/// m_RegionID.
	/// </summary>
	[HideInInspector]
	public RegionNode[] m_RegionNodes;
	private RegionNode m_ActiveNode;
	
	/// <summary>
	/// Raised by RemoveMonster whenever the monster table is empty after a removal.
	/// </summary>
	public delegate void OnTransferdoorHandle();
	public OnTransferdoorHandle OnTransferdoor;
	
	/// <summary>
	/// Regular monsters keyed by MonsterAI.m_nMonsterID. AddMonster overwrites an existing entry
	/// with the same id.
	/// </summary>
	public Dictionary<int, MonsterControl> m_AllMonster = new Dictionary<int, MonsterControl>();
	/// <summary>
	/// Pets, including other players' pets, keyed the same way as monsters. ProcMonsterNetMsg
	/// routes ids at or above ConstValues.AI_PLAYER_ID here.
	/// </summary>
	private Dictionary<int, MonsterControl> m_AllPet = new Dictionary<int, MonsterControl>();
	private short m_nTmpId = -1;
	/// <summary>
	/// Region ids recorded by AddActiveRegionNode, kept free of duplicates. ActiveRegion closes a
	/// node instead of spawning it when its id is in this list.
	/// </summary>
	private List<int> m_ActiveIdList = new List<int>();
	/// <summary>
	/// Counter behind SummonMonsterUID. R_MONSTER_CREATE raises it to the highest id seen from the
	/// server, so ids handed out locally stay above those.
	/// </summary>
	int m_SummonMonsterMaxId = 10000;
    /// <summary>
    /// Trap objects grouped by skill id. Filled by AddActivateBossTrap and consumed by
    /// ActiveServerTrap.
    /// </summary>
    Dictionary<int, List<GameObject>> m_ServerSkillTrap = new Dictionary<int, List<GameObject>>();

    /// <summary>
    /// Set by the first instance to run Awake and cleared in OnDestroy.
    /// </summary>
    public static RegionManager Instance = null;
    /// <summary>
    /// Holds the most recent guild monster instance. OnGuildMonsterLoaded destroys the previous one
    /// before it stores a new one, so only one exists at a time.
    /// </summary>
    public static GameObject monsterModel = null;
    /// <summary>
    /// Pre-increments before returning, so the first read gives 10001, the next 10002, and so on,
    /// above the largest server id seen.
    /// </summary>
    public int SummonMonsterUID
    {
        get { return ++m_SummonMonsterMaxId; }
    }

    /// <summary>
    /// Clears the group and node, so the first Update after Start performs the region setup.
    /// </summary>
    void Start()
	{
		m_CurrentGroup = null;
		m_ActiveNode = null;
	}
	
	void Awake()
	{
		if (Instance == null)
			Instance = this;
	}
	
	
	void OnDestroy()
	{
		Instance = null;
	}

	/// <summary>
	/// Does work only while no group is chosen and both scene roots are assigned. After ResetRegion
	/// sets m_CurrentGroup, every later frame skips it.
	/// </summary>
	public void Update()
	{
		if(m_CurrentGroup == null && m_RegionObject != null && m_GroupObject != null)
		{
			// GetComponentsInChildren returns all descendants, so the parent check limits the
			// deactivation to direct children of m_RegionObject.
			Transform[] regions = m_RegionObject.GetComponentsInChildren<Transform>();
			foreach(Transform trans in regions)
			{
				if(trans.parent == m_RegionObject.transform)
				{
					trans.gameObject.SetActive(false);
				}
			}
			
			m_RegionGroups = m_GroupObject.GetComponentsInChildren<RegionGroup>();
			
			// When the current copy has a config entry, its m_nRegionGroup selects the group.
			// Otherwise ResetRegion runs with -1 and falls back to the default group.
			if(CopyConfig.dic.ContainsKey(CopyManager.MyCopyManager.m_nCurrentCopyID))
			{
				CopyConfig m_CopyData = CopyConfig.dic[CopyManager.MyCopyManager.m_nCurrentCopyID];
				ResetRegion(m_CopyData.m_nRegionGroup);
			}
			else
			{
				ResetRegion();
			}
			
			
		}
		
		
	}
	
	/// <summary>
	/// A non-negative groupId replaces m_CurrentGroup only when a group with that id exists. If
	/// none matches and a group was already chosen, that group is kept and instantiated again.
	/// </summary>
	public void ResetRegion(int groupId = -1)
	{
		if(groupId >= 0)
			foreach(RegionGroup group in m_RegionGroups)
			{
				if(group.m_GroupID == groupId)
				{
					m_CurrentGroup = group;
					break;
				}
			}
		
		// With no match and no default object, the method returns and leaves m_RegionNodes
		// untouched, so Update tries again on the next frame.
		if(m_CurrentGroup == null)
		{
			if(m_DefaultGroupObject == null)
				return;
			
			m_CurrentGroup = m_DefaultGroupObject.GetComponent<RegionGroup>();
		}
		
		// InstantiateObject runs before m_RegionNodeScripts is read, so the node array reflects
		// the group after it has been built.
		m_CurrentGroup.InstantiateObject();
		m_RegionNodes = m_CurrentGroup.m_RegionNodeScripts;
		
	}
	
	//检查场景是否存在某个怪(客户端检查)
	public bool IsMonsterExist(string szName)
	{
		// Compares the name of the GameObject behind each monster's PlayerAnimation component with
		// szName. The first match returns true.
		foreach (KeyValuePair<int, MonsterControl> m_Monster in m_AllMonster)
		{
			if (m_Monster.Value.m_plani.gameObject.name == szName)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns null when the id is not registered.
	/// </summary>
	public MonsterControl GetMonster(int monsterId) {
		
		MonsterControl monster = null;
		if (m_AllMonster.TryGetValue(monsterId, out monster)) {
			return monster;
		} else {
			return null;
		}
	}
	
	/// <summary>
	/// The transfer door callback fires whenever the table is empty after this call, even when
	/// monsterId was not present.
	/// </summary>
	public void RemoveMonster(int monsterId) {
		
		if (m_AllMonster.ContainsKey(monsterId)) {
			m_AllMonster.Remove(monsterId);
		}
		
		if (m_AllMonster.Count == 0) {
			if (OnTransferdoor != null) {
				OnTransferdoor();
			}
		}
	}
	
	/// <summary>
	/// The key comes from the monster's AI, so m_rgAi must be assigned and its id set before this
	/// call.
	/// </summary>
	public void AddMonster(MonsterControl mco)
	{
		int id = mco.m_rgAi.m_nMonsterID;

		m_AllMonster[id] = mco;
	}
	
	/// <summary>
	/// Unlike RemoveMonster, this call also returns the GameObject to the object pool. It does not
	/// raise OnTransferdoor.
	/// </summary>
	public void DestroyMonster(int monsterId) {
		
		MonsterControl monster = null;
		if (m_AllMonster.TryGetValue(monsterId, out monster)) {
			m_AllMonster.Remove(monsterId);
			// The m_obj reference is cleared after pooling, so any holder of this MonsterControl
			// sees no object.
			ObjectPool.poolHandle.DestroyObject(monster.m_obj, false);
			monster.m_obj = null;
		}
	}
	
	/// <summary>
	/// Returns null when the id is unknown, because TryGetValue leaves pet at its default.
	/// </summary>
	public MonsterControl GetPet(int petId) {
		
		MonsterControl pet = null;
		m_AllPet.TryGetValue(petId, out pet);
		return pet;
	}
	
	public void RemovePet(int petId) {
		
		if (m_AllPet.ContainsKey(petId)) {
			m_AllPet.Remove(petId);
		}
	}
	
	/// <summary>
	/// Keyed by m_rgAi.m_nMonsterID, so a pet must have its AI id set, as SetMasterMonster is
	/// called in OnPetLoad, before it is added.
	/// </summary>
	public void AddPet(MonsterControl mco)
	{
		int id = mco.m_rgAi.m_nMonsterID;
		m_AllPet[id] = mco;
	}
	
	/// <summary>
	/// Pet counterpart of DestroyMonster: removes the entry and returns the object to the pool.
	/// </summary>
	public void DestroyPet(int petId) {
		
		MonsterControl pet = null;
		if (m_AllPet.TryGetValue(petId, out pet)) {
			m_AllPet.Remove(petId);
			ObjectPool.poolHandle.DestroyObject(pet.m_obj, false);
			pet.m_obj = null;
		}
	}
	
	/// <summary>
	/// An empty table reports every monster as dead.
	/// </summary>
	public bool MonsterAllDead()
	{
		if (this.m_AllMonster != null) 
		{
			if( m_AllMonster.Count == 0)
			{
				return true;
			}
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// Finds the monster nearest to the hero within 5000 units, skipping objects on layer 22.
	/// Returns null when nothing qualifies.
	/// </summary>
	public GameObject GetMonster () {
		GameObject MonsterObj = null;
		if (this.m_AllMonster != null) 
		{
			float minDis = 5000.0f;
			
			foreach (int index in this.m_AllMonster.Keys) {
				if(this.m_AllMonster[index].m_obj.layer == 22) {
					continue;
				}
				
				float dis = Vector3.Distance(Hero.MyHero.heroObj.transform.position , this.m_AllMonster[index].m_obj.transform.position);
				if (dis < minDis) {
					minDis = dis;
					MonsterObj = this.m_AllMonster[index].m_obj;
				}
			}
		}
		return MonsterObj;
	}
	
	/// <summary>
	/// The dis argument is both the search radius and the running best distance. With dis 10 and
	/// monsters at 12, 7 and 4, the method returns the one at 4. A tie keeps the first monster
	/// found.
	/// </summary>
	public GameObject GetMonster (Transform trans,float dis) {
		GameObject MonsterObj = null;
		if (this.m_AllMonster != null) 
		{
			foreach (int index in this.m_AllMonster.Keys) {
				float tmp_dis = Vector3.Distance(trans.position , this.m_AllMonster[index].m_obj.transform.position);
				if (tmp_dis < dis) {
					dis = tmp_dis;
					MonsterObj = this.m_AllMonster[index].m_obj;
				}
			}	
		}
		return MonsterObj;
	}
	
	/// <summary>
	/// Calls JustDie on every registered monster's Health, walking the keys of the live dictionary.
	/// </summary>
	public void KillAllMonster() {
		foreach (int index in this.m_AllMonster.Keys) {
            this.m_AllMonster[index].m_hl.JustDie();
		}
	}

	/// <summary>
	/// Finds the node with this region id. Then, if the id is already in m_ActiveIdList, it closes
	/// that node; otherwise it instantiates it with the room-master flag. Does nothing while a
	/// scene is loading.
	/// </summary>
	public void ActiveRegion(int nRegionID, bool bMaster)
	{
		if (GameSceneManager.s_LoadScene)
		{
			return;
		}

		// Cleared first, so an id with no matching node leaves m_ActiveNode null and skips both
		// the close and the spawn.
		m_ActiveNode = null;
		foreach(RegionNode node in m_RegionNodes)
		{
			if(node.m_RegionID == nRegionID)
            {
				m_ActiveNode = node;
				break;
			}
		}

		// The log line runs once for each listed id that is checked, not once per call.
		foreach (int id in m_ActiveIdList)
		{
			UTools.__LogInfo("ActiveRegion in OutLine mode");
			if (id == nRegionID)
			{
				if (m_ActiveNode)
				{
					m_ActiveNode.CloseRegion();
				}
				return;
			}
		}

		if (m_ActiveNode)
		{
			m_ActiveNode.Instantiate(bMaster);
		}
	}

    /// <summary>
    /// Reads the sender's id, picks the pet or monster table by comparing it with
    /// ConstValues.AI_PLAYER_ID, and switches on Msgid. Each hsData value is unboxed to an exact
    /// type, so a value stored under a different numeric type throws InvalidCastException.
    /// </summary>
    public void ProcMonsterNetMsg(byte Msgid, ExitGames.Client.Photon.Hashtable hsData, Transform target = null)
	{
		UTools.__LogInfo("ProcMonsterNetMsg Msgid=" + Msgid);

		// The id is unboxed as a short, so ids outside the short range cannot be represented here.
		short Id = (short)hsData[(byte)PlayerMonsterData.D_MonsterID];

		MonsterControl mco = null;
		if (Id >= ConstValues.AI_PLAYER_ID)
		{
			m_AllPet.TryGetValue(Id, out mco);
		}
		else
		{
			m_AllMonster.TryGetValue(Id, out mco);
		}
		// An unknown id is processed only for a death message. The copy status is synced with both
		// flags false, and any monster switch in the current group that lists this id is repaired.
		if (null == mco)
		{
			if (MessageType.R_MONSTER_DEAD == Msgid)
            {
                Byte MonsterGroupID = (Byte)hsData[(byte)PlayerMonsterData.D_MonsterGroupID];
				CopyManager.MyCopyManager.SyncMultiCopyStatus(MonsterGroupID, false, false);

				if (m_CurrentGroup.m_MonsterSwitchList.Length > 0)
				{
					foreach(TrapSwitch_Monster sm in m_CurrentGroup.m_MonsterSwitchList)
					{
						if(sm.m_MonsterIDs.Contains(Id))
						{
							sm.RepairSwitch(Id);
						}
					}
				}
			}

			return;
		}
        
		// From here on mco is a registered monster or pet. Each case checks the component it needs
		// before using it.
		switch(Msgid)
		{
		case MessageType.R_MONSTER_SKILL_ANI:
			{
				if (null != mco.m_rgAi)
				{
					byte skillAniId = (byte)hsData[(byte)PlayerMonsterData.D_SkillAniId];
					UTools.__LogInfo("Monster Ani : " + skillAniId);
                    // Only the monster's own attack animation id is passed with true. Every other
                    // animation id is passed with false.
                    if (skillAniId == mco.m_rgAi.m_AniIdAttack)
                    {
                        mco.m_rgAi.SetAnimationStateId(skillAniId, true);
                    }
                    else
                        mco.m_rgAi.SetAnimationStateId(skillAniId, false);
				}
			}

			break;
        case MessageType.R_MONSTER_HURT:
	        {
                if (null != mco.m_hl)
		        {
                    Int32 fDamage = (Int32)hsData[(byte)81];
                    Int16 nSkillId = (Int16)hsData[(byte)PlayerMonsterData.D_SkillId];
                    Byte bSkillLevel = (Byte)hsData[(byte)88];
                    Int16 nDefendState = (Int16)hsData[(byte)PlayerMonsterData.D_SuffxKindHert];

                    // When a target transform is supplied, it becomes the attacker before the
                    // damage event is applied.
                    if (null != target)
                    {
                        mco.m_hl.m_Attacker = target.gameObject;
                    }

                    Int32 bSuffixAdjust = (Int32)hsData[(byte)122];
                    mco.m_hl.SyncDamageEvent(bSuffixAdjust, fDamage, Vector3.one, nSkillId, bSkillLevel, 0, 0, nDefendState);
		        }	
	        }
	        break;
		case MessageType.R_MONSTER_SYNC_POS:
			{
                MonsterAI ai = mco.m_rgAi;

                // Position syncs are ignored while the AI is in its follow-attack action.
                if (ai != null && ai.GetAiAction() != MstAiAction.AiAct_FollowAttack)
				{
					ai.SyncMonsterPos(hsData);
				}
			}
			break;
		// Move messages are accepted and ignored.
		case MessageType.R_MONSTER_MOVE:
		{
			break;
		}
		case MessageType.R_MONSTER_START_PATROL:
		{
		    MonsterAI ai = mco.m_rgAi;
		    if (ai)
		    {
		        ai.SyncMonsterPatrol(hsData);
		    }
		    break;
		}
        case MessageType.R_MONSTER_SETACTIVE:
            {
                MonsterAI ai = mco.m_rgAi;
                if (ai)
                {
                    ai.SyncMonsterAI(hsData, target);
                }
                break;
            }
		
		case MessageType.R_MONSTER_SKILL_EVENT:
			{
                MonsterAI ai = mco.m_rgAi;
				if (ai)
				{
					int skillId = (int)hsData[(byte)89];
					MonsterSkillAI skillAI = ai.SkillAI;
					if (skillAI)
					{
						skillAI.SyncMonsterSkillEvent(skillId);
					}
				}
			}

			break;

        case MessageType.R_MONSTER_TARGET_EVENT:
            {
                MonsterAI ai = mco.m_rgAi;
                if (ai)
                {
                    ai.SyncMonsterTargetEvent(target);
                }
            }

			break;

        case MessageType.R_MONSTER_DEAD:
            {
               // The local death always runs. The copy status is synced only when the message
               // carries a monster group id.
               if (null != mco.m_hl)
                {
                    mco.m_hl.MonsterDie();

                    if (hsData.ContainsKey((byte)PlayerMonsterData.D_MonsterGroupID))
                    {
                        Byte MonsterGroupID = (Byte)hsData[(byte)PlayerMonsterData.D_MonsterGroupID];
                        bool bEndMonster = mco.m_hl.IsEndMonster;

                        // The copy counts as completed when this is the end monster and the copy's
                        // complete type is 1, or when the group id reaches the copy's complete
                        // coefficient. For example, group 3 against a coefficient of 3 completes
                        // the copy even for a non-end monster.
                        bool bCompleted = (bEndMonster && CopyConfig.dic[CopyManager.MyCopyManager.m_nCurrentCopyID].m_nCompleteType == 1);
                        bCompleted = bCompleted || MonsterGroupID >= CopyManager.MyCopyManager.GetCurrentCopyCompleteCoefficient();

                        CopyManager.MyCopyManager.SyncMultiCopyStatus(MonsterGroupID, mco.m_hl.IsEndMonster, bCompleted);
                    }
                }
            }

			break;
		// Forwards the buff group and level to the AI, passing the target's GameObject or null.
		case MessageType.R_MONSTER_BUFF_CHANGE:
            {
                if (null != mco.m_hl)
                {
                    Int32 nBuffGroupId = (Int32)hsData[(byte)PlayerBuff.D_BuffGroupId];
                    Int32 nLevel = (Int32)hsData[(byte)PlayerBuff.D_BuffLevelID];
                    mco.m_rgAi.MonsterBuffInput(nBuffGroupId, nLevel, null == target ? null : target.gameObject);
                }
            }
            break;
		case MessageType.R_MONSTER_STOP_PATROL:
			{
				if (null != mco.m_rgAi)
				{
                    mco.m_rgAi.SyncNavStopEvent();
				}
			}
			break;
        // Spawns a monster announced by the server at the x and z it sends, with y fixed at 0, and
        // raises the summon counter so later local ids stay above this one.
        case MessageType.R_MONSTER_CREATE:
            {
                Int32 nMonsterTypeId = (Int32)hsData[(byte)64];
                Int32 nObjID = (Int32)hsData[(byte)128];

                float[] pos = (float[])hsData[(byte)PlayerMonsterData.D_Pos];
                Vector3 defaultPos = new Vector3( pos[0], 0, pos[1] );

                SyncMonsterCreateEvent(defaultPos, Id, nMonsterTypeId, nObjID);
                if (m_SummonMonsterMaxId < Id)
                {
                    m_SummonMonsterMaxId = Id;
                }
            }
            break;
        default:
            break;
		}
	}

	/// <summary>
	/// Handles only the monster registered under id 0. Any message that arrives while that id is
	/// absent is dropped.
	/// </summary>
	public void ProcWorldCopyMsg(byte msgId, ExitGames.Client.Photon.Hashtable hsData)
	{
		MonsterControl mco = null;
		if (!m_AllMonster.TryGetValue(0, out mco))
		{
			return;
		}

		switch (msgId)
		{
		// Message ids 2 and 19 overwrite health with the long at key 0 and run MonsterDie once it
		// reaches zero or less.
		case 2:
		case 19:
			{
				long nowHp = (long)hsData[(byte)0];
				if (mco.m_hl != null)
				{
					mco.m_hl.health = nowHp;
					if (nowHp <= 0)
					{
						mco.m_hl.MonsterDie();
					}
				}
			}
			break;
		// Same health overwrite as above, but a non-positive value triggers GuildCombatDie.
		case 46:
			{
				long nowHp = (long)hsData[(byte)0];
				if (mco.m_hl != null)
				{
					mco.m_hl.health = nowHp;
					if (nowHp <= 0)
					{
						mco.m_hl.GuildCombatDie();
					}
				}
			}
			break;
		// Same health overwrite, but a non-positive value triggers GuildMonsterDie.
		case 25:
			{
				long nowHp = (long)hsData[(byte)0];
				if (mco.m_hl != null)
				{
					mco.m_hl.health = nowHp;
					if (nowHp <= 0)
					{
						mco.m_hl.GuildMonsterDie();
					}
				}
			}
			break;
		// These four ids play the skill animation given by the int at key 0, if the AI has a skill
		// component.
		case 3:
		case 20:
		case 27:
		case 47:
			{
				int skillId = (int)hsData[(byte)0];
				if (mco.m_rgAi != null && mco.m_rgAi.SkillAI)
				{
					mco.m_rgAi.SkillAI.DoSkillAni(skillId);
				}
			}
			break;
		// These four ids read a two-float array at key 0 as x and z and set it as the boss target
		// place.
		case 9:
		case 18:
		case 32:
		case 45:
			{
				float[] place = (float[])hsData[(byte)0];
				if (mco.m_rgAi != null)
				{
					Vector3 targetPlace = new Vector3(place[0], 0, place[1]);
					mco.m_rgAi.SetBossTargetPlace(targetPlace);
				}
			}
			break;
		default:
			break;
		}
	}

	//刷出其他人的宠物
	public bool CreateOtherPet(PlayerController master,int PetID,short PetNetID,Vector3 pos,string petName,int petClass,int maxhealth = 100)
	{
		// Any pet already using this network id is destroyed first. The method returns false only
		// for an unknown PetID and still returns true when the prefab config is missing, in which
		// case nothing is loaded.
		DestroyPet( PetNetID );
		if(!PetConfig.dic.ContainsKey(PetID))
			return false;

		PetPrefabConfig petPrefab;
		int petPrefabId = PetConfig.dic[PetID].nPetPrefab;
		if (PetPrefabConfig.dic.TryGetValue(petPrefabId,out petPrefab))
		{
			string petPrefabName = petPrefab.m_Name;
			// The order of the entries here is the order OnPetLoad reads back by index 0 to 7.
			// Adding or reordering entries requires changing both methods together.
			ArrayList param = new ArrayList();
			param.Add( pos );
			param.Add( PetNetID );
			param.Add( PetConfig.dic[PetID].nMonsterAttr );
			param.Add( master );
			param.Add ( petName );
			param.Add ( petClass );
			param.Add ( PetConfig.dic[PetID].nQuality );
			param.Add ( maxhealth );
			ResourceManager.MyResMgr.AddRequest(petPrefabName, "Pet",
                OnPetLoad, param, false, true);
		}
		return true;
	}
	/// <summary>
	/// Load callback for other players' pets. It places the pooled instance, labels it with the
	/// pet's name and quality color, configures its AI and Health from MonsterConfig, and registers
	/// it as a pet.
	/// </summary>
	private void OnPetLoad(UnityEngine.Object go, object arg)
	{
		ArrayList param = (ArrayList)arg;
		if (null == param || param.Count < 2) 
        {
			return;
		}

		Vector3 pos					= (Vector3)param[0];
		short PetNetID				= (Int16)param[1];
		int   monsterType			= (Int32)param[2];
		PlayerController master		= (PlayerController)param[3];
		string petName				= (string)param[4]; 
		int petClass				= (Int32)param[5];
		int eColor					= (Int32)param[6];
		int maxhealth				= (Int32)param[7];

		// The object is placed at the requested position and then turned 180 degrees about the y
		// axis, the same facing used for loaded monsters.
		GameObject obj = ObjectPool.poolHandle.CreateObject((GameObject)go, (Vector3)param[0], Quaternion.identity);
		Quaternion rot = Quaternion.Euler(0, 180, 0);
		obj.transform.rotation = rot;

        // Adds a RoleData when the prefab lacks one, so the net id and name can always be written.
        RoleData rd = obj.GetComponent<RoleData>();
        if (rd == null)
        {
            rd = obj.AddComponent<RoleData>();
        }

        rd.nPlayerId = PetNetID;
        rd.DataRaw.RoleName = petName;
        rd.DataRaw.RoleNameColor = InvGameItem.GetItemColorHex(eColor);

        MonsterControl monster = new MonsterControl();
		monster.m_hl			= obj.GetComponent<Health>();
        monster.m_plani			= obj.GetComponent<PlayerAnimation>();
        monster.m_rgAi			= obj.GetComponent<MonsterAI>();
        monster.m_obj			= obj;
		// Marks the AI as a pet of the given master, not the local master copy, and copies combat
		// and movement values from MonsterConfig for the pet's monster type.
		if(monster.m_rgAi != null)
		{
			MonsterAI AI = monster.m_rgAi;
			AI.SetMasterMonster(false, PetNetID);
			AI.m_bIsPet = true;
			AI.m_Master = master;
			MonsterConfig cfg = MonsterConfig.dic[monsterType];
			AI.m_MonsterType = monsterType;
			AI.m_AttackRange = cfg.range;
			AI.m_AttackInterval = cfg.attackInterval;
			AI.m_AttackRandInterval = cfg.randomAttack;
			AI.m_ViewRang = cfg.viewRange;
			AI.m_AttackType = cfg.attackType;
			AI.m_IsCallSupport = (cfg.callSupport > 0);
			AI.m_runSpeed = cfg.RunSpeed;
			AI.m_walkSpeed = cfg.WalkSpeed;
			AI.m_AttackInterval = cfg.attackInterval;
			AI.UpdatePetClassEffect(petClass);
		}
		
		// Max HP comes from the caller (default 100), not from the monster config.
		if (monster.m_hl != null)
		{
			Health hl = monster.m_hl;
			hl.MaxHP = maxhealth;
            hl.m_IsMasterPet = false;
		}


        // Registration depends on the id that SetMasterMonster gave the AI. A prefab without
        // MonsterAI cannot be keyed here.
        AddPet(monster);
	}
	
	/// <summary>
	/// Does nothing when no boss trigger is assigned.
	/// </summary>
	public void BossTriggerActive()
	{
		if(m_BossTrigger)
		{
			m_BossTrigger.ActiveTrigger();
		}
	}
	
	/// <summary>
	/// Linear search of the activated region ids.
	/// </summary>
	public bool IsRegionNodeActive(int nId)
	{
		foreach (int id in m_ActiveIdList)
		{
			if (id == nId)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Duplicate ids are ignored, so every id appears in the list at most once.
	/// </summary>
	public void AddActiveRegionNode(int nId)
	{
		foreach (int id in m_ActiveIdList)
		{
			if (id == nId)
			{
				return;
			}
		}
		
		m_ActiveIdList.Add(nId);
	}
	
	/// <summary>
	/// Only monsters with ids from 100 up to, but not including, ConstValues.AI_PLAYER_ID have
	/// their master flag changed. Pets and lower ids keep theirs.
	/// </summary>
	public void RefreshRoomMasterState(bool bMaster)
	{
		foreach (MonsterControl mc in this.m_AllMonster.Values)
        {
            if (null == mc.m_rgAi)
                continue;

            int monsterId = mc.m_rgAi.m_nMonsterID;
            if (monsterId >= 100 && monsterId < ConstValues.AI_PLAYER_ID)
            {
                mc.m_rgAi.m_bIsMasterMonster = bMaster;
            }
        }
	}

	/// <summary>
	/// Configures a spawned or pooled monster from MonsterConfig and the spawn data, applies the
	/// challenge-mode strategy bits, registers it when its UID is non-negative, and attaches it to
	/// any monster switch in the current group that lists the UID.
	/// </summary>
	public void InitMonster(GameObject goMonster, RebornPointData tData, bool bMaster, int monsterUID = 0)
	{
        MonsterAI monsterAI = goMonster.GetComponent<MonsterAI>();
		Health healthObj = goMonster.GetComponent<Health>();

		//重用object
		if(healthObj != null)
		{
			// Pooled objects may arrive dead, so Health is revived before any stats are written.
			healthObj.Revive();
		}

		// The RoleData component must exist on the prefab, because it is used without a null
		// check.
		RoleData rd = goMonster.GetComponent<RoleData>();
		rd.nPlayerId = monsterUID;
        // Ensures the first skinned mesh has an ObjRenderingFunc, adding one when the prefab lacks
        // it.
        SkinnedMeshRenderer temRenderObj = goMonster.GetComponentInChildren<SkinnedMeshRenderer>();
        if (null != temRenderObj)
        {
            ObjRenderingFunc rf = temRenderObj.gameObject.GetComponent<ObjRenderingFunc>();
            if (null == rf)
                rf = temRenderObj.gameObject.AddComponent<ObjRenderingFunc>();
        }

        // All monsters become children of this manager's transform.
        goMonster.transform.parent = transform;

        // In these copy types, a monster type whose hundred-thousands digit is 5 is rewritten to
        // follow the hero's level. For 512345 at hero level 30, this gives 512000 + 300 + 5 =
        // 512305. The thousands and higher digits stay, the last digit is kept, and levels of 100
        // or more carry into the thousands digit.
        if (CopyManager.MyCopyManager.m_nCurrentCopyType == (int)CopyType.Copy_Candy
            || CopyManager.MyCopyManager.m_nCurrentCopyType == (int)CopyType.Copy_GuildHunt
            || CopyManager.MyCopyManager.m_nCurrentCopyType == (int)CopyType.Copy_Single
            || CopyManager.MyCopyManager.GetCopyGroupID(CopyManager.MyCopyManager.m_nCurrentCopyID) == (int)CopyManagerment.DragonBoat)
        {
            if (tData.m_MonsterType / 100000 == 5) 
            {
                int iLevel = Hero.MyHero.Level;
                int iStateType = tData.m_MonsterType % 10;
                tData.m_MonsterType = tData.m_MonsterType / 1000 * 1000 + iLevel * 10 + iStateType;
            }
        }
            

		// The looked-up type must be in MonsterConfig.dic, including any type rewritten above, or
		// the indexer throws KeyNotFoundException.
		MonsterConfig cfg = MonsterConfig.dic[tData.m_MonsterType];
		monsterAI.m_szName = cfg.name;
        monsterAI.SetMasterMonster(bMaster, monsterUID);
		monsterAI.m_PosBorn = new Vector2(goMonster.transform.position.x, goMonster.transform.position.z);
		monsterAI.m_MonsterType = tData.m_MonsterType;
		healthObj.MonsterLevel = cfg.level;
		healthObj.MonsterExp = cfg.baseExp;
		monsterAI.m_AiType = (MstAiType)cfg.baseAiType;
		
		monsterAI.m_isBackWhenLoseTarget = cfg.backWhenLoseTarget >= 1;
		monsterAI.m_PatrolRange = cfg.patrolRange;
		monsterAI.m_CanPatrol = cfg.patrolRange > 0;
		monsterAI.m_BloodBarNum = cfg.BossBloodBarNum;
		monsterAI.m_PatrolRun = tData.m_PatrolRun;
		monsterAI.m_PatrolPosList = tData.m_PatrolPosList;
		monsterAI.m_PatrolCD = cfg.Patrol;
		monsterAI.m_PatrolRandCD = cfg.randomPatrol;
        monsterAI.m_AttackPow = cfg.pow;

        // In a challenge, bit 2 of m_Strategy scales attack to 85 percent, truncated: 100 becomes
        // 85. With m_Strategy 5, binary 101, bits 0 and 2 apply.
        if (CopyManager.MyCopyManager.m_bIsInChallenge)//伤害减15%
        {
            if (((CopyManager.MyCopyManager.m_Strategy >> 2) & 1) == 1)
                monsterAI.m_AttackPow = (int)(monsterAI.m_AttackPow * 0.85f);
        }

		monsterAI.m_AttackRange = cfg.range;
		monsterAI.m_AttackInterval = cfg.attackInterval;
		monsterAI.m_AttackRandInterval = cfg.randomAttack;
		monsterAI.m_ViewRang = cfg.viewRange;
		monsterAI.m_AttackType = cfg.attackType;
		monsterAI.m_IsCallSupport = (cfg.callSupport > 0);
		monsterAI.m_runSpeed = cfg.RunSpeed;
		monsterAI.m_walkSpeed = cfg.WalkSpeed;
		healthObj.MaxHP = cfg.MaxHP;

        // Bit 3 sets current health to 85 percent of the MaxHP just assigned, so MaxHP must be
        // written first.
        if (CopyManager.MyCopyManager.m_bIsInChallenge)//降低血量
        {
            if (((CopyManager.MyCopyManager.m_Strategy >> 3) & 1) == 1)
                healthObj.health = (int)(healthObj.MaxHP * 0.85f);
        }

        monsterAI.maxMp = cfg.MaxMP;

		monsterAI.HitRate = cfg.hitRate;
		
		healthObj.DodgeRate = cfg.dodge;
		healthObj.DropID = cfg.DROPID;
		healthObj.DropMoneyRandom = cfg.DropMoneyRandom;
		healthObj.DropMoneyRate = cfg.DropMoneyRate;
		healthObj.IsEndMonster = tData.m_EndBoss;
		healthObj.defs[(int)HurtType.PHYSIC] = cfg.defPhysic;

        // Bit 1 halves physical defense, truncated: 25 becomes 12.
        if (CopyManager.MyCopyManager.m_bIsInChallenge)//物抗减50%
        {
            if (((CopyManager.MyCopyManager.m_Strategy >> 1) & 1) == 1)
                healthObj.defs[(int)HurtType.PHYSIC] = (int)(healthObj.defs[(int)HurtType.PHYSIC] * 0.5f);
        }

		healthObj.defs[(int)HurtType.ICE] = cfg.defIce;
		healthObj.defs[(int)HurtType.FIRE] = cfg.defFire;
		healthObj.defs[(int)HurtType.THUNDER] = cfg.defThunder;
		healthObj.defs[(int)HurtType.POISION] = cfg.defPoision;

        // Bit 0 halves the four elemental defenses in the same way.
        if (CopyManager.MyCopyManager.m_bIsInChallenge)//减魔抗
        {
            if (((CopyManager.MyCopyManager.m_Strategy >> 0) & 1) == 1)
            {
                healthObj.defs[(int)HurtType.ICE] = (int)(healthObj.defs[(int)HurtType.ICE] * 0.5f);
                healthObj.defs[(int)HurtType.FIRE] = (int)(healthObj.defs[(int)HurtType.FIRE] * 0.5f);
                healthObj.defs[(int)HurtType.THUNDER] = (int)(healthObj.defs[(int)HurtType.THUNDER] * 0.5f);
                healthObj.defs[(int)HurtType.POISION] = (int)(healthObj.defs[(int)HurtType.POISION] * 0.5f);
            }
        }

		healthObj.ForceBackResistance = cfg.FoeceBackResistance;

		// The MonsterControl wraps the configured components. It is registered only for
		// non-negative UIDs, so a negative UID leaves the monster untracked by this manager.
		MonsterControl monster = new MonsterControl();
		monster.m_hl = healthObj;
		monster.m_plani = goMonster.GetComponent<PlayerAnimation>();
		monster.m_rgAi = monsterAI;
		monster.m_obj = goMonster;
		
		if (monsterUID >= 0)
		{
			AddMonster(monster);
		}

		// Switches receive the Health component, linking this monster to any monster-triggered
		// switch that lists its UID.
		if (m_CurrentGroup != null && m_CurrentGroup.m_MonsterSwitchList.Length > 0)
		{
			foreach(TrapSwitch_Monster sm in m_CurrentGroup.m_MonsterSwitchList)
			{
				if(sm.m_MonsterIDs.Contains(monsterUID))
				{
					sm.AddMonster(healthObj);
				}
			}
		}

	}

    /// <summary>
    /// Does nothing for an unknown prefab id. Otherwise it queues an asynchronous load whose
    /// callback spawns the monster as a non-master.
    /// </summary>
    public void SyncMonsterCreateEvent(Vector3 position, int monsterId, int monsterType, int prefabId)
    {
        if (!MonsterPrefabConfig.dic.ContainsKey(prefabId))
        {
            return;
        }

        // The entries are read back by index in OnMonsterLoaed: position, type, master flag, id.
        ArrayList param = new ArrayList();
        param.Add(position);
        param.Add(monsterType);
        param.Add(false);
        param.Add(monsterId);

        string PrefabName = MonsterPrefabConfig.dic[prefabId].m_Name;
        ResourceManager.MyResMgr.AddRequest(PrefabName, "Monster",
            OnMonsterLoaed, param, false, true);
    }
	
	/// <summary>
	/// Builds minimal spawn data, with no end boss and no run patrol, and passes it to InitMonster
	/// with the id from the request.
	/// </summary>
	private void OnMonsterLoaed(UnityEngine.Object go, object arg)
	{
		ArrayList param = (ArrayList)arg;

		Vector3 position = (Vector3)param[0];
		int monsterType = (int)param[1];
		bool bPlayerMaster = (bool)param[2];
		int monsterId = (int)param[3];

		GameObject obj = ObjectPool.poolHandle.CreateObject((GameObject)go, position, Quaternion.identity);
		Quaternion rot = Quaternion.Euler(0, 180, 0);
		obj.transform.rotation = rot;

        RebornPointData tData = new RebornPointData();
        tData.m_MonsterType = monsterType;
        tData.m_EndBoss = false;
        tData.m_PatrolRun = false;

        InitMonster(obj, tData, bPlayerMaster, monsterId);
	}
	
    /// <summary>
    /// Replaces any monster already under this id, then queues the boss prefab load with the
    /// server's attack, health and target values.
    /// </summary>
    public void SyncBossEvent(int monsterId, int monsterType, int prefabId, int attackPow, long maxHp, long nowHp, float[] rot)
	{
        if (!MonsterPrefabConfig.dic.ContainsKey(prefabId))
        {
            return;
        }
		
        DestroyMonster(monsterId);
		
        // The order of entries is the index order OnBossLoaded reads from 0 to 6.
        ArrayList param = new ArrayList();
		param.Add(monsterType);
		param.Add(false);
		param.Add(monsterId);
        param.Add(attackPow);
        param.Add(maxHp);
        param.Add(nowHp);
        param.Add(rot);
        
        string PrefabName = MonsterPrefabConfig.dic[prefabId].m_Name;
        ResourceManager.MyResMgr.AddRequest(PrefabName, "Monster",
            OnBossLoaded, param, false, true);
	}

    /// <summary>
    /// Same flow as SyncBossEvent, but the loaded object is set up by InitGuildMonster and tracked
    /// in monsterModel.
    /// </summary>
    public void SyncGuildMonsterBossEvent(int monsterId, int monsterType, int prefabId, int attackPow, long maxHp, long nowHp, float[] rot)
    {
        if (!MonsterPrefabConfig.dic.ContainsKey(prefabId))
        {
            return;
        }

        DestroyMonster(monsterId);

        ArrayList param = new ArrayList();
        param.Add(monsterType);
        param.Add(false);
        param.Add(monsterId);
        param.Add(attackPow);
        param.Add(maxHp);
        param.Add(nowHp);
        param.Add(rot);

        string PrefabName = MonsterPrefabConfig.dic[prefabId].m_Name;
        ResourceManager.MyResMgr.AddRequest(PrefabName, "Monster",
            OnGuildMonsterLoaded , param, false, true);
    }
    
    /// <summary>
    /// Places the guild monster at the born position stored on the loaded prefab's MonsterAI, at y
    /// 0, replaces any previous guild monster model, and initialises it with server-given stats.
    /// </summary>
    private void OnGuildMonsterLoaded(UnityEngine.Object go, object arg)
    {
        ArrayList param = (ArrayList)arg;
        int monsterType = (int)param[0];
        bool bPlayerMaster = (bool)param[1];
        int monsterId = (int)param[2];
        int attackPow = (int)param[3];
        long maxHp = (long)param[4];
        long nowHp = (long)param[5];
        float[] rot = (float[])param[6];

        GameObject obj = (GameObject)go;
        MonsterAI ai = obj.GetComponent<MonsterAI>();
        // The position is read from the loaded asset before it is instantiated, so it comes from
        // the prefab's serialized m_PosBorn.
        Vector3 pos = new Vector3(ai.m_PosBorn.x, 0, ai.m_PosBorn.y);

        if (monsterModel != null)
        {
            UnityEngine.Object.Destroy(monsterModel);
        }
        GameObject ResultObj = ObjectPool.poolHandle.CreateObject(obj, pos, Quaternion.identity);
        Quaternion rot1 = Quaternion.Euler(0, -180, 0);
        ResultObj.transform.rotation = rot1;

        if (rot != null)
        {
            // When present, the two floats are used as x and z of the boss target place, as in
            // ProcWorldCopyMsg.
            ResultObj.GetComponent<MonsterAI>().SetBossTargetPlace(new Vector3(rot[0], 0, rot[1]));
        }
        monsterModel = ResultObj;

        InitGuildMonster(monsterModel, monsterType, bPlayerMaster, monsterId, attackPow, maxHp, nowHp);
    }

    /// <summary>
    /// Boss counterpart of OnGuildMonsterLoaded. It does not replace monsterModel.
    /// </summary>
    private void OnBossLoaded(UnityEngine.Object go, object arg)
    {
        ArrayList param = (ArrayList)arg;
        int monsterType = (int)param[0];
        bool bPlayerMaster = (bool)param[1];
        int monsterId = (int)param[2];
        int attackPow = (int)param[3];
        long maxHp = (long)param[4];
        long nowHp = (long)param[5];
        float[] rot = (float[])param[6];

        GameObject obj = (GameObject)go;
        MonsterAI ai = obj.GetComponent<MonsterAI>();
        Vector3 pos = new Vector3(ai.m_PosBorn.x, 0, ai.m_PosBorn.y);

        GameObject ResultObj = ObjectPool.poolHandle.CreateObject(obj, pos, Quaternion.identity);
        Quaternion rot1 = Quaternion.Euler(0, -180, 0);
        ResultObj.transform.rotation = rot1;

        if (rot != null)
        {
            ResultObj.GetComponent<MonsterAI>().SetBossTargetPlace(new Vector3(rot[0], 0, rot[1]));
        }
        
        InitBoss(ResultObj, monsterType, bPlayerMaster, monsterId, attackPow, maxHp, nowHp);
    }

    /// <summary>
    /// Like InitMonster but driven by server values. Health, max HP and attack come from the
    /// arguments, the monster is flagged as world boss and end monster, patrol points are cleared,
    /// and challenge modifiers are not applied.
    /// </summary>
    private void InitBoss(GameObject goMonster, int monsterType, bool bMaster, int monsterUID,  int attackPow, long maxHp, long nowHp)
    {
        SkinnedMeshRenderer temRenderObj = goMonster.GetComponentInChildren<SkinnedMeshRenderer>();
        if (null != temRenderObj)
        {
            ObjRenderingFunc rf = temRenderObj.gameObject.GetComponent<ObjRenderingFunc>();
            if (null == rf)
                rf = temRenderObj.gameObject.AddComponent<ObjRenderingFunc>();
        }

        goMonster.transform.parent = transform;

        MonsterConfig cfg = MonsterConfig.dic[monsterType];

        MonsterAI monsterAI = goMonster.GetComponent<MonsterAI>();
        Health healthObj = goMonster.GetComponent<Health>();

        RoleData rd = goMonster.GetComponent<RoleData>();
        rd.nPlayerId = monsterUID;
       
        // The server's current health is written directly, so a boss can appear already damaged.
        healthObj.MaxHP = maxHp;
        healthObj.health = nowHp;
        healthObj.m_IsWorldBoss = true;
        healthObj.m_IsGuildMonster = false;
        healthObj.IsEndMonster = true;

        monsterAI.m_AttackPow = attackPow;

        monsterAI.SetMasterMonster(bMaster, monsterUID);
        monsterAI.m_szName = cfg.name;
        healthObj.MonsterLevel = cfg.level;
        monsterAI.m_MonsterType = monsterType;
        monsterAI.m_AiType = (MstAiType)cfg.baseAiType;

        monsterAI.m_isBackWhenLoseTarget = cfg.backWhenLoseTarget >= 1;
        monsterAI.m_PatrolRange = cfg.patrolRange;
        monsterAI.m_CanPatrol = cfg.patrolRange > 0;
        monsterAI.m_PatrolRun = false;
        monsterAI.m_PatrolPosList = null;
        monsterAI.m_PatrolCD = cfg.Patrol;
        monsterAI.m_PatrolRandCD = cfg.randomPatrol;

        monsterAI.m_AttackRange = cfg.range;

        monsterAI.m_AttackInterval = cfg.attackInterval;
        monsterAI.m_AttackRandInterval = cfg.randomAttack;
        monsterAI.m_ViewRang = cfg.viewRange;
        monsterAI.m_AttackType = cfg.attackType;
        monsterAI.m_IsCallSupport = (cfg.callSupport > 0);

        monsterAI.m_BloodBarNum = cfg.BossBloodBarNum;

        monsterAI.m_runSpeed = cfg.RunSpeed;
        monsterAI.m_walkSpeed = cfg.WalkSpeed;

        monsterAI.maxMp = cfg.MaxMP;
        monsterAI.HitRate = cfg.hitRate;

        healthObj.MonsterExp = cfg.baseExp;
        healthObj.DodgeRate = cfg.dodge;
        healthObj.DropID = cfg.DROPID;
        healthObj.DropMoneyRandom = cfg.DropMoneyRandom;
        healthObj.DropMoneyRate = cfg.DropMoneyRate;
        healthObj.IsEndMonster = true;
        healthObj.defs[(int)HurtType.PHYSIC] = cfg.defPhysic;
        healthObj.defs[(int)HurtType.ICE] = cfg.defIce;
        healthObj.defs[(int)HurtType.FIRE] = cfg.defFire;
        healthObj.defs[(int)HurtType.THUNDER] = cfg.defThunder;
        healthObj.defs[(int)HurtType.POISION] = cfg.defPoision;
        healthObj.ForceBackResistance = cfg.FoeceBackResistance;

        MonsterControl monster = new MonsterControl();
        monster.m_hl = healthObj;
        monster.m_plani = goMonster.GetComponent<PlayerAnimation>();
        monster.m_rgAi = monsterAI;
        monster.m_obj = goMonster;

        // Always registered, whatever the UID.
        AddMonster(monster);

        //for Boss We must set it off
        NavMeshAgent nma = goMonster.GetComponent<NavMeshAgent>();
        // Obstacle avoidance is turned off for the boss's NavMeshAgent when one is present.
        if(nma != null)
            nma.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;                
    }

    /// <summary>
    /// Same as InitBoss except for the guild-monster flag and that IsEndMonster is not set. Defense
    /// slots are written by literal index 0 to 4.
    /// </summary>
    private void InitGuildMonster(GameObject goMonster, int monsterType, bool bMaster, int monsterUID, 
        int attackPow, long maxHp, long nowHp)
    {
        SkinnedMeshRenderer temRenderObj = goMonster.GetComponentInChildren<SkinnedMeshRenderer>();
        if (null != temRenderObj)
        {
            ObjRenderingFunc rf = temRenderObj.gameObject.GetComponent<ObjRenderingFunc>();
            if (null == rf)
                rf = temRenderObj.gameObject.AddComponent<ObjRenderingFunc>();
        }

        goMonster.transform.parent = transform;
        MonsterConfig cfg = MonsterConfig.dic[monsterType];

        MonsterAI monsterAI = goMonster.GetComponent<MonsterAI>();
        Health healthObj = goMonster.GetComponent<Health>();
        RoleData rd = goMonster.GetComponent<RoleData>();
        rd.nPlayerId = monsterUID;

        healthObj.MaxHP = maxHp;
        healthObj.health = nowHp;
        healthObj.m_IsWorldBoss = false;
        healthObj.m_IsGuildMonster = true;

        monsterAI.m_AttackPow = attackPow;

        monsterAI.SetMasterMonster(bMaster, monsterUID);
        monsterAI.m_szName = cfg.name;
        monsterAI.m_MonsterType = monsterType;

        monsterAI.m_AiType = (MstAiType)cfg.baseAiType;

        monsterAI.m_isBackWhenLoseTarget = cfg.backWhenLoseTarget >= 1;
        monsterAI.m_PatrolRange = cfg.patrolRange;
        monsterAI.m_CanPatrol = cfg.patrolRange > 0;
        monsterAI.m_PatrolRun = false;
        monsterAI.m_PatrolPosList = null;
        monsterAI.m_PatrolCD = cfg.Patrol;
        monsterAI.m_PatrolRandCD = cfg.randomPatrol;

        monsterAI.m_AttackRange = cfg.range;

        monsterAI.m_AttackInterval = cfg.attackInterval;
        monsterAI.m_AttackRandInterval = cfg.randomAttack;
        monsterAI.m_ViewRang = cfg.viewRange;
        monsterAI.m_AttackType = cfg.attackType;
        monsterAI.m_IsCallSupport = (cfg.callSupport > 0);

        monsterAI.m_BloodBarNum = cfg.BossBloodBarNum;

        monsterAI.m_runSpeed = cfg.RunSpeed;
        monsterAI.m_walkSpeed = cfg.WalkSpeed;

        monsterAI.maxMp = cfg.MaxMP;
        monsterAI.HitRate = cfg.hitRate;

        healthObj.MonsterExp = cfg.baseExp;
        healthObj.DodgeRate = cfg.dodge;
        healthObj.DropID = cfg.DROPID;
        healthObj.DropMoneyRandom = cfg.DropMoneyRandom;
        healthObj.DropMoneyRate = cfg.DropMoneyRate;

        healthObj.defs[0] = cfg.defPhysic;
        healthObj.defs[1] = cfg.defIce;
        healthObj.defs[2] = cfg.defFire;
        healthObj.defs[3] = cfg.defThunder;
        healthObj.defs[4] = cfg.defPoision;
        healthObj.ForceBackResistance = cfg.FoeceBackResistance;

        MonsterControl monster = new MonsterControl();
        monster.m_hl = healthObj;
        monster.m_plani = goMonster.GetComponent<PlayerAnimation>();
        monster.m_rgAi = monsterAI;
        monster.m_obj = goMonster;

        AddMonster(monster);

        //for Boss We must set it off
        NavMeshAgent nma = goMonster.GetComponent<NavMeshAgent>();
        if (nma != null)
            nma.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
    }

    /// <summary>
    /// Returns to the pool every trap under this skill whose m_trapId matches. The list entries are
    /// left in place.
    /// </summary>
    public void ActiveServerTrap(int skillId, byte trapId)
    {
        List<GameObject> objs = null;
        if (m_ServerSkillTrap.TryGetValue(skillId, out objs))
        {
            foreach (GameObject obj in objs)
            {
                ServerTriggerTrap trap = obj.GetComponent<ServerTriggerTrap>();
                if (trap != null && trap.m_trapId == trapId)
                {
                    ObjectPool.poolHandle.DestroyObject(obj, false);
                }
            }
        }
    }

    /// <summary>
    /// Creates the skill's list on first use and ignores a trap that is already listed.
    /// </summary>
    public void AddActivateBossTrap(int skillId, GameObject trap)
    {
        List<GameObject> objs = null;
        if (!m_ServerSkillTrap.TryGetValue(skillId, out objs))
        {
            objs = new List<GameObject>();
            m_ServerSkillTrap[skillId] = objs;
        }
        if (!objs.Contains(trap))
        {
            objs.Add(trap);
        }
    }
}

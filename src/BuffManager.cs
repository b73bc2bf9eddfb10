/*
 * Keeps a fixed-capacity array of active buffs on a player or monster, where entries 0 to
 * nLastIndex-1 are live and a removal swaps the removed entry with the last live one. AddBuff runs
 * CanAddBuff first: capacity, then immunity granted by existing buffs, then stacking or
 * mutual-exclusion rules that may remove an existing entry. It then fills the next free slot, and
 * Update ticks, expires and removes entries each frame. Effect prefabs load asynchronously and are
 * stored back into the slot index recorded when the request was made. In a multi-copy game, add,
 * effect and delete events are queued for other clients, and a non-master player forwards
 * additions instead of applying them.
 */
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon.Lite;
using System;

public class BuffManager : MonoBehaviour
{
	/// <summary>
	/// Backing storage whose length is the buff capacity; only indices below nLastIndex are live,
	/// and slots above it keep old data until AddBuff overwrites them.
	/// </summary>
	public BuffInfo[] m_BuffList;
	/// <summary>
	/// Count of live entries, which is also the index of the next free slot.
	/// </summary>
	public int 		  nLastIndex;

	protected PlayerController m_pCon;
	protected MonsterAI m_MAI;
	GameObject m_gameobj;
	/// <summary>
	/// Read once in Start; it gates every network send and the forwarding branch in AddBuff.
	/// </summary>
	bool m_IsMultiCopyGame = false;

	void Start() 
	{
		m_pCon = gameObject.GetComponent<PlayerController>();
        m_MAI = gameObject.GetComponent<MonsterAI>();
		m_gameobj = gameObject;
		m_IsMultiCopyGame = Game.Instance.IsMultiCopy();
    }
	// Update is called once per frame
	void Update () 
	{
		// Iterates backward because DelBuff moves the last live entry into the removed slot; that
		// moved entry has a higher index and was already processed this frame, so no entry is
		// skipped.
		for (int i = nLastIndex - 1; i >= 0; --i)
		{
			BuffLogic pLogic = m_BuffList[i].m_buffLogic;
			if(pLogic == null)
			{
				continue;
			}
			buffconfig pConfig = buffconfig.dic[m_BuffList[i].m_Id];
			if(pConfig == null)
			{
				continue;
			}

			// Removal checks run in this order: use count exhausted, damage limit reached, then
			// expiry for any type other than BUFF_FOREVER; each plays the end effect and removes
			// the entry.
			if (pLogic.BuffUseTimes(m_BuffList[i].m_LogicData) <= 0)
			{
				DelBuffEffect(m_BuffList[i], pConfig.id_Eft_end);
				DelBuff(m_BuffList[i].m_Id);
				continue;
			}

			if( pLogic.DamageLimit(m_BuffList[i].m_LogicData) )
			{
				DelBuffEffect(m_BuffList[i], pConfig.id_Eft_end);
				DelBuff(m_BuffList[i].m_Id);
				continue;
			}

			if(pConfig.nType != BUFF_TYPE.BUFF_FOREVER) 
			{
				if (m_BuffList[i].m_EndTime <= Time.time)
				{
					DelBuffEffect(m_BuffList[i], pConfig.id_Eft_end);
					DelBuff(m_BuffList[i].m_Id);
					continue;
				}
			}

			if (pConfig.nType == BUFF_TYPE.BUFF_CONTINUED)
			{
				float rightTime = Time.time;
				
				float passTime = rightTime - m_BuffList[i].m_StartTime;
				
				// A non-positive interval is replaced by 1 second in the shared config object, so
				// the change is seen by every holder of this buff id.
				if(pConfig.Interval <= 0)
				{
					pConfig.Interval = 1.0f;
				}
				
				// Runs one tick per whole interval elapsed since m_StartTime and advances
				// m_StartTime by exactly those intervals, carrying the remainder: an interval of
				// 0.5 with 1.3 s elapsed gives 2 ticks and moves the start forward 1.0, leaving
				// 0.3.
				int nTime = (int)(passTime / pConfig.Interval);
				for (int j = 0; j < nTime; ++j)
				{
					pLogic.ActiveLogic(ref m_BuffList[i].m_LogicData,m_pCon);
				}
				
				if (nTime > 0)
				{
					m_BuffList[i].m_StartTime += (nTime * pConfig.Interval);
				}
			}
			else if(pConfig.nType == BUFF_TYPE.BUFF_ONCE)
			{
				// A BUFF_ONCE entry applies on its first update and is removed in the same frame.
				pLogic.ActiveOnce(ref m_BuffList[i].m_LogicData, m_pCon);
				DelBuffEffect(m_BuffList[i], pConfig.id_Eft_end);
				DelBuff(m_BuffList[i].m_Id);
				continue;
			}
		}
	}

	/// <summary>
	/// Checks capacity, then immunity, then stacking or exclusion; that last step can already
	/// remove an existing entry, so a true result may have changed the list. refcount is 0 when
	/// either of the first two checks fails.
	/// </summary>
	public bool CanAddBuff(int nBuffid, out int refcount)
	{
		if (nLastIndex >= m_BuffList.Length)
		{
			refcount = 0;
			return false;
		}
		
		//buff免疫？
		bool res = buffimmunology(nBuffid);
		if (!res)
		{
			refcount = 0;
			return false;
		}
		
		//互斥 ?
		return checkMutualExclusion(nBuffid, out refcount);
	}

	/// <summary>
	/// ANDs the verdict of every live entry that has logic, so a single false blocks the new buff;
	/// with no buffs it returns true.
	/// </summary>
	bool buffimmunology(int nBuffid)
	{

		bool result = true;
		for (int i = 0; i < nLastIndex; ++i )
		{
			if (m_BuffList[i].m_buffLogic == null)
			{
				continue;
			}
			result &= m_BuffList[i].m_buffLogic.buffimmunology(nBuffid, m_BuffList[i].m_LogicData);
		}
		return result;
	}

	/// <summary>
	/// Returns false for an unknown id, or when an existing buff in the same nMutal group has a
	/// higher nMutalLevel. A same-id entry is removed, and refcount becomes its count plus one
	/// while below nMaxCount, otherwise its count: count 2 with max 3 gives 3, and count 3 also
	/// gives 3. A same-group entry of equal or lower level is removed. Each branch returns, so only
	/// the first matching entry is handled; with no match refcount stays 1.
	/// </summary>
	bool checkMutualExclusion(int nBuffid, out int refcount)
	{
		refcount = 1;
		
		if (!buffconfig.dic.ContainsKey(nBuffid))
		{
			return false;
		}
		
		buffconfig inputConfig = buffconfig.dic[nBuffid];
		
		for (int i = 0; i < nLastIndex; ++i)
		{
			int existBuffId = m_BuffList[i].m_Id;
			
			buffconfig config;
			if (buffconfig.dic.TryGetValue(existBuffId, out config))
			{
				//继续互斥检查
				if (existBuffId == nBuffid) //同一个BUFF叠加
				{
					if (m_BuffList[i].m_count < config.nMaxCount)
					{
						refcount =  DelBuff(existBuffId) + 1;
						return true;
					}
					else
					{
						refcount = DelBuff(existBuffId);
						return true;
					}
				}
				else if(config.nMutal == inputConfig.nMutal) //不同BUFF，互斥
				{
					//检查优先级
					if(config.nMutalLevel > inputConfig.nMutalLevel) //优先级更大，有免疫效果
					{
						return false;
					}
					else //低优先级或平级，驱散存在BUFF， 可无视BUFF互斥
					{
						DelBuff(config.BuffID);
						return true;
					}
				}
			}
		}
		
		return true;
	}

	//加载BUFF预制件
	void OnAddBuffLoaded(UnityEngine.Object go, object arg)
	{
		// Callback for the start-effect load; bparam.index is the slot recorded when AddBuff
		// issued the request.
		BuffParam bparam = (BuffParam)(arg);
		if (go != null)
		{
			Transform parent = transform;

			// GetComponentsInChildren includes this object's own Transform; the first name
			// matching the bind node wins, and otherwise the effect attaches to the root.
			Transform[] childrens = this.GetComponentsInChildren<Transform>();
			foreach (Transform child in childrens)
			{
				if (child.name == bparam.con.id_st_bindNode)
				{
					parent = child;
					break;
				}
			}

			// Spawns at the bind node's position with the root's rotation, then parents the effect
			// so it follows that node.
			GameObject Eff = (GameObject)ObjectPool.poolHandle.CreateObject((GameObject)go, parent.position, transform.rotation);
			Eff.transform.parent = parent;

			m_BuffList[bparam.index].m_Effect = Eff;
		}
		else //资源池加载失败
		{
			m_BuffList[bparam.index].m_Effect = null;
		}
	}

	/// <summary>
	/// Returns false without change when this object is gone, when a non-master player in a
	/// multi-copy game only forwards the request, or when CanAddBuff or the config lookup rejects
	/// it. A monster in that mode forwards when SendNetEvent is set and still applies the buff
	/// locally. A negative fTimeContis uses the config's ContinuousTime.
	/// </summary>
	public bool AddBuff(int nBuffid, GameObject attacker = null, int nSkillid = 0, float fTimeContis = -1, bool SendNetEvent = true)
	{
		if (null == m_gameobj)
			return false;

		if (m_IsMultiCopyGame)
		{
			if (m_pCon != null)
			{
				if (!m_pCon.m_bIsMaster)
				{
					SendBuffEvent(nBuffid, attacker, nSkillid);
					return false;
				}
			}

			if (m_MAI != null && SendNetEvent)
			{
				SendBuffEvent(nBuffid, attacker, nSkillid);
			}
		}

		int count;
		bool res = CanAddBuff(nBuffid, out count);
		if (!res) 
		{
			return false;
		}

		if (nLastIndex >= m_BuffList.Length)
		{
			return false;
		}

		if (!buffconfig.dic.ContainsKey(nBuffid))
		{
			return false;
		}

		buffconfig config = buffconfig.dic[nBuffid];
		BuffLogic pLogic = BuffLogicManager.Instance().GetLogicByID(config.nLogicId);
		bool bSuccess = false;


		// The new entry is written into slot nLastIndex before it is counted, and it becomes live
		// only when nLastIndex is incremented below.
		m_BuffList[nLastIndex].m_Id = nBuffid;
		m_BuffList[nLastIndex].m_StartTime = Time.time;
		if (fTimeContis >= 0)
		{
			m_BuffList[nLastIndex].m_EndTime = Time.time + fTimeContis;
		}
		else
		{
			m_BuffList[nLastIndex].m_EndTime = Time.time + config.ContinuousTime; 
		}
		m_BuffList[nLastIndex].m_nSkillId = nSkillid;


		m_BuffList[nLastIndex].m_LogicData.m_Attacker = attacker;
		m_BuffList[nLastIndex].m_LogicData.m_Myself = m_gameobj;
		m_BuffList[nLastIndex].m_LogicData.m_MyHealth = m_gameobj.GetComponent<Health>();
		m_BuffList[nLastIndex].m_LogicData.nBuffId = nBuffid;
		m_BuffList[nLastIndex].m_LogicData.m_buffData = config;
		m_BuffList[nLastIndex].m_LogicData.m_skillId = nSkillid;

		skillsconfig scon;
		if (skillsconfig.dic.TryGetValue(nSkillid, out scon))
		{
			m_BuffList[nLastIndex].m_LogicData.m_skillData = scon;
		}

		m_BuffList[nLastIndex].m_LogicData.m_findLogic = FindLogicManager.Instance().GetLogicByID(2);

		// 设置初始值
		if (pLogic != null)
		{
			// Check receives the stack count from CanAddBuff, and success adds one more: with
			// count 3 the entry holds 4, and on failure it holds 3.
			bSuccess = pLogic.Check(m_BuffList[nLastIndex].m_LogicData, nSkillid, count);
			if (bSuccess)
			{
				m_BuffList[nLastIndex].m_count = count + 1;
			}
			else
			{
				m_BuffList[nLastIndex].m_count = count;
			}
			pLogic.SetCanKeepOutCount(ref m_BuffList[nLastIndex].m_LogicData);

			pLogic.SetDamageLimit(ref m_BuffList[nLastIndex].m_LogicData, 0);

			// Logic 4 takes its skill from nParam0 and logic 8 from nParam2, replacing skill data
			// set from nSkillid above; an unknown skill id leaves the earlier data in place.
			if( pLogic.nLogicID == 4)
			{
				int nParam0 = config.nParam0;
				
				skillsconfig pSconfig;
				if(skillsconfig.dic.TryGetValue(nParam0,out pSconfig))
				{
					m_BuffList[nLastIndex].m_LogicData.m_skillData = pSconfig;
					m_BuffList[nLastIndex].m_LogicData.m_SkillLogic = skillLogicManager.Instance().GetLogicByID(pSconfig.LogicID);
				}
			}
			else if( pLogic.nLogicID == 8)
			{
				int nSkillConfigId = config.nParam2;
				
				skillsconfig scConfig;
				if(skillsconfig.dic.TryGetValue(nSkillConfigId,out scConfig))
				{
					m_BuffList[nLastIndex].m_LogicData.m_skillData = scConfig;
					m_BuffList[nLastIndex].m_LogicData.m_SkillLogic = skillLogicManager.Instance().GetLogicByID(scConfig.LogicID);
				}
			}
		}

		m_BuffList[nLastIndex].m_buffLogic = pLogic;

		//加载预制件
		BuffPrefabConfig pPrefab;
		// The start effect is requested only when id_Eft_St has a prefab entry, and other clients
		// are told about it at the same point.
		if (BuffPrefabConfig.dic.TryGetValue(config.id_Eft_St, out pPrefab))
		{
			// 设置参数结构
			BuffParam bparam = new BuffParam();
			bparam.index = nLastIndex;
			bparam.con = config;
			//加载预制件
			ResourceManager.MyResMgr.AddRequest(pPrefab.m_Name,
			                                    "Effect",
			                                    OnAddBuffLoaded,
			                                    bparam,
			                                    false,
			                                    true);
			SendBuffEffectEvent(config.BuffID,config.id_Eft_St,config.id_st_bindNode);
		}

		// Each added entry gets a fresh trap list.
		m_BuffList[nLastIndex].m_LogicData.m_TrapList = new System.Collections.Generic.List<GameObject>();

		++nLastIndex;
		
		// 主角刷新UI
		if (m_pCon != null && m_pCon.m_bIsMaster)
		{
			// main role
			Hero.onAttrDataChanged(Hero.E_ATTR_DATA.HP);
		}

		return true;
	}

	// 删除BUFFLOGIC里存储的数据，Buff死了。
	public int DelBuff(int nBuffid)
	{
		// Removes the first live entry with this id after calling BeforeDisappear and destroying
		// its effect with no end effect. It returns that entry's stack count, or 0 if none
		// matches; the HP UI refresh below runs either way.
		int count = 0;
		for (int i = 0; i < nLastIndex; ++i)
		{
			if (m_BuffList[i].m_Id == nBuffid)
			{
				if (m_BuffList[i].m_buffLogic != null)
				{
					m_BuffList[i].m_buffLogic.BeforeDisappear(m_BuffList[i].m_LogicData);
				}

				count = m_BuffList[i].m_count;

				DelBuffEffect(m_BuffList[i], -1);
				
				// Swap-remove: the last live entry moves into slot i and the removed one lands
				// just past the new end, so entry order is not preserved.
				BuffInfo t = m_BuffList[nLastIndex - 1];
				m_BuffList[nLastIndex - 1] = m_BuffList[i];
				m_BuffList[i] = t;
				--nLastIndex;
				break;
			}
		}

		// 主角刷新UI
		if (m_pCon != null && m_pCon.m_bIsMaster)
		{
			// main role
			Hero.onAttrDataChanged(Hero.E_ATTR_DATA.HP);
		}

		return count;
	}

	//布尔状态调用
	public void CleanBuff()
	{
		// Scans only the live entries below nLastIndex. BUFF_FOREVER
		// entries keep their id, but nLastIndex is reset to 0 regardless.
		for (int i = 0; i < nLastIndex; ++i)
		{
			if (m_BuffList[i].m_Id != 0)
			{
				if (m_BuffList[i].m_buffLogic != null)
				{
					m_BuffList[i].m_buffLogic.BeforeDisappear(m_BuffList[i].m_LogicData);
				}

				// Passing -1 returns the attached effect to the pool and sends a delete event
				// without playing any end effect.
				DelBuffEffect(m_BuffList[i], -1);
				
				if (buffconfig.dic[m_BuffList[i].m_Id].nType != BUFF_TYPE.BUFF_FOREVER)
				{
					m_BuffList[i].m_Id = 0;
				}
				
			}
		}
		nLastIndex = 0;
	}

	/// <summary>
	/// Spawns the loaded end effect from the pool at this object's position and rotation without
	/// parenting it, so it stays where it was spawned.
	/// </summary>
	void OnDelBuffEffectLoaded(UnityEngine.Object go, object arg)
	{
		if (null == transform)
		{
			return;
		}
		ObjectPool.poolHandle.CreateObject((GameObject)go, transform.position, transform.rotation);
	}

	/// <summary>
	/// Returns the attached start effect to the pool, requests the end effect when nEndId is
	/// non-negative and has a prefab, and sends a delete event; DelBuff and CleanBuff pass -1, so
	/// no end effect plays for them.
	/// </summary>
	public void DelBuffEffect(BuffInfo info, int nEndId)
	{
		if (info.m_Effect != null)
		{
			// 直接删除BUFF特效
			ObjectPool.poolHandle.DestroyObject(info.m_Effect, false);
		}

		BuffPrefabConfig pPrefab;
		if (nEndId >= 0 && BuffPrefabConfig.dic.TryGetValue(nEndId, out pPrefab))
		{
			//加载预制件
			ResourceManager.MyResMgr.AddRequest(pPrefab.m_Name,
			                                    "Effect",
			                                    OnDelBuffEffectLoaded,
			                                    null,
			                                    false,
			                                    true);
		}
		
		buffconfig pConfig = buffconfig.dic[info.m_Id];
		SendBuffDeleteEvent(info.m_Id, nEndId);


	}

	//将BUFF带来的影响换算为具体数值
	public float BuffFixValue(int nType, float fBase, int nSkillid = 0)
	{
		// Returns only the total adjustment, not fBase plus it. Every logic except 7 is summed
		// first against the original base; logic 7 entries then see the base raised by that sum,
		// so if the first pass adds 20 to a base of 100 they compute from 120, and their results
		// join the same total.
		float nAdded = 0;

		//普通逻辑一一计算
		for (int i = 0; i < nLastIndex; i++)
		{
			BuffLogic pLogic = m_BuffList[i].m_buffLogic;
			if (pLogic == null)
			{
				continue;
			}

			if (pLogic.nLogicID == 7)
			{
				continue;
			}

			nAdded += pLogic.FixValue(ref m_BuffList[i].m_LogicData, nType, fBase, m_BuffList[i].m_count, nSkillid);
		}

		fBase += nAdded;

		//7号逻辑最后进行处理,百分比value值永远不叠加
		for (int i = 0; i < nLastIndex; i++)
		{
			BuffLogic pLogic = m_BuffList[i].m_buffLogic;
			if (pLogic == null)
			{
				continue;
			}
			
			if (pLogic.nLogicID != 7 )
			{
				continue;
			}
			
			nAdded += pLogic.FixValue(ref m_BuffList[i].m_LogicData, nType, fBase, m_BuffList[i].m_count, nSkillid);
		}

		return nAdded;
	}

	//是否可以行走
	public bool CanDoActioon(BUFF_LIMIT limitType)
	{
		// An action is allowed only if every live entry with logic allows it; with no buffs it is
		// allowed.
		bool res = true;
		for (int i = 0; i < nLastIndex; ++i)
		{
			BuffLogic pLogic = m_BuffList[i].m_buffLogic;
			if(pLogic == null)
			{
				continue;
			}
			
			res &= pLogic.CanDoAction(m_BuffList[i].m_LogicData,limitType);
		}
		return res;
	}
	//是否拥有BUFF
	public bool HasBuff(int nId)
	{
		// Linear scan over live entries only; ids in slots past nLastIndex are ignored.
		for (int i = 0; i < nLastIndex; i++)
		{
			if(m_BuffList[i] != null)
			{
				if( m_BuffList[i].m_Id == nId)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Passes obj to each live entry's logic and always returns 0, so any effect comes only from
	/// those calls.
	/// </summary>
	public float BuffResilience(GameObject obj)
	{
		for (int i = 0; i < nLastIndex; ++i)
		{
			BuffLogic pLogic = m_BuffList[i].m_buffLogic;
			if (pLogic == null)
			{
				continue;
			}

			pLogic.BuffResilience(m_BuffList[i].m_LogicData,obj);
		}

		return 0;
	}

	/// <summary>
	/// Queued only in multi-copy games and only by the master player; state 2 marks a removal, and
	/// the end-effect id is narrowed to Int16.
	/// </summary>
	void SendBuffDeleteEvent(int buffId,int endEffectId)
	{
		if (!m_IsMultiCopyGame)
		{
			return;
		}
		if (m_pCon != null)
		{
			if (m_pCon.m_bIsMaster)
			{
				RaiseEventData data = new RaiseEventData(GameCmd.OPT_RP_DEL_BUFF_LOGIC_STATE, ReceiverGroup.Others);
				data.HashData.Add((byte)TabName.PLAYER_STAT, (byte)2);
				data.HashData.Add((byte)BuffLogicIndex.BUFF_ID, buffId);
				data.HashData.Add((byte)BuffLogicIndex.BUFF_EFFECT_END, (Int16)endEffectId);
				UTools.__LogInfo( "Buff Delete == Can Move :" + CanDoActioon(BUFF_LIMIT.BUFF_LIMIT_CANT_MOVE) );
				EventDataQueue.Instance.EnRaiseData(data);
			}
		}
	}
	/// <summary>
	/// Uses the same command code as the delete event, told apart by state 1 under PLAYER_STAT, and
	/// carries the start-effect id and the bind node name.
	/// </summary>
	void SendBuffEffectEvent(int buffId,int effectId,string node)
	{
		if (!m_IsMultiCopyGame)
		{
			return;
		}
		if (m_pCon != null)
		{
			if (m_pCon.m_bIsMaster)
			{
				RaiseEventData data = new RaiseEventData(GameCmd.OPT_RP_DEL_BUFF_LOGIC_STATE, ReceiverGroup.Others);
				data.HashData.Add((byte)TabName.PLAYER_STAT, (byte)1);
				data.HashData.Add((byte)BuffLogicIndex.BUFF_ID, buffId);
				data.HashData.Add((byte)BuffLogicIndex.BUFF_EFFECT_SELF, (Int16)effectId);
				data.HashData.Add((byte)BuffLogicIndex.BUFF_NODE_SELF, node);
				UTools.__LogInfo( "Buff Add == Can Move :" + CanDoActioon(BUFF_LIMIT.BUFF_LIMIT_CANT_MOVE) );
				EventDataQueue.Instance.EnRaiseData(data);
			}
		}
	}
	/// <summary>
	/// For a player, queues a request with its net id narrowed to a byte and the attacking
	/// monster's id, or -1 if there is none. For a monster with a non-negative id, it separately
	/// queues a request carrying the attacker's player id or -1. An object with both components
	/// sends both, but a player without RoleData returns early and also skips the monster branch.
	/// </summary>
	public void SendBuffEvent(int buffId, GameObject attacker, int skillId)
	{
		if (!m_IsMultiCopyGame)
		{
			return;
		}
		if(m_pCon)
		{
			RaiseEventData data = new RaiseEventData(GameRequest.OPT_ADD_PLAYER_BUFF,ReceiverGroup.Others);
			RoleData role =  gameObject.GetComponent<RoleData>();
			if(role == null)
			{
				return;
			}
			data.HashData.Add((byte)GameDefine.GP_SYNC_INDEX_ATTR.GAME_PLAYER_ATTR_NET_ID, (byte)role.nPlayerId);
			int monsterId = -1;
			if( attacker != null )
			{
				MonsterAI mai = attacker.GetComponent<MonsterAI>();
				if (mai != null)
				{
					monsterId = mai.m_nMonsterID;
				}
			}
			data.HashData.Add((byte)GameDefine.GP_SYNC_INDEX_ATTR.GAME_PLAYER_ATTR_ATTACK_MONSTER_ID, (Int16)monsterId);
			data.HashData.Add((byte)GameDefine.GP_SYNC_INDEX_ATTR.GAME_PLAYER_ATTR_ADD_BUFF_BY_SKILLID, skillId);
			data.HashData.Add((byte)GameDefine.GP_SYNC_INDEX_ATTR.GAME_PLAYER_ATTR_ADD_BUFF_ID, buffId);
			EventDataQueue.Instance.EnRaiseData(data);
		}
		
		if (m_MAI)
		{
			if (m_MAI.m_nMonsterID < 0)
			{
				return;
			}
			
			int attackerId = -1;
			if (attacker != null )
			{
				RoleData role2 = attacker.GetComponent<RoleData>();
				if (role2 != null)
				{
					attackerId = role2.nPlayerId;
				}
			}
			RaiseEventData data2 = new RaiseEventData(GameRequest.OPT_ADD_MONSTER_BUFF,ReceiverGroup.Others);
			data2.HashData.Add((byte)GameDefine.GP_SYNC_MINFO.GAME_MONSTER_ATTR_NET_ID, (Int16)m_MAI.m_nMonsterID);
			data2.HashData.Add((byte)GameDefine.GP_SYNC_INDEX_ATTR.GAME_PLAYER_ATTR_ATTACK_MONSTER_ID, (Int16)attackerId);
			data2.HashData.Add((byte)GameDefine.GP_SYNC_INDEX_ATTR.GAME_PLAYER_ATTR_ADD_BUFF_BY_SKILLID, skillId);
			data2.HashData.Add((byte)GameDefine.GP_SYNC_INDEX_ATTR.GAME_PLAYER_ATTR_ADD_BUFF_ID, buffId);
			EventDataQueue.Instance.EnRaiseData(data2);
		}
	}

	/// <summary>
	/// Carries the slot index and the buff config from AddBuff to OnAddBuffLoaded through the
	/// resource request's argument.
	/// </summary>
	public class BuffParam
	{
		public int index;
		public buffconfig con;
	}
}

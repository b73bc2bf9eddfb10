/*
 * Timed trap effect. TrapData is a struct holding one trap's state and is passed by ref to its
 * TrapLogic. Init looks up TrapInfo by ID, fetches the logic, sets the activation and end
 * deadlines and requests the start or end effect; InitSkill, InitDamage and InitLogic add owner,
 * damage and logic setup. Update destroys the trap once expired; otherwise type 1 fires Active
 * once per interval and type 2 fires it every frame. DistroySelf notifies the owner, sends a
 * delete event, clears state and returns the object to the pool. In multi-copy games, create,
 * activate and delete events go to other players under event code 211, told apart by the value
 * stored under key 117.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon.Lite;
using UnityEngine;

public struct TrapData
{
    public GameObject m_Owner;
    public Transform m_Trans;
    public PlayerController m_pCon;
    public TrapInfo m_DataInfo;
    public skillsconfig m_SkillData;
    private int[] mSkillLevel;
    /// <summary>
    /// When no level array is set, a new zeroed 4-element array is returned, so readers never see
    /// null, but writes into that array are not kept.
    /// </summary>
    public int[] m_SkillLevel
    {
        get
        {
            if (mSkillLevel != null)
                return mSkillLevel;

            return new int[4];
        }
        set
        {
            mSkillLevel = value;
        }
    }
    public int nMask;
    public float fDamage;
    public GameObject effectStart;
    public int nActiveTime;
    public int m_ActiveCount;

    public List<GameObject> m_Friends;   // 友方
    public List<GameObject> m_Enemys;    // 敌方

    /// <summary>
    /// Clean empties the two lists rather than dropping them, and leaves mSkillLevel as it was.
    /// </summary>
    public void Clean()
    {
        m_Owner = null;
        m_Trans = null;
        m_pCon = null;
        m_DataInfo = null;
        m_SkillData = null;
        nMask = 0;
        fDamage = 0;
        effectStart = null;
        m_ActiveCount = 0;
        nActiveTime = 0;
        if (m_Friends != null)
            m_Friends.Clear();
        if (m_Enemys != null)
            m_Enemys.Clear();
    }
}

public class Trap : MonoBehaviour
{
    public float fDamage;
    public int nTrapId;

    protected TrapLogic m_Logic;

    protected float m_beginTime;
    public float m_endTime;
    public float m_ActiveTime;

    public bool m_bActive;

    /// <summary>
    /// This is a struct field, not a property, so Clean and the ref passes to TrapLogic change the
    /// stored value itself; a copy of it would not see those changes.
    /// </summary>
    public TrapData m_TrapData;

    public int activecount;

    public int nA_id;

    private bool m_IsMultiCopyGame;

    #region virtual function
    private void Start()
    {
        // Init sets this again, so a pooled trap that is initialised again picks up the current
        // game mode.
        m_IsMultiCopyGame = Game.Instance.IsMultiCopy();
    }

    public void Clean()
    {
        fDamage = 0;
        nTrapId = -1;
        m_Logic = null;
        m_beginTime = 0;
        m_endTime = 0;
        m_ActiveTime = 0;
        m_bActive = false;
        activecount = 0;
        nA_id = 0;
        m_TrapData.Clean();
    }

    /// <summary>
    /// Callback for the effect requested in Init, with the config key as arg. `null != this` skips
    /// traps whose Unity object has been destroyed. The effect is spawned only while nActiveTime is
    /// still 0 and no scene is loading, and its key is then broadcast through SendTrapEvent.
    /// </summary>
    void OnEffectLoaded(Object go, object arg)
    {
        if (go != null && null != this)
        {
            //这里添加 麻烦 跟同步的时候存在冲突 所以这里 原来的和同步的下落都尽量相同
            if (m_TrapData.nActiveTime == 0)
            {
                if (GameSceneManager.s_LoadScene)
                    return;
              
                GameObject obj = (GameObject)Instantiate((GameObject)go, transform.position, transform.rotation);
                m_TrapData.effectStart = obj;
                this.SendTrapEvent((int)arg, transform.position);
            }
        }
    }
    /// <summary>
    /// init logic trap
    /// </summary>
    public virtual void Init(int nid)
    {
        m_IsMultiCopyGame = Game.Instance.IsMultiCopy();

        nTrapId = nid;

        // An unknown ID logs an error and leaves m_DataInfo unset, so Update does nothing for this
        // trap.
        if (!TrapInfo.dic.ContainsKey(nTrapId))
        {
            UTools.__LogError(" Trap error = " + nTrapId);
            return;
        }

        m_TrapData.m_DataInfo = TrapInfo.dic[nTrapId];
        if (m_TrapData.m_DataInfo == null)
            return;
	
        m_Logic = TrapLogicManager.Instance().GetLogicByID(m_TrapData.m_DataInfo.nLogicId);
		
        m_beginTime = Time.time;
        // Example at time 10 with fContinueTime 5 and fActiveTime 2: m_endTime starts at 15 but is
        // replaced by the activation deadline 12, and the trap is inactive. If Active does not
        // succeed by 12, Update removes it. With fActiveTime 0, the trap is active at once and
        // lasts until 15.
        m_endTime = m_TrapData.m_DataInfo.fContinueTime > 0 ? Time.time + m_TrapData.m_DataInfo.fContinueTime : -1;
        m_ActiveTime = m_TrapData.m_DataInfo.fActiveTime > 0 ? Time.time + m_TrapData.m_DataInfo.fActiveTime : -1;
        if (m_ActiveTime > 0)
        {
            m_endTime = m_ActiveTime;
        }
        if (m_ActiveTime <= 0)
        {
            m_bActive = true;
        }
        //init effect
        int key = -1;
        // An already active trap shows its end effect; otherwise it shows its start effect. Either
        // loads asynchronously into OnEffectLoaded.
        if (m_bActive)
        {
            key = m_TrapData.m_DataInfo.nEnd_eff;
        }
        else
        {

            key = m_TrapData.m_DataInfo.nSt_eff;
        }
        if (SkillPrefabConfig.dic.ContainsKey(key))
        {
            string effectName = SkillPrefabConfig.dic[key].m_Name;
            ResourceManager.MyResMgr.AddRequest(effectName, "Effect", OnEffectLoaded, key);
        }

        m_TrapData.m_Trans = transform;
        m_TrapData.m_Owner = gameObject;
        // New lists are created on every Init, so lists left from an earlier use in the pool are
        // replaced.
        m_TrapData.m_Friends = new List<GameObject>();
        m_TrapData.m_Enemys = new List<GameObject>();
    }
    public void InitSkill(GameObject attacker, skillsconfig data, int[] level = null)
    {
        // The attacker replaces the trap's own gameObject as owner, and its PlayerController is
        // what DistroySelf later notifies through DelTraps.
        m_TrapData.m_Owner = attacker;
        m_TrapData.m_SkillData = data;
        m_TrapData.m_SkillLevel = level;
        if (null != m_TrapData.m_Owner)
        {
            m_TrapData.m_pCon = m_TrapData.m_Owner.GetComponent<PlayerController>();
        }
    }
    public void InitDamage(float fDam)
    {
        // Damage is stored only when Init found a logic, so this must be called after Init.
        if (m_Logic != null)
            m_TrapData.fDamage = fDam;
    }
    public virtual void InitLogic()
    {
        if (null != m_Logic)
        {
            m_Logic.InitTrapData(m_TrapData.m_DataInfo, transform);
        }
    }

    public virtual void Update()
    {
        if (null == m_TrapData.m_DataInfo)
        {
            return;
        }

        //允许超时
        if (m_endTime > 0 && m_endTime <= Time.time)
        {
            if (null != m_Logic)
            {
                // Buffs applied by the logic are removed before the trap goes back to the pool.
                m_Logic.DelAllBuff(ref m_TrapData);
            }
            DistroySelf();
            return;
        }

        if (m_TrapData.m_DataInfo.nType == 1)
        {
            if (null == m_Logic)
            {
                return;
            }
            float fnow = Time.time;
            float ft = fnow - m_beginTime;
            // m_DataInfo is the object stored in TrapInfo.dic, so a non-positive interval is
            // changed to 1 in that shared entry.
            if (m_TrapData.m_DataInfo.fInvental <= 0)
            {
                m_TrapData.m_DataInfo.fInvental = 1;
            }
            // Example: with an interval of 0.5 and 1.3 s since m_beginTime, nNums is 2. Active
            // runs twice and m_beginTime moves on by 1.0, keeping the 0.3 s remainder for the next
            // frame.
            int nNums = (int)(ft / m_TrapData.m_DataInfo.fInvental);

            for (int i = 0; i < nNums; ++i)
            {
                // If Active fails, m_beginTime is not advanced, so the same pending ticks are
                // counted again on the next frame.
                if (!Active())
                    return;
            }
            if (nNums > 0)
            {
                m_beginTime += nNums * m_TrapData.m_DataInfo.fInvental;
            }
        }
        else if (m_TrapData.m_DataInfo.nType == 2)//触发型
        {
            if (null == m_Logic)
            {
                return;
            }
            Active();
        }
    }

    public void DistroySelf()
    {
        // The owner's controller drops this trap under its subtype before the trap's state is
        // cleared.
        if (null != m_TrapData.m_pCon && null != gameObject&& m_TrapData.m_DataInfo != null)
        {
            m_TrapData.m_pCon.DelTraps(gameObject, m_TrapData.m_DataInfo.nSubType);
        }

        if (null != m_TrapData.effectStart)
        {
            Destroy(m_TrapData.effectStart);
        }
        // The delete event needs m_DataInfo, so it must be sent before Clean wipes it.
        SendTrapDelEvent();
        Clean();
        // The object returns to the pool instead of being destroyed, which is why Clean resets
        // every field.
        ObjectPool.poolHandle.DestroyObject(gameObject, false);
    }
    public void OnActiveEffectLoaded(Object go, object arg)
    {
        if (null == this || m_TrapData.m_DataInfo == null)
            return;
        // The end effect is taken from the pool and kept in effectStart, so a later DistroySelf
        // destroys it, and the activation is then broadcast.
        GameObject obj = ObjectPool.poolHandle.CreateObject((GameObject)go, transform.position, transform.rotation);
        m_TrapData.effectStart = obj;

        this.SendTrapActiveEvent(m_TrapData.m_DataInfo.nEnd_eff, transform.position);
    }
    public bool Active(bool active = false)
    {
        if (null != m_Logic)
        {
            //激活次数
            int nTotalCount = m_TrapData.m_DataInfo.nActiveCount;
            // Example: with nActiveCount 3, the fourth call returns false without calling the
            // logic; a count of 0 means no limit.
            if (nTotalCount > 0 && m_TrapData.m_ActiveCount >= nTotalCount)
            {
                return false;
            }
            // The logic is told to treat the call as activating when the caller forces it or when
            // the trap is not yet active.
            bool bret = m_Logic.Active(ref m_TrapData, active || !m_bActive);
            if (bret && nTotalCount > 0)
            {
                m_TrapData.m_ActiveCount++;
            }
            // First successful activation: the trap's lifetime restarts from fContinueTime, and
            // the start effect is removed.
            if (bret && !m_bActive)
            {
                m_bActive = true;
                if (m_endTime > 0)
                {
                    m_endTime = m_TrapData.m_DataInfo.fContinueTime > 0 ? m_TrapData.m_DataInfo.fContinueTime + Time.time : -1;
                }
                if (null != m_TrapData.effectStart)
                {
                    Destroy(m_TrapData.effectStart);
                }
                else
                {
                    // With no start effect spawned yet, nActiveTime is raised instead, so a start
                    // effect that finishes loading later is not spawned by OnEffectLoaded.
                    m_TrapData.nActiveTime++;
                }
                if (m_TrapData.m_DataInfo.nEnd_eff > 0)
                {
                    // nEnd_eff must be a key of SkillPrefabConfig.dic, because the indexer throws
                    // for a missing key.
                    string effectName = SkillPrefabConfig.dic[m_TrapData.m_DataInfo.nEnd_eff].m_Name;
                    ResourceManager.MyResMgr.AddRequest(effectName, "Effect", OnActiveEffectLoaded);
                }
            }

            // A type 2 trap is used up by one successful activation; returning false also stops
            // callers from using the trap after it has gone back to the pool.
            if (bret && m_bActive && m_TrapData.m_DataInfo.nType == 2)
            {
                this.DistroySelf();
                return false;
            }

            return true;
        }
        return false;
    }
    #endregion virtuals

    public void SendTrapEvent(int effectId, Vector3 pos)
    {
        if (m_IsMultiCopyGame)
        {
            // In multi-copy games, nothing is sent for traps whose logic ID is 1; the same applies
            // to activate and delete events.
            if (m_TrapData.m_DataInfo.nLogicId == 1)
                return;

            // Only x and z are sent; the height is not part of the event.
            float[] df = { pos.x, pos.z };
            RaiseEventData data = new RaiseEventData(211, ReceiverGroup.Others);

            data.HashData.Add((byte)115, m_TrapData.m_DataInfo.nTrapId);
            data.HashData.Add((byte)73, (short)effectId);
            data.HashData.Add((byte)116, df);
            data.HashData.Add((byte)117, (byte)1);
            EventDataQueue.Instance.EnRaiseData(data);
        }
    }

    void SendTrapActiveEvent(int effectId, Vector3 pos)
    {
        if (m_IsMultiCopyGame)
        {
            if (m_TrapData.m_DataInfo.nLogicId == 1)
                return;

            float[] df = { pos.x, pos.z };
            RaiseEventData data = new RaiseEventData(211, ReceiverGroup.Others);

            data.HashData.Add((byte)115, m_TrapData.m_DataInfo.nTrapId);
            data.HashData.Add((byte)73, (short)effectId);
            data.HashData.Add((byte)116, df);
            data.HashData.Add((byte)117, (byte)2);
            EventDataQueue.Instance.EnRaiseData(data);
        }
    }

    void SendTrapDelEvent()
    {
        // A trap whose Init failed has no data to report.
        if (m_TrapData.m_DataInfo == null)
            return;

        if (m_IsMultiCopyGame)
        {
            if (m_TrapData.m_DataInfo.nLogicId == 1)
                return;

            RaiseEventData data = new RaiseEventData(211, ReceiverGroup.Others);

            data.HashData.Add((byte)115, m_TrapData.m_DataInfo.nTrapId);
            data.HashData.Add((byte)117, (byte)3);
            EventDataQueue.Instance.EnRaiseData(data);
        }
    }
}

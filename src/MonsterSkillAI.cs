/*
 * Runs skill use for a monster: each frame, only when its MonsterAI says it is a master monster
 * with a target, it waits out an interval, picks a skill id from its valid list (in turn or at
 * random) that exists in skillsconfig.dic, and marks the next skill ready. MonsterSkillEvent
 * entries can force a specific skill or add ids to that list when health changes or when the
 * monster goes unhit for a while. DoSkillAI plays the chosen skill's animation and DoSkillEnd
 * clears it, so m_bSkillReady and m_bSkillEnd together gate the cycle. Other methods cast through
 * skill and find logics, spawn hit effects and bullets after an asynchronous resource load, send
 * the current skill id to other clients in multi-copy games, and prompt nearby friendly monsters
 * to animate a skill group. MonsterState writes a group id into the skill AI once a health or
 * nearby-count condition holds.
 */
using UnityEngine;
using System.Collections.Generic;


public class MonsterManager
{

}

/// <summary>
/// 怪物技能设置
/// </summary>
[System.Serializable]
public class MonsterSkillEvent
{
    /// <summary>
    /// The shown code handles only HpChange, HpLow and NotAttackedTime; any other check value is
    /// passed over in both event loops.
    /// </summary>
    public MonsterSkillEvtCheck m_EvtCheck;         //什么时候触发
    public MonsterSkillEvtDo m_EvtDo;               //触发的结果
    /// <summary>
    /// For HpLow this is compared with normalizedHealth(); for NotAttackedTime it is the number of
    /// seconds since the last hit.
    /// </summary>
    public float m_ValueCheck;                      //触发的事件

    //具体值,Val1是单机和主猎人的,Val2是作客场猎人的
    public float m_Value1;
    /// <summary>
    /// For DoSkill, Value1 is used when positive, otherwise Value2; for ActiveSkill each positive
    /// value is added. Both are truncated to int skill ids.
    /// </summary>
    public float m_Value2;

    /// <summary>
    /// Set once a health-driven event succeeds so it does not fire again; the NotAttackedTime
    /// branch never sets it, so those events can fire repeatedly.
    /// </summary>
    public bool IsDo
    {
        get;
        set;
    }
}

/// <summary>
/// 怪物使用技能,现在只有master monster使用技能
/// </summary>
public class MonsterSkillAI : MonoBehaviour
{
    //怪物的技能
    public int[] m_MonsterSkills;
    /// <summary>
    /// Working list used for selection; ActiveSkill events append to it without checking for
    /// duplicates, so an id added twice is picked more often in random mode.
    /// </summary>
    private List<int> m_ValidMonsterSkills;


    /// <summary>
    /// -1 means no current skill; it is set by every id lookup and reset by DoSkillEnd.
    /// </summary>
    private int m_curskillid;
    /// <summary>
    /// Config row of the current skill; most cast and effect methods return early when it is null.
    /// </summary>
    private skillsconfig m_CurrSkillData = null;
    private GameObject m_gameobj;
    private MonsterAI m_ai;

    //自己不使用技能的标记
    private bool bCalling;

    //怪物技能事件设置
    public MonsterSkillEvent[] m_Events;

    /// <summary>
    /// Cached in Start and passed to skillLogicManager to derive the enemy and friend layer masks.
    /// </summary>
    private int m_MonsterLayer;
    private BuffManager m_BuffManager;
    private Health m_Heath;
    private PlayerAnimation m_AniScript;

    // 上一次技能使用的时间
    private float m_LastTime = 0;

    [HideInInspector]
    // 是否准备使用技能了
    private bool m_bSkillReady = false;

    // 标识是否已经设置了使用技能标记,用于控制m_bSkillReady
    private bool m_bSkillTrigger = false;

    // 标记是否已经播放了该怪物的技能动画,技能结束后播放另外一个动画
    private bool m_bSkillEnd = true;

    // 怪物多久不攻击的时间
    private float m_NotAttackTimer = 0.0f;

    // 使用技能间隔时间
    public int m_TimeInterval = 10;

    // 使用技能使用的间隔时间偏移
    public int m_IntervalRange = 2;

    private bool m_IsMultiCopyGame = false;
    
    // 使用技能类型: 轮流使用或者随机使用
    public enum UseSkillType : int
    {
        /// <summary>
        /// UsedIndex walks the valid list in order and wraps; RandomUse picks a uniform index each
        /// time.
        /// </summary>
        UsedIndex = 0,
        RandomUse,
    }


    public UseSkillType useSkillType = UseSkillType.RandomUse;
    /// <summary>
    /// Starts at -1 so the first increment in CheckSkillState lands on index 0.
    /// </summary>
    private int m_curindex = -1;
    //调用groupId为nCallType的技能,现在只支持单体技能
    [HideInInspector]
    public int nCallType = -1;
    private int nCurAinId = -1;

    /// <summary>
    /// Lazy lookup, so calls that arrive before Start has run still get the MonsterAI.
    /// </summary>
    private MonsterAI m_MonsterAi
    {
        get
        { 
        if(m_gameobj == null)
            {
                m_gameobj = this.gameObject;
            }
        if(m_ai == null)
            {
                m_ai = m_gameobj.GetComponent<MonsterAI>();
            }
        return m_ai;
        }
    }

    public bool SkillEnd
    {
        get { return m_bSkillEnd; }
    }

    // Use this for initialization
    void Start()
    {
        m_curskillid = -1;
        m_gameobj = this.gameObject;
        m_ai = m_gameobj.GetComponent<MonsterAI>();
        m_MonsterLayer = m_gameobj.layer;
        m_BuffManager = (BuffManager)m_gameobj.GetComponent<BuffManager>();
        m_Heath = m_gameobj.GetComponent<Health>();
        //拷贝，防止对原始数组进行操作
        m_ValidMonsterSkills = new List<int>();
        // Copied so that ActiveSkill events grow this list while m_MonsterSkills, which
        // CallUseSkill scans, stays as configured.
        m_ValidMonsterSkills.AddRange(m_MonsterSkills);


        m_AniScript = this.GetComponent<PlayerAnimation>();

        // Each target change calls AiTargetChange, which restarts the interval timer.
        m_MonsterAi.OnTargetChange += this.AiTargetChange;

        this.m_bSkillReady = false;
        this.m_bSkillTrigger = false;
        this.m_bSkillEnd = true;

        // Read once here; SendMonsterSkillEvent relies on this cached value.
        m_IsMultiCopyGame = Game.Instance.IsMultiCopy();
    }
    
    // Update is called once per frame
    void Update()
    {
        // Non-master monsters skip both the interval check and the skill events.
        if (!m_MonsterAi.m_bIsMasterMonster)
        {
            return;
        }

        if (null == m_MonsterAi.GetTarget())
        {
            return;
        }

        // 如果Master猎物不准备使用技能了，则进入判断实施
        if (false == this.m_bSkillReady)
        {
            // Example: with m_TimeInterval 10 and the last skill at 20 s, selection is tried every
            // frame from 30 s until it succeeds, because m_LastTime only moves in DoSkillAI or
            // AiTargetChange.
            if ((Time.time - this.m_LastTime) >= this.m_TimeInterval)
            {
                this.m_bSkillReady = this.CheckSkillState();
                if (true == this.m_bSkillReady)
                {
                    // A skill chosen by interval clears the trigger flag so DoSkillAI will restart
                    // the interval timer when it runs.
                    this.m_bSkillTrigger = false;
                }
            }
        }
        
        #region seting events       

        //怪物的技能事件设置
        if (null == this.m_Events)
        {
            return;
        }

        // 条件过滤
        foreach (MonsterSkillEvent mtse in m_Events)
        {
            if (true == mtse.IsDo)
            {
                continue;
            }

            // Fires once more than m_ValueCheck seconds have passed since m_NotAttackTimer, which
            // TriggerHealthEvent resets on each call. Example: m_ValueCheck 5 and last hit at 12 s
            // fire after 17 s, then the timer moves to now.
            if (mtse.m_EvtCheck == MonsterSkillEvtCheck.Skill_EC_NotAttackedTime)
            {
                if (null == this.m_ai.GetTarget())
                {
                    // This return leaves the whole Update, so any events after this one are not
                    // checked this frame.
                    return;
                }
                else if (((Time.time - this.m_NotAttackTimer) > (mtse.m_ValueCheck)) && this.TriggerEvent(mtse.m_EvtDo, mtse.m_Value1, mtse.m_Value2))
                {
                    // 技能触发后，修改下一次的检测标记
                    this.m_NotAttackTimer = Time.time;
                }
            }
        }
       #endregion seting events
    }

    /// <summary>
    /// 触发事件
    /// </summary>
    /// <param name="ed"></param>
    /// <param name="Val1"></param>
    /// <param name="Val2"></param>
    /// <returns></returns>
    bool TriggerEvent(MonsterSkillEvtDo ed, float Val1, float Val2)
    {
        // Returns false only while the previous skill is still running; in every other case it
        // returns true, even when neither value is positive or the id is unknown, so callers still
        // mark IsDo or reset the timer.
        if (ed == MonsterSkillEvtDo.Skill_ED_DoSkill)
        {
            // 如果上一次的技能还没有结束，则防止下一次技能开启
            if (false == this.m_bSkillEnd)
            {
                return false;
            }

            if( Val1 > 0 )
            {
                if (this.DoTriggerAI((int)Val1))
                {
                    this.m_bSkillReady = true;
                    // A triggered skill sets the trigger flag, so DoSkillAI will not restart the
                    // interval timer and the regular schedule is not pushed back.
                    this.m_bSkillTrigger = true;  // 激活技能
                }
            }
            else if(Val2 > 0)
            {
                if (this.DoTriggerAI((int)Val2))
                {
                    this.m_bSkillReady = true;
                    this.m_bSkillTrigger = true;  // 激活技能
                }
            }
        }
        else if (ed == MonsterSkillEvtDo.Skill_ED_ActiveSkill)
        {
            // Each firing appends again; a repeating NotAttackedTime event keeps adding the same
            // ids.
            if (Val1 > 0)
            {
                m_ValidMonsterSkills.Add((int)Val1);
            }
            if (Val2 > 0)
            {
                m_ValidMonsterSkills.Add((int)Val2);
            }
        }
        return true;
    }

    public bool DoSkillAI()
    {
        // While bCalling is set the buff check is bypassed; otherwise a buff that forbids skills
        // returns before any flag changes.
        if (true != this.bCalling && !CheckAttackState())
        {
            return false;
        }

        CheckTargetState(null);
        // Ready is cleared before the animation attempt, so a failed attempt still needs a new
        // selection.
        this.m_bSkillReady = false;
        // Only interval-selected skills restart the timer; triggered ones leave it unchanged.
        if (false == m_bSkillTrigger)
        {
            this.m_LastTime = Time.time;
        }

        m_bSkillTrigger = false;

        // 播放技能动画
        bool bReturn = DoSkillAni();

        if (true == bReturn)
        {
            // 设置技能未结束标记
            this.m_bSkillEnd = false;
        }
        else
        {
            if (null != m_CurrSkillData)
            {
                UTools.__LogError(this.name + " Done Wrong Skill : "
                    + m_CurrSkillData.SkillName + " Time : " + Time.time);
            }
            return false;
        }

        return bReturn;
    }

    //触发的时候改变攻击逻辑，当然也可以加入其他的逻辑，控制是否触发成功。
    bool DoTriggerAI(int skillid)
    {
        // An unknown id leaves the current skill unchanged and reports failure.
        if (skillsconfig.dic.ContainsKey(skillid))
        {
            m_curskillid = skillid;
            m_CurrSkillData = skillsconfig.dic[skillid];
            return true;
        }
        return false;
    }

	//检查使用技能状态，以及播放相应速度的动作。
	bool CheckSkillState()
	{
        // 使用技能的条件
        // 1. 技能可用
        // 2. 技能的CD冷却时间已经结束
        if (this.m_ValidMonsterSkills.Count <= 0 || false == this.m_bSkillEnd)
        {
            // An empty list or an unfinished skill means nothing is selected this time.
            return false;
        }
        
        if (this.useSkillType == UseSkillType.UsedIndex)
        {
            // Wraps at the end. Example: with 3 skills and m_curindex 2 it resets to -1, and the
            // increment below gives 0. The index advances even when the id is missing from the
            // config, so the next call tries the next entry.
            if( (m_curindex + 1) >= m_ValidMonsterSkills.Count)
            {
                m_curindex = -1;
                m_curskillid = -1;
            }
            m_curindex++;

            int skillID = this.m_ValidMonsterSkills[this.m_curindex];
            if (skillsconfig.dic.ContainsKey(skillID))
            {
                m_curskillid = skillID;
                m_CurrSkillData = skillsconfig.dic[skillID];
                return true;
            }
        }
        else if (UseSkillType.RandomUse == this.useSkillType)
        {
            // The int overload of Random.Range excludes its upper bound, giving an index from 0 to
            // Count-1.
            int idx = UnityEngine.Random.Range(0, this.m_ValidMonsterSkills.Count);
            int skillID = this.m_ValidMonsterSkills[idx];
            if (skillsconfig.dic.ContainsKey(skillID))
            {
                m_curskillid = skillID;
                m_CurrSkillData = skillsconfig.dic[skillID];
                return true;
            }
        }
		return false;
	}

    bool CheckAttackState()
    {
        if (false == CanUseSkill())
        {
            return false;
        }
        return true;
    }

    int DecideFindTarget(int findType)
    {
        // 1 selects the friend mask; any other value selects the enemy mask.
        if (1 == findType)
        {
            return skillLogicManager.Instance().GetFriend_MaskLayerByPlayer(m_MonsterLayer);
        }
        else
        {
            return skillLogicManager.Instance().GetEnimy_MaskLayerByPlayer(this.m_MonsterLayer, false);
        }
    }
	//检查目标状态
	bool CheckTargetState(GameObject obj)
	{
        if (null == obj)
        {
            DecideFindTarget(0);
        }

		return true;
	}

    /// <summary>
    /// 判断是否可以使用技能，目前只根据buff_limit里面的值判断
    /// </summary>
    /// <returns></returns>
    bool CanUseSkill()
    {
        // The cast to Object uses Unity's null check, so a destroyed BuffManager counts as
        // missing. With no BuffManager, skills are allowed.
        if ((Object)m_BuffManager)
        {
            return m_BuffManager.CanDoActioon(BUFF_LIMIT.BUFF_LIMIT_CANT_USESKILL);
        }

        return true;
    }

    //发动技能，播放技能动作
    bool DoSkillAni()
    {
        if (null != this.m_CurrSkillData)
        {
            // Skill ids come from the config row; a negative animation id means no animation is
            // played, yet the method still returns true.
            int nAniID = (int)m_CurrSkillData.nAni_St_Man;
            if ((bool)this.m_MonsterAi && nAniID >= 0)
            {
                m_MonsterAi.SetAnimationStateId(nAniID, false, 1.0f);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Selects the skill by id and plays its animation without touching the ready, trigger or end
    /// flags; CallUseSkill uses it for group calls.
    /// </summary>
    public bool DoSkillAni(int skillId)
    {
        if (skillsconfig.dic.ContainsKey(skillId))
        {
            this.m_curskillid = skillId;
            m_CurrSkillData = skillsconfig.dic[skillId];
            int nAniID = (int)m_CurrSkillData.nAni_St_Man;
            if ((bool)this.m_MonsterAi && nAniID >= 0)
            {
                m_MonsterAi.SetAnimationStateId(nAniID, false, 1.0f);
            }
            return true;
        }

        return false;
    }

    public void SendMonsterSkillEvent()
    {
        // Monsters with a negative id send nothing.
        if (this.m_MonsterAi.m_nMonsterID < 0)
        {
            return;
        }

        //只有多人副本才走这里,在这里发出怪物跳崖事件
        if (!m_IsMultiCopyGame)
        {
            return;
        }

        // ReceiverGroup.Others sends the event to the other clients in the room, not to this one.
        // The skill id sent is -1 when no skill is current.
        RaiseEventData data = new RaiseEventData((byte)NetEvent.MonsterSkillAI, ExitGames.Client.Photon.Lite.ReceiverGroup.Others);

        // put monster id
        data.HashData.Add((byte)GameEntityEventDataKey.eData3, (short)(m_MonsterAi).m_nMonsterID);

        //put skill id you cast
        data.HashData.Add((byte)GameEntityEventDataKey.eDataSkillID, (int)m_curskillid);

        EventDataQueue.Instance.EnRaiseData(data);
    }

    /// <summary>
    /// Receiving side: sets the current skill without animating or casting; unknown ids are
    /// ignored.
    /// </summary>
    public void SyncMonsterSkillEvent(int skillId)
    {
        if (skillsconfig.dic.ContainsKey(skillId))
        {
            m_curskillid = skillId;
            m_CurrSkillData = skillsconfig.dic[skillId];
        }
    }

    protected void DoMonsterSkillID(int skillId)
    {
        if (skillsconfig.dic.ContainsKey(skillId))
        {
            m_curskillid = skillId;
            m_CurrSkillData = skillsconfig.dic[skillId];
            DoMonsterSkill();
        }
    }

    //对敌人使用技能
    protected void DoMonsterSkill()
    {
        if (null == m_CurrSkillData)
        {
            return;
        }

        SkillLogic skillLogic = skillLogicManager.Instance().GetLogicByID((int)m_CurrSkillData.LogicID);

        if (null == skillLogic)
        {
            return;
        }

        List<GameObject> objlist_gen = null;
        List<GameObject> objlist_fri = null;

        int RangeType = (int)m_CurrSkillData.RangeType;
        float Distance = (float)m_CurrSkillData.Distance;
        float Cos = (float)m_CurrSkillData.Cos;

        // The RangeType value picks the find logic and is passed again as the range type to Find.
        TargetsFindLogic targetsFindLogic = FindLogicManager.Instance().GetLogicByID((int)m_CurrSkillData.RangeType);
        if (null == targetsFindLogic)
        {
            return;
        }

        // Init uses the enemy mask and the AI's target; the branches below then set the layer
        // again for each search.
        int layermask = skillLogicManager.Instance().GetEnimy_MaskLayerByPlayer(this.m_MonsterLayer, false);

        if (null != m_MonsterAi.GetTarget())
        {
            targetsFindLogic.Init(layermask, m_MonsterAi.GetTarget().transform, false);
        }
        else
        {
            targetsFindLogic.Init(layermask, null, false);
        }

        // nFriendType 0 gathers enemies and friends, -1 only enemies, 1 only friends; any other
        // value leaves both lists null and the skill is still cast with them.
        if ((int)m_CurrSkillData.nFriendType == 0)
        {
            targetsFindLogic.SetFindLayer(skillLogicManager.Instance().GetEnimy_MaskLayerByPlayer(this.m_MonsterLayer, false));
            objlist_gen = targetsFindLogic.Find(m_gameobj, RangeType, Distance, Cos);

            targetsFindLogic.SetFindLayer(skillLogicManager.Instance().GetFriend_MaskLayerByPlayer(this.m_MonsterLayer));
            objlist_fri = targetsFindLogic.Find(m_gameobj, RangeType, Distance, Cos);
        }
        else if ((int)m_CurrSkillData.nFriendType == -1)
        {
            targetsFindLogic.SetFindLayer(skillLogicManager.Instance().GetEnimy_MaskLayerByPlayer(this.m_MonsterLayer, false));
            objlist_gen = targetsFindLogic.Find(m_gameobj, RangeType, Distance, Cos);
        }
        else if ((int)m_CurrSkillData.nFriendType == 1)
        {
            targetsFindLogic.SetFindLayer(skillLogicManager.Instance().GetFriend_MaskLayerByPlayer(this.m_MonsterLayer));
            objlist_fri = targetsFindLogic.Find(m_gameobj, RangeType, Distance, Cos);
        }

        skillLogic.Init(objlist_gen, objlist_fri, m_gameobj, this.m_CurrSkillData, this.transform, null);
        
        skillLogic.CastSkill(false);
    }

    public void CallOtherMonsterUseSkill()
    {
        if (null == m_CurrSkillData)
        {
            return;
        }

        SkillLogic skillLogic = skillLogicManager.Instance().GetLogicByID((int)m_CurrSkillData.LogicID);
        
        if (null == skillLogic)
        {
            return;
        }

        TargetsFindLogic targetsFindLogic = FindLogicManager.Instance().GetLogicByID((int)m_CurrSkillData.RangeType);
        if (null == targetsFindLogic)
        {
            return;
        }

        // Finds friendly monsters within the current skill's range and angle, centred on this
        // monster.
        int layermask = skillLogicManager.Instance().GetFriend_MaskLayerByPlayer(this.m_MonsterLayer);
        targetsFindLogic.Init(layermask, null, false);
        List<GameObject> objlist_fri = targetsFindLogic.Find(m_gameobj, (int)m_CurrSkillData.RangeType,
            (float)m_CurrSkillData.Distance, (float)m_CurrSkillData.Cos);

        foreach (GameObject curminionObj in objlist_fri)
        {
            // Skips itself so the caller does not run its own group call.
            if (curminionObj == this.gameObject)
            {
                continue;
            }

            MonsterSkillAI	script = curminionObj.GetComponent<MonsterSkillAI>();
            if (script)
            {
                // Passes the caller's target; a receiver that has a different target declines.
                script.CallUseSkill((int)m_CurrSkillData.nGroupId, 0, m_MonsterAi.GetTarget());
            }
        }
    }

    //调用其他怪物使用技能，ntype为怪物的技能组id,
    public void CallUseSkill(int ntype, int count, Transform target)
    {
        // A receiver with no target of its own accepts the call.
        if (null != m_MonsterAi.GetTarget() && (Transform)m_MonsterAi.GetTarget() != target)
        {
            return;
        }

        //设置自己不再使用技能
        bCalling = true;

        // Scans the configured array, not the valid list, so skills added by ActiveSkill events
        // are never group-called. Every matching skill is animated in turn and each overwrites the
        // current skill, so the last match stays current. A group id of -1 matches nothing.
        for (int i = 0; i < m_MonsterSkills.Length; i++)
        {
            if (skillsconfig.dic.ContainsKey(m_MonsterSkills[i]))
            {
                skillsconfig curskillinfo = skillsconfig.dic[m_MonsterSkills[i]];
                if ((int)curskillinfo.nGroupId == ntype && (ntype != -1))
                {
                    this.DoSkillAni((int)curskillinfo.SkillID);
                }
            }
        }

        // Cleared again so that DoSkillAI goes back to checking buffs.
        bCalling = false;
    }

    public void TriggerHealthEvent()
    {
        //怪物的技能事件设置
        if (null == this.m_Events)
        {
            return;
        }
        //执行事件逻辑
        foreach (MonsterSkillEvent mtse in m_Events)
        {
            if (true == mtse.IsDo)
            {
                continue;
            }

            //这里是处理怪物被打时候的hp变化,只做了一次hp变化检测,所以只需要检测一次
            //其他的hp变化需要在别的地方进行检测
            if (mtse.m_EvtCheck == MonsterSkillEvtCheck.Skill_EC_HpChange)
            {
                // HpChange fires on the first successful call and is then marked done.
                if (TriggerEvent(mtse.m_EvtDo, mtse.m_Value1, mtse.m_Value2))
                {
                    mtse.IsDo = true;
                }
            }
            else if (mtse.m_EvtCheck == MonsterSkillEvtCheck.Skill_EC_HpLow)
            {
                //只检测normalizedHealth(),因为m_valuecheck是根据这个数值设置的.
                if (m_Heath.normalizedHealth() <= mtse.m_ValueCheck
                    && TriggerEvent(mtse.m_EvtDo, mtse.m_Value1, mtse.m_Value2))
                {
                    mtse.IsDo = true;
                }
            }
            else if (mtse.m_EvtCheck == MonsterSkillEvtCheck.Skill_EC_NotAttackedTime)
            {
                // Each call restarts the no-hit timer that Update compares against.
                m_NotAttackTimer = Time.time;
            }
        }
    }

    public void DoSkillEnd()
    {
        // Ends the skill cycle: with ready also set, NextSkillReady can report true again, and
        // CheckSkillState can select again.
        m_bSkillEnd = true;
        this.m_curskillid = -1;
        this.m_CurrSkillData = null;
    }

    public bool NextSkillReady()
    {
        return (m_bSkillReady) && (m_bSkillEnd);
    }

    void OnMonsterSkillHitEffectLoaded(Object go, System.Object arg)
    {
        Transform attachTransform = this.transform;
        Transform[] transforms = this.GetComponentsInChildren<Transform>();
        foreach (Transform trans in transforms)
        {
            // m_CurrSkillData is read when the load finishes; with no current skill the root is
            // used. The first child named sz_bindNode is used, otherwise the root.
            if (null != m_CurrSkillData && trans.name == m_CurrSkillData.sz_bindNode)
            {
                attachTransform = trans;
                break;
            }
        }

        // The effect comes from the pool, is parented to the chosen node with its local transform
        // zeroed so it follows that node, and gets AutoDestroy if it lacks one.
        GameObject skillEffect = ObjectPool.poolHandle.CreateObject((GameObject)go, attachTransform.position, Quaternion.identity);
        skillEffect.SetActive(true);
        skillEffect.transform.parent = attachTransform;
        skillEffect.transform.localPosition = Vector3.zero;
        skillEffect.transform.localRotation = Quaternion.identity;
        skillEffect.transform.localScale = Vector3.one;

        AutoDestroy script = skillEffect.GetComponent<AutoDestroy>();
        if (null == script)
        {
            skillEffect.AddComponent<AutoDestroy>();
        }
    }

    public void MonsterSkillHitEffect()
    {
        if (null == this.m_CurrSkillData)
        {
            return ;
        }

        // Uses the skill's effect id; with no matching prefab entry nothing is loaded.
        if (SkillPrefabConfig.dic.ContainsKey((int)m_CurrSkillData.id_effect_Man))
        {
            string resName = SkillPrefabConfig.dic[(int)m_CurrSkillData.id_effect_Man].m_Name;
            ResourceManager.MyResMgr.AddRequest(resName, "Effect", this.OnMonsterSkillHitEffectLoaded, null);
        }
    }

    //附加到攻击动画的事件
    public void MonsterAttackHitEffect()
    {
        // Uses a fixed prefab entry instead of the current skill's, so it works with no skill
        // selected; the load callback still binds to the skill's node when a skill is current.
        if (SkillPrefabConfig.dic.ContainsKey(910))
        {
            string resName = SkillPrefabConfig.dic[910].m_Name;
            ResourceManager.MyResMgr.AddRequest(resName, "Effect", this.OnMonsterSkillHitEffectLoaded, null);
        }
    }

    public void AiTargetChange()
    {
        // Postpones the next interval-based skill by a full interval after a target switch.
        m_LastTime = Time.time;
    }

    /// <summary>
    /// Reads m_CurrSkillData when the load finishes, so the bullet takes the skill that is current
    /// at that moment; the first child named sz_bindNode is the muzzle, otherwise the root.
    /// </summary>
    void OnDoMonsterBulletLoaded(Object go, System.Object arg)
    {
        Transform shootTransform = this.transform;
        Transform[] transforms = this.GetComponentsInChildren<Transform>();
        foreach (Transform trans in transforms)
        {
            if (trans.name == m_CurrSkillData.sz_bindNode)
            {
                shootTransform = trans;
                break;
            }
        }
        GameObject skillEffect = ObjectPool.poolHandle.CreateObject((GameObject)go, shootTransform.position, Quaternion.identity);
        skillEffect.SetActive(true);
        SimpleBullet newbullet = skillEffect.GetComponent<SimpleBullet>();
        if (null == newbullet)
        {
            newbullet = skillEffect.AddComponent<SimpleBullet>();
        }

        skillEffect.transform.parent = shootTransform;
        skillEffect.transform.localPosition = Vector3.zero;
        skillEffect.transform.localRotation = Quaternion.identity;
        skillEffect.transform.localScale = Vector3.one;

        newbullet.AttackType = (int)this.m_CurrSkillData.Attribute;
        // Damage comes from the AI's attack power, not from the skill row.
        newbullet.damageValue = this.m_MonsterAi.GetAttackPow();
        newbullet.dist = (float)this.m_CurrSkillData.Distance;
        newbullet.m_Shooter = this.gameObject;
        newbullet.speed = (float)this.m_CurrSkillData.speed;
        newbullet.lifeTime = (float)this.m_CurrSkillData.lifeTime;
        newbullet.m_Gravity = (float)this.m_CurrSkillData.m_Gravity;
        newbullet.m_ShoujiEffectID = (int)this.m_CurrSkillData.id_effect_shouji;
        newbullet.m_ShoujiAudioID = (int)this.m_CurrSkillData.id_audio_shouji;
        newbullet.Target = (this.m_MonsterAi.GetTarget() == null)
            ? null : this.m_MonsterAi.GetTarget().transform;
        newbullet.cos = (float)this.m_CurrSkillData.Cos;
        newbullet.rangeType = (int)this.m_CurrSkillData.RangeType;
        newbullet.damageradiu = (float)this.m_CurrSkillData.damageRadius;
        newbullet.m_curSkillID = (int)this.m_CurrSkillData.SkillID;
        if (null != newbullet.Target)
        {
            // Records the target's position at spawn time.
            newbullet.StartPositon = newbullet.Target.transform.position;
        }


    }

    public void DoMonsterBullet()
    {
        if (null == this.m_CurrSkillData)
        {
            return;
        }
        // The effect id is read straight from the dictionary here, with no presence check as in
        // MonsterSkillHitEffect.
        string shootName = SkillPrefabConfig.dic[(int)m_CurrSkillData.id_effect_Man].m_Name;
        ResourceManager.MyResMgr.AddRequest(shootName, "Effect", this.OnDoMonsterBulletLoaded, null);
    }
}

/// <summary>
/// 设定怪物的状态，形成一个组合
/// </summary>
public class MonsterState : MonoBehaviour
{
    /// <summary>
    /// Condition type: own health percent, any damage taken, or a count of nearby targets.
    /// </summary>
    public MONSTER_SKILL_USE m_DoState;
    /// <summary>
    /// Percent for SELF_HP, example: with max 1000 and fValue 30 it fires at 300 or less. For
    /// TARGETS_COUNT it is the minimum count.
    /// </summary>
    public float fValue;
    public int skillgroupid = -1;
    /// <summary>
    /// Number of firings left; at 0 the next Update destroys this component.
    /// </summary>
    public int DoCount = 1;

    Health m_health;
    MonsterSkillAI m_skillAi;
    void Start()
    {
        m_health = this.gameObject.GetComponent<Health>();
        m_skillAi = this.gameObject.GetComponent<MonsterSkillAI>();
    }

    void Update()
    {
        this.Active();
    }

    bool Active()
    {
        if (DoCount <= 0)
        {
            Destroy(this);
            return false;
        }

        if (null == m_skillAi)
        {
            return false;
        }

        if (m_DoState == MONSTER_SKILL_USE.SKILL_USE_SELF_HP)
        {
            if (m_health.mHealth <= (m_health.mMaxHealth * fValue * 0.01f))
            {
                // Only records the group id on the skill AI; nothing is cast here.
                m_skillAi.nCallType = skillgroupid;
                --DoCount;
                return true;
            }
        }
        else if (m_DoState == MONSTER_SKILL_USE.SKILL_USE_BATTACK)
        {
            // Fires on any health below maximum.
            if (m_health.mHealth < m_health.mMaxHealth)
            {
                m_skillAi.nCallType = skillgroupid;
                --DoCount;
                return true;
            }
        }
        else if (m_DoState == MONSTER_SKILL_USE.SKILL_USE_TARGETS_COUNT)
        {
            // Searches with a fixed find logic, layer mask, range type and radius, centred on this
            // monster.
            TargetsFindLogic targetsFindLogic = FindLogicManager.Instance().GetLogicByID(2);
            targetsFindLogic.Init(256, null, false);
            List<GameObject> objlist_fri = targetsFindLogic.Find(this.gameObject, 2/*Range Type*/, 3.0f, 0.0f);
            // A null result counts as not met.
            if (objlist_fri != null && objlist_fri.Count >= (int)fValue)
            {
                m_skillAi.nCallType = skillgroupid;
                --DoCount;
                return true;
            }
        }
        return true;
    }
}

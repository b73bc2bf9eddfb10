/*
 * Drives a scene mechanism between open and closed from switch events. Each OnEnable resets state
 * through Init, which counts active switches by start status and subscribes ActionSwitch to them,
 * then calls AfterInit. ActionSwitch passes each event to DoSwitch. Only when the derived state
 * changes does it spend a switch use, record the time and call AfterSwitch. Update plays the open
 * or close hook after the delay, calls ContinueDamage while open and walks a NavMeshAgent around
 * the path points. Subclasses fill in the hooks.
 */
using UnityEngine;
public class ActionTrap : AnimateMsgAccepter//机关父类
{
    /// <summary>
    /// Each accepted state change decrements this, and DoSwitch rejects every change once it drops
    /// below 1, so the default of 1 allows a single change.
    /// </summary>
    public int m_SwitchTimes = 1;	//开关次数
    /// <summary>
    /// Init counts and subscribes to the switch lists only when this is set. When it is clear, the
    /// state starts at m_DefaultStatus and changes only through direct ActionSwitch calls.
    /// </summary>
    public bool m_HaveSwitch;//true表明有机关控制则不开启机关
    /// <summary>
    /// When false, Update clears m_Active right after the first animation call, which also halts
    /// damage and path movement until the next accepted switch.
    /// </summary>
    public bool m_IsPlayLoop = true;
    protected bool m_Active = true;
    public bool Active
    {
        get { return m_Active; }
    }
    /// <summary>
    /// Seconds counted from m_RecordTime, the last accepted switch; zero or less means no wait.
    /// Example: delay 2 and a switch at 10 s gives the animation from 12 s.
    /// </summary>
    public float m_OpenDelayTime;
    #region 机关开关状态
    public TrapStatus m_DefaultStatus;				//默认开关状态
    public TrapSwitch[] m_NormalSwitchList;			//可开关的开关列表
    public TrapSwitch_Trigger[] m_TriggerSwitchList;    // 剧情点触发的点
    public TrapSwitch_Monster[] m_MonsterSwitchList;	//怪物死亡 
    public GameObject[] m_Effects;                            //当前机关所带的特效
    #endregion

    #region 机关移动
    /// <summary>
    /// Each point is an X/Z pair: x becomes world X, y becomes world Z, and the height is taken
    /// from the trap's current position.
    /// </summary>
    public Vector2[] m_PathPointList;

    protected UnityEngine.NavMeshAgent m_MoveAgent;
    /// <summary>
    /// -1 means no path; otherwise the index of the point the agent is sent to next.
    /// </summary>
    protected int m_MoveNextPoint;
    #endregion
    #region 机关播放动画

    protected QueuedAnimation m_AniScript;

    #endregion

    protected Transform m_Transform;
    //记录开关状态
    protected TrapStatus m_Opened;
    protected int m_OpenSwitchCount;
    protected int m_CloseSwitchCount;
    protected float m_RecordTime;

    protected DestroyObject m_DestroyObject;

    #region generel function

    /// <summary>
    /// Caches components and sets up the path agent. Unity runs this after the first OnEnable, so
    /// the first Init and AfterInit see m_Transform, m_AniScript and m_MoveAgent still unassigned.
    /// </summary>
    void Start()
    {
        m_Transform = transform;
        m_MoveAgent = GetComponent<UnityEngine.NavMeshAgent>();
        m_AniScript = GetComponent<QueuedAnimation>();

        m_MoveNextPoint = -1;
        if (m_PathPointList.Length > 0)
        {
            if (m_MoveAgent == null)
            {
                m_MoveAgent = this.gameObject.AddComponent<UnityEngine.NavMeshAgent>();
                m_MoveAgent.walkableMask = -1;
            }
            m_MoveAgent.obstacleAvoidanceType = UnityEngine.ObstacleAvoidanceType.NoObstacleAvoidance;
            m_MoveAgent.enabled = true;
            m_MoveNextPoint = 0;

        }

    }

   /// <summary>
   /// Runs on every activation, so re-enabling the object resets its state and switch counts.
   /// </summary>
   void OnEnable()//根据创建带进来的参数进行初始化
    {
        Init();
        AfterInit();
    }

    protected virtual void Init()
    {

        m_Opened = m_DefaultStatus;
        m_OpenSwitchCount = 0;
        m_CloseSwitchCount = 0;

        
        if (m_HaveSwitch)//需要开关
        {
            foreach (TrapSwitch _switch in m_NormalSwitchList)
            {
                if (_switch == null)
                    continue;
                GameObject switchObj = _switch.gameObject;
                // Inactive or disabled switches are neither counted nor subscribed, so they cannot
                // change the state.
                if (switchObj.activeSelf && _switch != null && _switch.enabled)
                {
                    if (_switch.m_StartStatus == TrapSwitchStatus.Open)
                    {
                        m_OpenSwitchCount++;
                    }
                    else if (_switch.m_StartStatus == TrapSwitchStatus.Close)
                    {
                        m_CloseSwitchCount++;
                    }

                    // Removing before adding keeps a single subscription when OnEnable runs again.
                    _switch.DoSwitch -= ActionSwitch;
                    _switch.DoSwitch += ActionSwitch;
                }

            }

            foreach (TrapSwitch_Trigger _switch in m_TriggerSwitchList)
            {
                if (_switch == null)
                    continue;
                GameObject switchObj = _switch.gameObject;
                if (switchObj.activeSelf && _switch != null && _switch.enabled)
                {
                    if (_switch.m_StartStatus == TrapSwitchStatus.Open)
                    {
                        m_OpenSwitchCount++;
                    }
                    else if (_switch.m_StartStatus == TrapSwitchStatus.Close)
                    {
                        m_CloseSwitchCount++;
                    }

                    _switch.DoSwitch -= ActionSwitch;
                    _switch.DoSwitch += ActionSwitch;
                }
            }

            foreach (TrapSwitch_Monster _switch in m_MonsterSwitchList)
            {
                if (_switch == null)
                    continue;
                GameObject switchObj = _switch.gameObject;
                if (switchObj.activeSelf && _switch != null && _switch.enabled)
                {
                    if (_switch.m_StartStatus == TrapSwitchStatus.Open)
                    {
                        m_OpenSwitchCount++;
                    }
                    else if (_switch.m_StartStatus == TrapSwitchStatus.Close)
                    {
                        m_CloseSwitchCount++;
                    }
                    _switch.DoSwitch -= ActionSwitch;
                    _switch.DoSwitch += ActionSwitch;
                }

            }
            // The state follows the switches only when they agree: 2 open and 0 closed gives Open,
            // while 1 and 1, or none counted, keeps m_DefaultStatus.
            if (m_OpenSwitchCount > 0 && m_CloseSwitchCount == 0)
            {
                m_Opened = TrapStatus.Open;
            }
            else if (m_OpenSwitchCount == 0 && m_CloseSwitchCount > 0)
            {
                m_Opened = TrapStatus.Close;
            }
        }

        // Guarantees DoTrapDestroy has a DestroyObject to signal; one added here targets this
        // object.
        m_DestroyObject = GetComponent<DestroyObject>();
        if (m_DestroyObject == null)
        {
            m_DestroyObject = this.gameObject.AddComponent<DestroyObject>();
            m_DestroyObject.objectToDestroy = this.gameObject;
        }

    }
    #endregion

    #region 开关调用
    /// <summary>
    /// Setting m_Active restarts Update even after a non-looping trap stopped itself; isNormalClose
    /// is only forwarded to AfterSwitch.
    /// </summary>
    public void ActionSwitch(TrapSwitchStatus action, bool isNormalClose = true)
    {
        if (DoSwitch(action))
        {
            m_SwitchTimes--;
            m_Active = true;
            m_RecordTime = Time.time;
            AfterSwitch(isNormalClose);
        }

    }
    #endregion
    #region child override
    void Update()
    {
        if (!m_Active)
            return;

        if (m_Opened == TrapStatus.Open)
        {
            if (m_OpenDelayTime <= 0 || (Time.time - m_RecordTime) >= m_OpenDelayTime)
            {
                PlayOpenAni();
                if (!m_IsPlayLoop)
                {
                    m_Active = false;
                }
            }

            ContinueDamage();
        }
        else if (m_OpenDelayTime <= 0 || (Time.time - m_RecordTime) >= m_OpenDelayTime)
        {
            PlayEndAni();
            if (!m_IsPlayLoop)
            {
                m_Active = false;
            }
        }


        // A new destination is issued once the agent is within 1 unit of its current one, and the
        // index wraps, so with 3 points the order is 0, 1, 2, 0 and so on.
        if (m_MoveNextPoint >= 0 && m_MoveAgent.remainingDistance < 1.0f)
        {
            Vector3 movePos = new Vector3(m_PathPointList[m_MoveNextPoint].x, m_Transform.position.y, m_PathPointList[m_MoveNextPoint].y);
            if (m_MoveAgent.enabled && m_MoveAgent.gameObject.activeInHierarchy)
            {
                m_MoveAgent.SetDestination(movePos);
            }

            m_MoveNextPoint = (m_MoveNextPoint + 1) >= m_PathPointList.Length ? 0 : (m_MoveNextPoint + 1);
        }
    }

    /// <summary>
    /// Counts shift by one per event and the state is derived again. Example: two switches starting
    /// closed give open 0, closed 2. One opening gives 1 and 1, which falls back to
    /// m_DefaultStatus, and the second gives 2 and 0, so Open. Returns true only when the state
    /// actually differs.
    /// </summary>
    public virtual bool DoSwitch(TrapSwitchStatus action)
    {
        if (m_SwitchTimes < 1)
            return false;

        if (action == TrapSwitchStatus.Open)
        {
            m_OpenSwitchCount++;
            m_CloseSwitchCount--;
        }
        else if (action == TrapSwitchStatus.Close)
        {
            m_CloseSwitchCount++;
            m_OpenSwitchCount--;
        }

        TrapStatus currentTrapStatus = m_Opened;

        if (m_OpenSwitchCount > 0 && m_CloseSwitchCount == 0)
        {
            currentTrapStatus = TrapStatus.Open;
        }
        else if (m_OpenSwitchCount == 0 && m_CloseSwitchCount > 0)
        {
            currentTrapStatus = TrapStatus.Close;
        }
        else
        {
            currentTrapStatus = m_DefaultStatus;
        }

        if (currentTrapStatus != m_Opened)
        {
            m_Opened = currentTrapStatus;
            return true;
        }

        return false;
    }

    public virtual void AfterSwitch(bool isNormalClose = true)
    {

    }
    public virtual void PlayOpenAni()
    {

    }
    public virtual void PlayEndAni()
    {

    }
    public virtual void DoTrapDestroy()
    {
        m_DestroyObject.OnSignal();
    }
    public virtual void AfterInit()
    {

    }
    public virtual void ContinueDamage()
    {

    }

    protected TrapStatus OppositeTrapStatus(TrapStatus status)
    {
        return (status == TrapStatus.Open) ? TrapStatus.Close : TrapStatus.Open;
    }

    public void ShowEffect()
    {
        if (m_Effects != null)
        {
            foreach (GameObject effList in m_Effects)
            {
                effList.SetActive(true);
            }
        }
    }

    public void HideEffect()
    {
        if (m_Effects != null)
        {
            foreach (GameObject effList in m_Effects)
            {
                effList.SetActive(false);
            }
        }
    }
    #endregion
}

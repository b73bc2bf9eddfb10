/*
 * Drives an autonomous character between area points with a NavMeshAgent, cycling through move,
 * idle and transfer states once per FixedUpdate. On arrival, toIdle marks the reached point as
 * current and sets an idle length in physics ticks. It then picks the next destination: a random
 * transfer point of the current point, or one from the area definition, jittered by
 * GetRadiusDestPos. When the idle count runs out, toMove resumes the stopped agent, or toTransfer
 * teleports the character and its pet. LateUpdate separately pauses animation while the mesh is
 * off screen.
 */
using UnityEngine;

public class PlayerAI : AnimateMsgAccepter
{
    public enum PlayerAiAction : byte
    {
        AiAct_Idle,
        AiAct_Move,
        AiAct_Transfer,
    }

    private PlayerAiAction m_AiAction;
    private PlayerAnimation m_Animation;
    private CharacterController m_Controller;
    private NavMeshAgent m_Agent;
    private NavMeshPath m_Path;
    private Transform m_Self;

    private AreaManager m_AreaMgr;


    public int m_IdleTimeRange;
    public int m_IdleTimeMax;
    public int m_IdleTime;
    public int m_IdleTimeCounter;
    public int m_PatrolRadius = 2;
    private int m_PathResetCount;

    private int m_AreaId;

    private AreaPoint m_BornPoint;
    public AreaPoint BornPoint
    {
        set
        {
            // Setting all three points makes the first arrival treat the spawn point as the
            // current point.
            m_BornPoint = value;
            m_NextPoint = value;
            m_CurrPoint = value;
        }
    }

    public AreaPoint m_NextPoint;
    public AreaPoint m_CurrPoint;

    public int AreaId
    {
        set { m_AreaId = value; }
    }

    public AreaManager AreaMgr
    {
        set { m_AreaMgr = value; }
    }


    private bool m_IsTransfer = false;

    public PetAI m_Pet;

    private SkinnedMeshRenderer m_Render;

    private SkinnedMeshRenderer meshRender
    {
        get
        {
            // A null result is not cached, so the lookup repeats on every call until a renderer
            // exists.
            if (null == m_Render)
            {
                m_Render = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
            }
            return m_Render;
        }
    }

    void Start()
    {
        m_AiAction = PlayerAiAction.AiAct_Move;
        m_Agent = GetComponent<NavMeshAgent>();
        m_Self = transform;
        m_Animation = GetComponent<PlayerAnimation>();
        m_Path = new NavMeshPath();
        m_Controller = this.GetComponent<CharacterController>();
        SetLayer(8, "Player");
        if (m_Agent)
        {
            InitAgent(m_Agent);
        }

        m_IdleTime = 0;
        m_IdleTimeCounter = 0;
        m_IdleTimeRange = 0;
        m_IdleTimeMax = 0;
        m_IsTransfer = false;
    }

    public void InitAgent(NavMeshAgent agent)
    {
        agent.angularSpeed = 300f;
        agent.speed = 3.5f;
        agent.acceleration = 15f;
        agent.autoRepath = true;
        agent.enabled = true;
        agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        // Arrival counts once the agent is within its own radius of the target.
        agent.stoppingDistance = agent.radius;
        agent.walkableMask = 9;
    }


    void LateUpdate()
    {
        if (null != meshRender && null != m_Animation && null != m_Animation.m_animation)
        {
            // Animation runs only while the renderer is visible to some camera.
            if (meshRender.isVisible)
            {
                if (!m_Animation.m_animation.enabled)
                {
                    m_Animation.m_animation.enabled = true;
                }
            }
            else
            {
                if (m_Animation.m_animation.enabled)
                {
                    m_Animation.m_animation.enabled = false;
                }
            }
        }
    }

    void FixedUpdate()
    {
        if (!m_Agent)
        {
            m_Agent = GetComponent<NavMeshAgent>();
        }

        if (m_AiAction == PlayerAiAction.AiAct_Move)
        {
            //跑到目标点停止
            if (m_Agent.remainingDistance <= m_Agent.stoppingDistance)
            {
                // toIdle stops the agent and leaves the Move state, so this branch fires once per
                // leg.
                toIdle();
 
            }
            else
            {
                playRun();
            }

        }
        else if (m_AiAction == PlayerAiAction.AiAct_Transfer)
        {
            // After a teleport the character is already at its target, so it goes straight to
            // idle, which also re-enables the agent.
            toIdle();
        }
        else
        {
            // With the counter reset to -1, an m_IdleTime of 1 fires on the fourth idle tick (-1,
            // 0, 1, then 1 < 2).
            if (m_IdleTime < m_IdleTimeCounter)
            {
                if (m_IsTransfer)
                {
                    toTransfer();
                }
                else
                {
                    toMove();
                }
                m_IdleTime = 0;
                m_IdleTimeCounter = -1;
            }
            else
            {
                m_IdleTimeCounter++;
                playStand();
            }
        }
    }

    void toIdle()
    {
        if (!m_Agent.enabled)
        {
            m_Agent.enabled = true;
        }
        // The idle length uses the values of the point just reached, which were stored when it was
        // chosen as the destination; they are overwritten below for the next point.
        int min = m_IdleTimeMax - m_IdleTimeRange;
        if (min < 0)
        {
            min = 0;
        }
        // Integer Random.Range excludes the upper bound, so max 3 and range 1 give 2 or 3 seconds;
        // dividing by a fixed step of 0.02 turns 3 into 150 ticks.
        m_IdleTime = Random.Range(min, m_IdleTimeMax + m_IdleTimeRange);
        m_IdleTime = (int)(m_IdleTime / Time.deltaTime);
        // A zero length, for example when max and range are both 0, is raised to one tick.
        if (m_IdleTime == 0)
        {
            m_IdleTime = 1;
        }
        m_AiAction = PlayerAiAction.AiAct_Idle;

        m_CurrPoint = m_NextPoint;

        // Without an area manager the character idles at its current point and keeps its old
        // destination.
        if (m_AreaMgr == null)
        {
            return;
        }

        AreaDefine areaDefine = m_AreaMgr.GetArea(m_AreaId);
        // Starting from the born point, GetNextPosition may replace point by reference; on failure
        // the previous next point and idle values stay.
        AreaPoint point = m_BornPoint;

        //从这个点转移
        if (null != m_CurrPoint.m_TransferPoints && m_CurrPoint.m_TransferPoints.Length > 0)
        {
            int pNum = m_CurrPoint.m_TransferPoints.Length;
            int transferIndex = Random.Range(0, pNum);
            point = m_CurrPoint.m_TransferPoints[transferIndex];
            // The flag makes the coming idle phase end with a teleport instead of a walk.
            m_IsTransfer = true;
        }
        else
        {
            bool success = areaDefine.GetNextPosition(ref point);
            if (!success)
            {
                return;
            }
        }

        Vector3 dest = GetRadiusDestPos(point.transform.position);
        if (m_Agent.enabled && m_Agent.gameObject.activeInHierarchy)
        {
            m_Agent.SetDestination(dest);
        }

        m_IdleTimeMax = point.m_IdleTime;
        m_IdleTimeRange = point.m_IdleTimeRange;

        // The agent holds here until toMove resumes it after the idle wait.
        m_Agent.Stop();
        m_NextPoint = point;
    }

    void toMove()
    {
        m_Agent.Resume();
        m_AiAction = PlayerAiAction.AiAct_Move;
    }


    void toTransfer()
    {
        m_AiAction = PlayerAiAction.AiAct_Transfer;
        // The character jumps to the destination set in toIdle, and the agent stays disabled until
        // the next toIdle.
        Vector3 dest = m_Agent.destination;

        //直接转到目的地
        this.transform.position = dest;
        m_IsTransfer = false;
        m_Agent.enabled = false;
     
        if (m_Pet != null && m_Pet.gameObject != null)
        {
            m_Pet.TransferTo(dest);
        }
    }

	//获取当前位置附近随机半径上的点
    Vector3 GetRadiusDestPos(Vector3 center)
    {
        float destX;
        float destY = center.y;
        float destZ;

        // Example: with radius 2, an offset of (0.5, -1.2) moves the target by 0.5 on X and -1.2
        // on Z, keeping its height.
        Vector2 rv = Random.insideUnitCircle * m_PatrolRadius;
        destX = center.x + rv.x;
        destZ = center.z + rv.y;

        Vector3 ret = new Vector3(destX, destY, destZ);

        if (m_Path == null)
        {
            m_Path = new NavMeshPath();
        }

        // If no path reaches the jittered spot, the point's own position is used instead.
        if (m_Agent.CalculatePath(ret, m_Path))
        {
            return ret;
        }
        return center;

    }
	
    void playRun()
    {
        //2:跑
        m_Animation.SetAniState(2, false, false, 1);
    }

    void playStand()
    {
        //0：站立
        m_Animation.SetAniState(0, false, false, 1);
    }

}

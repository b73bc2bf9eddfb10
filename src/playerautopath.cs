/*
 * Moves the player by NavMeshAgent to a point, and on arrival triggers Speak on any
 * AnimateMsgAccepter under the target object. RunToTarget sets the goal and starts the agent.
 * AutoPath, called repeatedly, plays the run animation until CheckEndTarget finds the player
 * within m_StopDistance. Then StopPath stops and disables the agent. The agent stays disabled
 * while idle, so its enabled flag also marks whether a path is running.
 */
using UnityEngine;

public class playerautopath : MonoBehaviour {
		public NavMeshAgent m_agent;
		public GameObject  m_TargetObj;
		public Vector3 m_TargetPos;
		public float StopDistance = 2.0f;
		/// <summary>
		/// In the city the threshold is StopDistance, 2.0 by default; elsewhere it is a fixed 0.8.
		/// </summary>
		public float m_StopDistance
		{
			get
			{
				if (Hero.MyHero.InCity)
					return StopDistance;
				else
					return 0.8f;
			}
	
		}
		
		Transform m_transform;
		public PlayerController m_pCon;
		private AnimateMsgAccepter[] m_Npc;
		private NavMeshPath m_Path;
		private int m_PathCorner = 0;
        // Use this for initialization
        void Start()
        {
            m_Path = new NavMeshPath();
            m_agent = gameObject.GetComponent<NavMeshAgent>();
            if (m_agent)
            {
                // Bits 0 and 3 give a mask of 9, so only those two navigation areas are walkable.
                m_agent.walkableMask = (1 << 0) | (1 << 3);
                m_agent.enabled = false;
                // Have a decent turning speed so it doesn't take too long to turn
                m_agent.angularSpeed = 300f;
                m_agent.speed = 3.5f;
                m_agent.acceleration = 15;
                m_agent.autoRepath = true;
                // Uses the agent radius as the stopping distance, while arrival is judged
                // separately by m_StopDistance.
                m_agent.stoppingDistance = m_agent.radius;
                m_agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
            }
            m_transform = transform;

            m_pCon = gameObject.GetComponent<PlayerController>();
        }

        public bool IsCanReach(Vector3 target)
        {
            // Enables the agent as a side effect and leaves it enabled, whatever the result.
            m_agent.enabled = true;
            bool reachable = m_agent.CalculatePath(target, m_Path);

            return reachable;
        }

        public void RunToTarget(Vector3 pos, GameObject obj)
        {
            // Unless the player is a sidekick, a new move that starts while no path is running
            // raises OnStartMove and stops the current manual movement.
            if (!m_pCon.m_bsidekick && !m_agent.enabled)
            {
                if (Hero.OnStartMove != null)
                {
                    Hero.OnStartMove();
                }
                m_pCon.StopMove();
            }
			
			if (obj)
			{
				// Remembers the target's speakers for DoAgentWork; with no target, arrival
				// triggers nothing.
				m_Npc = obj.GetComponentsInChildren<AnimateMsgAccepter>();
				
			}
			else
				m_Npc = null;

            float magnititue = Vector3.Distance(pos, m_transform.position);
            // A goal already within the threshold skips pathing: in the city, a point 1.5 away is
            // under 2.0, so the speakers talk at once.
            if (magnititue > m_StopDistance)
            {
                m_TargetPos = pos;
                m_agent.enabled = true;

                // If no path can be calculated the agent is disabled again and the player does not
                // move.
                if (m_agent.CalculatePath(m_TargetPos, m_Path))
                    StartNavAgent();
                else
                    m_agent.enabled = false;
            }
            else
            {
                DoAgentWork();
            }


        }

        public void StartNavAgent()
        {
            // Sets a destination only while the agent is enabled and the object is active.
            if (m_agent && m_agent.enabled && gameObject.activeInHierarchy)
            {
                m_agent.SetDestination(m_TargetPos);
            }
        }

        public bool CheckEndTarget()
        {
            float magnititue = Vector3.Distance(m_TargetPos, m_transform.position);
            // Arrival also calls StopPath, so a true result always leaves the agent disabled.
            if (magnititue <= m_StopDistance)
            {//到达目标点
                StopPath();
                return true;

            }
            return false;
        }
        public void DoAgentWork()
        {
			if (m_Npc != null)
			{
		        foreach(AnimateMsgAccepter acp in m_Npc)
		        {
		            acp.Speak();
		        }
			}
        }
        public void AutoPath()
        {
            // Does nothing while the agent is disabled, so calls between paths are harmless.
            if (m_agent != null && m_agent.enabled)
            {
                if (CheckEndTarget())
                {
                    m_pCon.StopMove();
                    DoAgentWork();
                }
                else
                {
                    m_pCon.PlayRunAni();
                    
                    
                }
                
            }
        }
        public void StopPath()
        {
			// Stops, clears the path, disables the agent and ends the player's movement, but only
			// if a path was running.
			if (m_agent && m_agent.enabled)
			{
	            m_agent.Stop();
	            m_agent.ResetPath();
	            m_agent.enabled = false;
	            m_pCon.StopMove();
			}
		}

        //当收到寻路消息，场景中主角没有自动寻路，需要开启
        public bool CheckNeedAutoTarget(Vector3 pos)
        {
            // Uses the same threshold as RunToTarget, so it is true exactly when RunToTarget would
            // start pathing.
            float magnititue = Vector3.Distance(pos, m_transform.position);
            if (magnititue <= m_StopDistance)
            {//到达目标点
                return false;
            }
            return true;
        }


        public void DoSendAutoPathTarget(int TargetId)
        {
        }

        public void DoSendAutoPathPos()
        {
        }

        public void SyncAutoPath(Vector3 pos,float speed)
        {
            if (!gameObject.activeInHierarchy)
                return;
            // Enables the agent directly without the path check RunToTarget makes, and keeps the
            // current speed unless a positive one is given.
            m_agent.enabled = true;

            if (speed > 0)
                m_agent.speed = speed;

            m_agent.SetDestination(pos);
        }
    }

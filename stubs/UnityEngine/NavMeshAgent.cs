// Stands in for the Unity engine: NavMeshAgent. No nav mesh here: the whole plane is walkable and the path is a straight line, walked at speed each frame.
namespace UnityEngine
{
	/// <summary>
	/// Each engine tick, an agent that has a destination and is not stopped moves toward it by
	/// speed × deltaTime without passing stoppingDistance, and it turns about the vertical axis by
	/// at most angularSpeed degrees per second.
	/// </summary>
	public sealed class NavMeshAgent : Behaviour, IEngineTick
	{
		private Vector3 m_Destination;
		private bool m_HasPath;
		private bool m_Stopped;

		public float speed { get; set; } = 3.5f;
		public float angularSpeed { get; set; } = 120f;
		public float acceleration { get; set; } = 8f;
		public float stoppingDistance { get; set; }
		public float radius { get; set; } = 0.5f;
		public bool autoRepath { get; set; } = true;
		public bool updatePosition { get; set; } = true;
		public bool updateRotation { get; set; } = true;
		public int walkableMask { get; set; } = -1;
		public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;

		public bool hasPath { get { return m_HasPath; } }
		public Vector3 pathEndPosition { get { return m_HasPath ? m_Destination : transform.position; } }

		public Vector3 destination
		{
			get { return m_HasPath ? m_Destination : transform.position; }
			set { SetDestination(value); }
		}

		public float remainingDistance
		{
			get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; }
		}

		public bool SetDestination(Vector3 target)
		{
			m_Destination = target;
			m_HasPath = true;
			return true;
		}

		public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
		{
			path.m_Corners = new Vector3[] { transform.position, targetPosition };
			return true;
		}

		public void Stop() { m_Stopped = true; }
		/// <summary>
		/// stopUpdates is ignored in this stub; in Unity's legacy overload, true also halts
		/// position and rotation updates.
		/// </summary>
		public void Stop(bool stopUpdates) { m_Stopped = true; }
		public void Resume() { m_Stopped = false; }
		public void ResetPath() { m_HasPath = false; }
		public void Move(Vector3 offset) { transform.position += offset; }

		void IEngineTick.Tick()
		{
			if (!m_HasPath || m_Stopped) return;
			Vector3 pos = transform.position;
			Vector3 to = m_Destination - pos;
			float dist = to.magnitude;
			if (dist <= stoppingDistance || dist < 1E-04f) return;
			float step = Mathf.Min(speed * Time.deltaTime, dist - stoppingDistance);
			if (updatePosition) transform.position = pos + to / dist * step;
			Vector3 flat = new Vector3(to.x, 0f, to.z);
			if (updateRotation && flat.sqrMagnitude > 1E-06f)
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * Time.deltaTime);
		}
	}
}

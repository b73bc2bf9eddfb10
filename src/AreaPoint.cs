/*
 * Holds idle-time values, links to other AreaPoints and a level, and draws a yellow editor sphere
 * at its position.
 */
using UnityEngine;

public class AreaPoint : MonoBehaviour 
{
	public int m_IdleTime;
	public int m_IdleTimeRange;
	public AreaPoint[] m_TransferPoints;
	public PointLevel m_Level; //level

	void OnDrawGizmos() 
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere (transform.position, 0.2f);
	}
}

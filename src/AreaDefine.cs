/*
 * Sorts one area's AreaPoint children by level at Start, hands out entry and movement points from
 * them, and records the ids of players placed in the area against a capacity.
 */
using UnityEngine;
using System.Collections.Generic;

public class AreaDefine : MonoBehaviour
{
    public int m_AreaId = 0;
    protected AreaPoint[] m_HighLevelPoint = null;
    protected AreaPoint[] m_NormalLevelPoint = null;
    protected AreaPoint[] m_LowLevelPoint = null;

    protected AreaPoint[] m_Point = null;
    protected List<long> m_PlayerIn = null;
    /// <summary>
    /// Capacity used by AreaFull; with the default of 0 the area counts as full from the start.
    /// </summary>
    public int m_PlayerCount = 0;
    
	public void Start()
    {
        m_PlayerIn = new List<long>();       
        AreaPoint[] points = gameObject.GetComponentsInChildren<AreaPoint>();
        
        List<AreaPoint> highLevelList = new List<AreaPoint>();
        List<AreaPoint> normalLevelList = new List<AreaPoint>();
        List<AreaPoint> lowLevelList = new List<AreaPoint>();

        foreach (AreaPoint p in points)
        {
            if (p.m_Level == PointLevel.HighLevel)
            {
                highLevelList.Add(p);
            }
            else if (p.m_Level == PointLevel.NormalLevel)
            {
                normalLevelList.Add(p);
            }
            else
            {
                lowLevelList.Add(p);
            }
        }
        m_HighLevelPoint = highLevelList.ToArray();
        m_NormalLevelPoint = normalLevelList.ToArray();
        m_LowLevelPoint = lowLevelList.ToArray();

        m_Point = points;


    }

    public bool AreaFull()
    {
        return m_PlayerIn.Count >= m_PlayerCount;
    }

    /// <summary>
    /// Picks a point of any level and records the player without checking AreaFull, so callers must
    /// check it first. With no points it returns false and records nothing.
    /// </summary>
    public bool EnterPoint(int playerId, ref AreaPoint point)
    {
        if (m_Point.Length <= 0)
        {
            return false;
        }
        
        int index = Random.Range(0, m_Point.Length);
        point = m_Point[index];
        m_PlayerIn.Add(playerId);
        return true;
    }

    /// <summary>
    /// Removes one occurrence of the id and returns false if it was not recorded.
    /// </summary>
    public bool LeavePoint(long playerId)
    {
        return m_PlayerIn.Remove(playerId);       
    }

    public bool GetNextPosition(ref AreaPoint point)
    {
        AreaPoint[] targe = null;

        // Random.Range(0,150) gives 0 to 149. Values 0–80 (81 of 150, 54%) pick high, 81–125 (45,
        // 30%) pick normal and 126–149 (24, 16%) pick low.
        int tmpId = Random.Range(0, 150);
        if (tmpId <= 80)
        {
            targe = m_HighLevelPoint;
        }
        else if (tmpId <= 125)
        {
            targe = m_NormalLevelPoint;
        }
        else
        {
            targe = m_LowLevelPoint;
        }

        // If the chosen level is empty, the method returns false and does not try another level.
        if (targe == null || targe.Length <= 0)
        {
            return false;
        }

        int index = Random.Range(0, targe.Length);

        point = targe[index];

        return true;
    }
}

/*
 * Collects the AreaDefine children under this object and places simulated players in them, filling
 * the first area that is not full and falling back to a default area.
 */
using UnityEngine;

public class AreaManager : MonoBehaviour
{
    protected AreaDefine[] m_AreaScripts = null;
    public AreaDefine m_DefaultArea = null;
    /// <summary>
    /// Static and loaded once for all managers; index i holds the prefab for model number i+1.
    /// </summary>
    public static GameObject[] m_PlayerModels = null;
    public int m_AreaPersonCount = 30;

    public void Start()
    {
        InitCharacterTransform();
        PlayerSimulate.Instance().InitAreaMgr(this);
        m_AreaScripts = transform.GetComponentsInChildren<AreaDefine>();
        // With no default assigned, the first child area becomes the default.
        if (m_DefaultArea == null && m_AreaScripts.Length > 0)
        {
            m_DefaultArea = m_AreaScripts[0];
        }
    }

    public static void InitCharacterTransform()
    {
        if (m_PlayerModels == null)
        {
            m_PlayerModels = new GameObject[5];
            for (int i = 1; i <= 5; i++)
            {
                // For i = 3 this loads SimulateCharacter/sm3001; a missing resource leaves that
                // slot null.
                GameObject model = (GameObject)Resources.Load("SimulateCharacter/sm" + i.ToString() + "001");
                m_PlayerModels[i - 1] = model;
            }
        }
    }

    public AreaDefine GetRandomArea()
    {
        if (m_AreaScripts.Length <= 0 && m_DefaultArea != null)
        {
            return m_DefaultArea;
        }

        int index = Random.Range(0, m_AreaScripts.Length);
        return m_AreaScripts[index];
    }

    /// <summary>
    /// Searches child areas only, and the first match wins if ids repeat. The default area is found
    /// only if it is also a child.
    /// </summary>
    public AreaDefine GetArea(int areaId)
    {
        foreach (AreaDefine area in m_AreaScripts)
        {
            if (area.m_AreaId == areaId)
            {
                return area;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the id of the area the player was put in, or -1. Areas are tried in child order and
    /// the first non-full one is used. If its EnterPoint fails, -1 is returned without trying the
    /// next area. The default area takes any overflow whatever its capacity.
    /// </summary>
    public int AddPlayer(int playerId, ref AreaPoint bornPoint)
    {
        foreach (AreaDefine area in m_AreaScripts)
        {
            if (!area.AreaFull())
            {
                if (!area.EnterPoint(playerId, ref bornPoint))
                {
                    return -1;
                }
                return area.m_AreaId;
            }
        }

        if (m_DefaultArea != null)
        {
            if (!m_DefaultArea.EnterPoint(playerId, ref bornPoint))
            {
                return -1;
            }
            return m_DefaultArea.m_AreaId;
        }

        return -1;
    }

    /// <summary>
    /// areaId must name a child area or the default area. An unknown id gives a null area.
    /// </summary>
    public bool RemovePlayer(int areaId, long playerId)
    {
        AreaDefine area = GetArea(areaId);
        if (area == null && m_DefaultArea != null && m_DefaultArea.m_AreaId == areaId)
        {
            area = m_DefaultArea;
        }
        return area.LeavePoint(playerId);
    }
}

/*
 * Spawns trap prefabs on a timer. Every m_IntervalTime seconds it looks up the prefab by
 * m_TrapPrefabId and creates instances through the object pool at the drop points, either at
 * random or in list order. An empty drop point list or an unknown prefab id spawns nothing.
 */
using UnityEngine;
public class AutoCreateTrap : MonoBehaviour//单位刷新器
{
    public int m_TrapPrefabId;
    public bool m_IsRandom = true;
    private float m_Time;
    public float m_IntervalTime;
    public int m_CreateNum = 1;
    public Vector3[] m_DropPointList;

    private KeyPrefab m_Prefab;
    #region generel class
    void Update()
    {

        if (m_DropPointList.Length > 0)
        {
            if (Time.time - m_Time >= m_IntervalTime)
            {
                if (m_IsRandom)
                {
                    RandomCreate();
                }
                else
                {
                    Create();
                }

                m_Time = Time.time;
            }
        }


    }

    void RandomCreate()
    {
        m_Prefab = PrefabInstance.Instance.FindTrapPrefab(this.m_TrapPrefabId);
        if (null == m_Prefab)
            return;

         int randomIndex = 0;
        for (int i = 0; i < m_CreateNum; i++)
        {
            // The integer overload excludes the upper bound, so every index is valid; points may
            // repeat within one round.
            randomIndex = UnityEngine.Random.Range(0, m_DropPointList.Length);
            GameObject itemObject = ObjectPool.poolHandle.CreateObject(m_Prefab.m_prefab, m_DropPointList[randomIndex], Quaternion.identity);
        }
    }

    void Create()
    {
        m_Prefab = PrefabInstance.Instance.FindTrapPrefab(this.m_TrapPrefabId);

        if (null == m_Prefab)
            return;
        // Capped by the point count: 5 requested with 3 points gives 3 spawns, at points 0 to 2.
        int createTimes = (m_CreateNum >= m_DropPointList.Length ? m_DropPointList.Length : m_CreateNum);

       
        for (int i = 0; i < createTimes; i++)
        {            
            GameObject itemObject = ObjectPool.poolHandle.CreateObject(m_Prefab.m_prefab, m_DropPointList[i], Quaternion.identity);
        }
    }
    #endregion
}

/*
 * Holds the buffs on one character in a list and tears them all down in ClearAll: for each buff it
 * returns the pooled effect object, undoes the applied effect and then drops the entry.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
//角色上的buff管理器

public class BuffController : MonoBehaviour
{
    public bool m_bEnemy = false;
    List<BuffInfo> m_BuffList = new List<BuffInfo>();

    void Start()
    {

    }

    //添加buff
    public void AddBuff(int nid, float tm, float val = 1)
    {

    }

    //施加光环buff
    void ApplyBuff(BuffInfo inf, float val)
    {

    }

    //removebuff
    void RemoveApply(BuffInfo inf)
    {

    }

    public void ClearAll()
    {
        // Walks backwards so that removing the current entry does not shift the entries still to
        // be visited.
        for (int i = m_BuffList.Count - 1; i >= 0; i--)
        {
            if (m_BuffList[i].m_Effect != null)
            {
                ObjectPool.poolHandle.DestroyObject(m_BuffList[i].m_Effect, false);
            }
            RemoveApply(m_BuffList[i]);
            m_BuffList.Remove(m_BuffList[i]);
        }
    }
}

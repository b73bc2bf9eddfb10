using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A switch thrown when every monster it names (by monster UID, m_MonsterIDs) is dead. RegionManager
/// hands it each of those monsters as it is created (AddMonster), and reports the deaths of
/// monsters it only knows from the network (RepairSwitch).
/// </summary>
public class TrapSwitch_Monster : TrapSwitch
{
    public List<int> m_MonsterIDs = new List<int>();

    private List<int> m_DeadIDs = new List<int>();
    private Dictionary<Health, int> m_Monsters = new Dictionary<Health, int>();

    protected override void OnEnable()
    {
        base.OnEnable();
        m_DeadIDs.Clear();
    }

    public void AddMonster(Health monster)
    {
        if (monster == null || m_Monsters.ContainsKey(monster))
        {
            return;
        }
        MonsterAI ai = monster.GetComponent<MonsterAI>();
        m_Monsters.Add(monster, ai != null ? ai.m_nMonsterID : -1);
        monster.OnDie += OnMonsterDie;
    }

    void OnMonsterDie(Health monster)
    {
        int id;
        if (!m_Monsters.TryGetValue(monster, out id))
        {
            return;
        }
        monster.OnDie -= OnMonsterDie;
        m_Monsters.Remove(monster);
        RepairSwitch(id);
    }

    /// <summary>
    /// The monster with this UID is dead; the last one throws the switch.
    /// </summary>
    public void RepairSwitch(int nMonsterID)
    {
        if (!m_MonsterIDs.Contains(nMonsterID) || m_DeadIDs.Contains(nMonsterID))
        {
            return;
        }
        m_DeadIDs.Add(nMonsterID);
        if (m_DeadIDs.Count >= m_MonsterIDs.Count)
        {
            Switch();
        }
    }
}

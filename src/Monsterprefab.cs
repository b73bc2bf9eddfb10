/*
 * Holds an Inspector-set table of id and monster prefab pairs, registers with PrefabInstance on
 * Start, and returns the first GameObject whose id matches, or null.
 */
using UnityEngine;

[System.Serializable]
public class MonsterObj
{
	public int m_id;
	public GameObject m_Monster;
}

public class Monsterprefab : MonoBehaviour
{
    public MonsterObj[] m_Monsters;
	void Start () 
	{
        PrefabInstance.Instance.InitMonsterPrefab(gameObject.name, this);
	}
    public GameObject FindMonster(int nid)
    {
        foreach (MonsterObj set in m_Monsters)
        {
            if (set.m_id == nid)
            {
                return set.m_Monster;
            }
        }
        return null;
    }
}

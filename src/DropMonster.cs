/*
 * Serializable record of a chance, a monster type and a prefab id.
 */
using UnityEngine;

[System.Serializable]
public class DropMonster
{
    public int m_Chance;
    public int m_MonsterType;
    public int m_PrefabId;
}

/*
 * Plain holder tying one monster's animation, health, AI and scene object together.
 */
using UnityEngine;

public class MonsterControl
{
    public PlayerAnimation m_plani;
    public Health m_hl;
    public MonsterAI m_rgAi;
    public GameObject m_obj;
}

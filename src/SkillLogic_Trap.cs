/*
 * Places a trap. It first buffs enemies, friends and the caster, then picks a position, spawns the
 * trap prefab from the pool and initialises its Trap script with the skill's data. While an arena
 * fight is running, the trap is registered with the arena. If a player controller cast it, the
 * trap is also reported to that controller.
 */
using UnityEngine;

/// <summary>
/// 陷阱技能放置
/// </summary>
public class SkillLogic_Trap : SkillLogic
{
    public SkillLogic_Trap()
    {
        LogicID = Skill_LogicID.LogicID_Trap;//4;
    }

    public override bool CastSkill(bool active = true)
    {
        if (m_Enemys != null)
        {
            foreach (GameObject element in m_Enemys)
            {
                AddUnFriendBuff(element);
            }
        }
        if (m_Friends != null)
        {
            foreach (GameObject element in m_Friends)
            {
                AddFriendBuff(element);
            }
        }
        AddFriendBuff(m_Attacker);

        // nParam0 selects the trap prefab. tmpPref is used below without a null check.
        KeyPrefab tmpPref = PrefabInstance.Instance.FindTrapPrefab((int)m_CurSkill.nParam0);
        Vector3 pos = Vector3.zero;
        // These four skill IDs always place the trap at the caster, ignoring SelectPos.
        if ((int)m_CurSkill.SkillID == 10500 || (int)m_CurSkill.SkillID == 10501 || (int)m_CurSkill.SkillID == 10502 || (int)m_CurSkill.SkillID == 10503)
        {
            pos = m_Attacker.transform.position;
        }
        else if ((int)m_CurSkill.SelectPos == 1)
        {
            if (m_pCon != null)
            {
                // A player-selected point is dropped to the caster's height.
                pos = m_pCon.GetSelectPos();
                pos.y = m_Attacker.transform.position.y;
            }
            else if (m_Mai != null && m_Mai.m_MonsterTarget != null)
            {
                pos = m_Mai.m_MonsterTarget.position;
            }
            else
            {
                pos = m_Attacker.transform.position;
            }
        }
        else
        {
            pos = m_Attacker.transform.position;
        }
        GameObject tmpTrap = ObjectPool.poolHandle.CreateObject(tmpPref.m_prefab, pos, Quaternion.identity);
        if (tmpTrap)
        {
            if (ArenaManager.MyArenaManager.pkEnd == false)
            {
                ArenaManager.MyArenaManager.ObjInPK.Add(tmpTrap);
            }
            tmpTrap.transform.rotation = m_Attacker.transform.rotation;
            Trap tmpScript = tmpTrap.GetComponent<Trap>();
            if (tmpScript)
            {
                // The Init value comes from nParam1 indexed by the first skill-level entry, so
                // nParam1 needs an entry for every level.
                tmpScript.Init((int)m_CurSkill.nParam1[m_SkillLevel[0]]);
                tmpScript.InitSkill(m_Attacker, m_CurSkill, m_SkillLevel);
                tmpScript.InitLogic();
                // canAddTrap and UpdateTraps receive the trap's sub type and count, so the
                // controller can track how many traps of that type exist.
                if (m_pCon && tmpScript.m_TrapData.m_DataInfo != null)
                {
                    m_pCon.canAddTrap(tmpScript.m_TrapData.m_DataInfo.nSubType, tmpScript.m_TrapData.m_DataInfo.nCount);
                    m_pCon.UpdateTraps(tmpTrap, tmpScript.m_TrapData.m_DataInfo.nSubType, tmpScript.m_TrapData.m_DataInfo.nCount);
                }

                tmpScript.Active(true);
            }
        }
        return true;
    }
}

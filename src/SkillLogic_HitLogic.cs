/*
 * Impact skill. The first enemy that CheckHitted accepts triggers an area burst, and the loop
 * stops there. The burst gathers targets around that enemy with find logic 2, then initialises
 * logic 1 with them and casts it, so the damage and crits come from that logic rather than this
 * one. Hostile buffs reach only the first enemy, and friendly buffs follow the usual rules.
 */
using System.Collections.Generic;
using System.Security.Cryptography;


using UnityEngine;

public class SkillLogic_HitLogic : SimpleSkillLogic
{
    public SkillLogic_HitLogic()
    {
        LogicID = 6;
    }

    public override bool CastSkill(bool active = true)
    {
        bool bHitted = false;
        bool bDestory = false;

        if (null != m_Enemys)
        {
            foreach (GameObject fish in m_Enemys)
            {
                bHitted = CheckHitted(fish, out bDestory);

                if (bHitted)
                {
                    DoBomDamage(fish);

                    bDestory = DestroyDetect();
                    bHitted = true;
                    AddUnFriendBuff(fish);
                    // Breaking here means only the first accepted enemy detonates.
                    break;
                }
            }
        }

        if (null != m_Friends)
        {
            foreach (GameObject friend in m_Friends)
            {
                AddFriendBuff(friend);
            }
        }
        else if (!active)
        {
            AddFriendBuff(m_Attacker);
        }

        return bDestory;

    }

    void DoBomDamage(GameObject obj)
    {
        if (m_Attacker == null)
        {
            return;
        }


        //搜索目标列表
        TargetsFindLogic findLogic = FindLogicManager.Instance().GetLogicByID(2);

        findLogic.Init(skillLogicManager.Instance().GetEnimy_MaskLayerByPlayer(m_Attacker.layer), null);

        List<GameObject> objects = findLogic.Find(obj, 2, 2, 0);


        SkillLogic m_pSkillLogic = skillLogicManager.Instance().GetLogicByID(1);

        if (m_pSkillLogic == null)
        {
            return;
        }

        // No level array is passed, so the inner logic's level getter returns four zeros.
        m_pSkillLogic.Init(objects, null, m_Attacker, m_CurSkill,m_myself);

        // The call resolves to SkillLogic.CastSkill's default, active false, so with its null
        // friend list the inner logic buffs the attacker.
        m_pSkillLogic.CastSkill();
    }
}

/*
 * Trap-laying skill. It records where the caster stood at Init. When the bullet is destroyed, it
 * places trap prefabs either at the bullet's last position or spaced along the line from the start
 * to that end point. Each trap is taken from the pool, given the trap id nParam1[0], the attacker,
 * the skill and the levels, and then activated. Hit checks and damage are inherited from
 * SimpleSkillLogic, while DestroyDetect always returns true.
 */
using System.Collections.Generic;
using System.Security.Cryptography;


using UnityEngine;

public class SkillLogic_BulletTrap : SimpleSkillLogic
{
    public SkillLogic_BulletTrap()
    {
        LogicID = 7;
    }

    /// <summary>
    /// Caster position at Init time; the line of traps starts here.
    /// </summary>
    Vector3 m_StartPosition;
    Vector3 m_EndPosition;

    public override void Init(List<GameObject> lEnemys, List<GameObject> lFriends, GameObject attacker, skillsconfig skill, Transform tr, int[] level = null)
    {
        // Start is captured before base.Init and without a null check, so attacker must not be
        // null; levels are forwarded to base.Init.
        m_StartPosition = attacker.transform.position;
        base.Init(lEnemys, lFriends, attacker, skill, tr, level);
    }

    //子弹销毁时触发
    public override void OnBulletDestroyed(Transform bullet)
    {
        m_EndPosition = bullet.position;
       
        TrapInfo trapInfo = TrapInfo.dic[(int)m_CurSkill.nParam1[0]];
        if(trapInfo == null)
        {
            return;
        }
        // nParam0 selects the trap prefab, and nParam2 chooses between one trap and spaced
        // placement.
        KeyPrefab keyPrefab = PrefabInstance.Instance.FindTrapPrefab((int)m_CurSkill.nParam0);
        if(keyPrefab == null)
        {
            return;
        }


        int TrapNum = (int)m_CurSkill.nParam2;
        
        Vector3 PositionBegin = m_StartPosition;

        Vector3 PositionEnd = m_EndPosition;

        // Heights above 0 are clamped down to 0, so traps are never placed above ground level.
        if(PositionBegin.y > 0)
        {
            PositionBegin.y = 0;
        }
        if(PositionEnd.y > 0)
        {
            PositionEnd.y = 0;
        }
       
        // A zero or negative count places one trap where the bullet ended, rotated like the
        // attacker.
        if (TrapNum <= 0)
        {
            GameObject goTrap = ObjectPool.poolHandle.CreateObject(keyPrefab.m_prefab, PositionEnd, Quaternion.identity);
			if (goTrap != null) {
				goTrap.transform.rotation = m_Attacker.transform.rotation;
                Trap pTrapComp = goTrap.GetComponent<Trap>();
				if (null != pTrapComp) {
					pTrapComp.Init ((int)m_CurSkill.nParam1 [0]);
					pTrapComp.InitSkill (m_Attacker, m_CurSkill, m_SkillLevel);
					pTrapComp.InitLogic ();
					pTrapComp.Active (true);
				}
			}
        }
        else if (TrapNum > 0)
        {
            // Traps start one fDist along the path and are spaced 2*fDist apart, expressed as
            // fractions of the path length. Example: fDist 1 and a length of 10 give fractions
            // 0.1, 0.3, 0.5, 0.7 and 0.9, which makes five traps.
            float TrapDis = trapInfo.fDist*2;
            float DisAll = Vector3.Distance(PositionBegin, PositionEnd);

            float Position = trapInfo.fDist / DisAll;
            float Interpolation = Position * 2;

            int all = Mathf.CeilToInt(DisAll / TrapDis)+1;

            // The loop stops below fraction 1, so no trap is placed exactly at the end point.
            while (Position < 1)
            {
                Vector3 TrapPosition = Vector3.Lerp(PositionBegin, PositionEnd, Position);

                GameObject goTrap = ObjectPool.poolHandle.CreateObject(keyPrefab.m_prefab, TrapPosition, Quaternion.identity);
				if (goTrap != null) {
					goTrap.transform.rotation = m_Attacker.transform.rotation;
                    Trap pTrapComp = goTrap.GetComponent<Trap>();
					if (null != pTrapComp) {
						pTrapComp.Init ((int)m_CurSkill.nParam1 [0]);
						pTrapComp.InitSkill (m_Attacker, m_CurSkill, m_SkillLevel);
						pTrapComp.InitLogic ();
						pTrapComp.Active (true);
					}
				}

                Position += Interpolation;
            }
        }
    }

    //决定子弹是否消失
    public override bool DestroyDetect()
    {
        return true;
    }
}

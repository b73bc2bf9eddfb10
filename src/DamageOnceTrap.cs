/*
 * Damage trap that, while open and attacking is on, searches for targets every few frames but hits
 * each target only once for as long as it stays in range. m_LastTarget holds the targets already
 * hit, and trigger entry also hits and records a target. AttackStart, AttackEnd and ClearTargets
 * let other code switch attacking or reset that memory.
 */
using UnityEngine;
using System.Collections.Generic;
public class DamageOnceTrap : DamageTrap//一次攻击机关
{
    public bool m_IsContinueAttack = true;//是否进入就连续攻击
    private bool m_ShouldAttack;

    public int m_AttackFrameRate;

    private int m_CurrentFrame;

    private List<GameObject> m_LastTarget = new List<GameObject>();


    protected override void Init()
    {
        base.Init();
        if (m_IsContinueAttack)
        {
            m_ShouldAttack = true;
        }
        else
        {
            m_ShouldAttack = false;
        }

    }

    public override void ContinueDamage()
    {
        if (m_ShouldAttack)
        {
            // With m_AttackFrameRate 3 the counter goes 0, 1, 2, 3, so the fourth call attacks and
            // resets. A rate of 0 attacks on every call.
            if (m_CurrentFrame >= m_AttackFrameRate)
            {
                DoAttack();
                m_CurrentFrame = 0;
            }
            else
            {
                m_CurrentFrame += 1;
            }
        }

    }

    public override void DoAttack()
    {
        if (m_FindLogic == null) return;
        m_FindLogic.Init(1 << m_TargetLayer, null);
        List<GameObject> _attackList = m_FindLogic.Find(m_GameObject, 0, m_Radius, m_FanDegree);

        if (_attackList == null) return;
        List<GameObject> _newTargetList = new List<GameObject>();
        // Targets still in range move from this round's list into the kept set, and targets that
        // left drop out, so leaving and re-entering range allows another hit.
        foreach (GameObject itemObj in m_LastTarget)
        {
            if (_attackList.Contains(itemObj))
            {
                _attackList.Remove(itemObj);
                _newTargetList.Add(itemObj);
            }
        }

        m_LastTarget.Clear();
        m_LastTarget.AddRange(_newTargetList);
        foreach (GameObject itemObj in _attackList)
        {
            if (itemObj == null)
                continue;
            if (m_AttackType > AttackType.None)
            {
                DoDefAttack(itemObj);
            }
            else
            {
                DoNoDefAttack(itemObj);
            }


            m_LastTarget.Add(itemObj);
        }


    }
    //打开攻击开关
    public void AttackStart()
    {
        m_ShouldAttack = true;
    }
    public void AttackEnd()
    {
        m_ShouldAttack = false;
    }
    public void ClearTargets()
    {
        m_LastTarget.Clear();
    }

    /// <summary>
    /// Collider entry also deals a hit here; the target is recorded so the range check in DoAttack does not hit it again.
    /// </summary>
    void OnTriggerEnter(Collider obj)
    {
        if (obj == null)
            return;
        // Compares the layer index directly, matching the 1 << m_TargetLayer mask used in the
        // range search.
        if (obj.gameObject.layer != m_TargetLayer)
            return;
        if (m_LastTarget.Contains(obj.gameObject))
            return;

        if (m_AttackType > AttackType.None)
        {
            DoDefAttack(obj.gameObject);
        }
        else
        {
            DoNoDefAttack(obj.gameObject);
        }
        m_LastTarget.Add(obj.gameObject);
    }
}

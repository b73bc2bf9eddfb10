/*
 * Base for traps that damage objects carrying Health. Init resolves a target search by
 * m_FindLogicID and prepares alternation between two open clips. DoAttack searches the target
 * layer within m_Radius and m_FanDegree and applies either flat damage or defence-reduced damage,
 * chosen by m_AttackType. Subclasses decide when DoAttack runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageTrap : ActionTrap//具有伤害的机关
{

    protected GameObject m_GameObject;

    public int m_FixedDamage = 20;			//固定伤害
    public int m_PercentDamage = 0;			//百分比伤害
    public float m_Radius = 3.0f;			//伤害半径
    protected TargetsFindLogic m_FindLogic;

    /// <summary>
    /// Layer index; searches turn it into the mask 1 &lt;&lt; m_TargetLayer.
    /// </summary>
    protected int m_TargetLayer = 8;
    
    //能计算防御力的伤害
    public AttackType m_AttackType = AttackType.None;
    //扇形攻击角度
    public float m_FanDegree = 0;
    //搜索类型
    public int m_FindLogicID;
    /****************动画类的****播放模式：一，A动作从开始到结束，重复进行 播放出现机关，	*******/
    /********************				*****播放消失机关、*****************/
    /********************	二，播放出现机关，循环播放，播放消失动画 ****/
    public int m_AniIdOpen = -1;
    public int m_AniIdOpen2 = -1;
    public int m_AniIdClose = -1;
    /// <summary>
    /// When m_AniIdOpen2 is set these swap after each start, so the open clips alternate; otherwise
    /// both hold m_AniIdOpen.
    /// </summary>
    protected int m_CurrentOpenAni;
    protected int m_NextOpenAni;
    public int m_ShoujiEffectID;
    protected override void Init()
    {
        base.Init();
        m_GameObject = gameObject;
        m_FindLogic = FindLogicManager.Instance().GetLogicByID(m_FindLogicID);
        m_CurrentOpenAni = m_AniIdOpen;
        if (m_AniIdOpen2 >= 0)
        {
            m_NextOpenAni = m_AniIdOpen2;
        }
        else
        {
            m_NextOpenAni = m_AniIdOpen;
        }
    }
    public override void PlayOpenAni()
    {
        if (m_AniIdOpen < 0)
            return;
        // Example with open 2 and open2 5: clip 2 is not playing, so 5 is queued and the pair
        // becomes 5/2. When 5 ends, 2 is queued. The first clip played is therefore m_AniIdOpen2.
        if (!m_AniScript.isPlaying(m_CurrentOpenAni))
        {
            m_AniScript.SetAniState(m_NextOpenAni);
            if (m_CurrentOpenAni != m_NextOpenAni)
            {
                int temp = m_CurrentOpenAni;
                m_CurrentOpenAni = m_NextOpenAni;
                m_NextOpenAni = temp;
            }
        }
    }

    public override void PlayEndAni()
    {
        if (m_AniIdClose < 0)
            return;
        if (!m_AniScript.isPlaying(m_AniIdClose))
        {
            m_AniScript.SetAniState(m_AniIdClose);
        }

    }

    public virtual void DoAttack()
    {
        if (m_FindLogic == null) return;
        m_FindLogic.Init(1 << m_TargetLayer, null);
        List<GameObject> _attackList = m_FindLogic.Find(m_GameObject, 0, m_Radius, m_FanDegree);

        if (_attackList == null) return;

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

        }
    }

    protected virtual void DoNoDefAttack(GameObject obj)
    {
        if (obj == null)
            return;
        Health heal = obj.GetComponent<Health>();
        if (heal)
        {
            // Multiplies before dividing, with integer truncation: fixed 20, percent 10 and max
            // health 350 give 20 + 3500 / 100 = 55.
            int nFinal = m_FixedDamage + m_PercentDamage * (int)heal.maxHealth / 100;
            // Hit direction is the trap's forward; m_Transform is assigned in the base Start.
            heal.OnDamage(nFinal, m_Transform.forward,m_ShoujiEffectID, heal.GetBeAttackType());
        }
    }

    protected virtual void DoDefAttack(GameObject obj)
    {
        if (obj == null)
            return;
        Health heal = obj.GetComponent<Health>();
        if (heal)
        {	// 取得防御
            float nDefent = heal.GetDefence((int)m_AttackType);

            float AC_Reduce_A = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 0);
            float AC_Reduce_B = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 1);
            float AC_Reduce_C = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_AC_Reduce, 2);
            // Reduction fraction d / (d + (A + B·L)·L + C), capped by the configured maximum.
            // Example: d 100, A 10, B 1, C 50 and level 10 give 100 / 350, about 0.29.
            float _defenceSub = nDefent / (nDefent + (AC_Reduce_A + AC_Reduce_B * heal.MonsterLevel) * heal.MonsterLevel + AC_Reduce_C);

            float MaxDefenceSubParam = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Damage_ReduceMax, 0);
            if (_defenceSub > MaxDefenceSubParam)
            {
                _defenceSub = MaxDefenceSubParam;
            }

            int Damage_A = m_FixedDamage + m_PercentDamage * (int)heal.maxHealth / 100;
            float Damage_B = SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Damage_Reduce, 0);
            // Defence is subtracted once, then the fraction is applied: base 55 with Damage_B 10
            // gives (55 − 10) × 0.71, about 32.1, truncated to 32.
            float _damage = (Damage_A - (nDefent / Damage_B)) * (1 - _defenceSub);
            heal.OnDamage((int)_damage, m_Transform.forward, m_ShoujiEffectID, heal.GetBeAttackType());
        }
    }

}

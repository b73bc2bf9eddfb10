using UnityEngine;

/// <summary>
/// Per-skill settings filled in the Unity inspector.
/// </summary>
[System.Serializable]
public class MonsterSkill
{
    public int m_SkId = 0;			//技能ID	
    public int m_Rate;		//执行几率
    public float m_CD;		//技能CD
    public bool m_AddAtOnce = false;	//是否立刻开始伤害判定
    /// <summary>
    /// Selects between one attack animation and the three listed in m_AniId0 to m_AniId2.
    /// </summary>
    public bool m_ThreeOrOneAni;	//一段攻击还是三段攻击
    public float m_HoldTime = 0.0f;		//播放动作状态的时间，使用于没有动态判定的状态
    public int m_AniId0 = 0;			//动作1
    public int m_AniId1 = 0;			//动作2
    public int m_AniId2 = 0;			//动作3

    public int m_DamagePow = 0;					//伤害基础值
    public int m_DamageRandPow = 0;				//伤害随机值
    public int m_DamageType = 0;				//伤害类型
    public int m_DamageRadius;				//伤害半径
    public int m_DamageIntrval;			//伤害间隔

    public int m_BulletType;			//远程攻击类型
    public Transform m_PosBullet;			//远程攻击位置
    public GameObject m_Bullet;				//远程攻击ID
    public bool m_HitFly = false;			//是否击飞

    public int m_ShoujiEffectID = 0;		//特效ID

    public int nHitEffectId = -1;
    public int nHitEffectId2 = -1;
    public int audioID = -1;

}

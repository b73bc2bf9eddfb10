/*
 * Holds the data that skill and buff logic pass around, plus small enums for monster event checks
 * and actions and for the state of a multiple request.
 */
using UnityEngine;

/// <summary>
/// Because this is a struct, assigning or passing it copies every field. Reference fields such as
/// m_TrapList and the GameObjects still point to the same objects in each copy.
/// </summary>
public struct LogicData
{
    public GameObject   m_Attacker;
    public GameObject   m_Myself;
    public Health       m_MyHealth;
    public int          nBuffId;
    public buffconfig   m_buffData;
    public int          m_skillId;
    public skillsconfig m_skillData;
    public SkillLogic   m_SkillLogic;
    public TargetsFindLogic m_findLogic;
    public float        m_DamageLimit;
    public int          m_keepOutCount;
    public System.Collections.Generic.List<UnityEngine.GameObject> m_TrapList;
}

public enum MonsterSkillEvtCheck
{
    Skill_EC_None = 0,
    Skill_EC_HpChange,          // 血量改变
    Skill_EC_HpLow,             // 血量低
    Skill_EC_NotAttackedTime,   // 多久没收到攻击
}

/// <summary>
/// Values 1 and 2 match MonsterSkillEvtCheck, but at 3 the meaning changes from time without being
/// attacked to being attacked.
/// </summary>
public enum MonsterEvtCheck
{
    Mst_EC_None = 0,
    Mst_EC_HpChange,            // 血量改变
    Mst_EC_HpLow,               // 血量低
    Mst_EC_Attacked,            // 受到攻击
}

public enum MonsterEvtDo
{
    Mst_ED_None = 0,
    Mst_ED_ChangeTarget,        // 改变目标
    Mst_ED_ActiveSkill,         // 激活某个技能
    Mst_ED_DoSkill,             // 施放某个技能。（性能不好使用的方法）
    Mst_ED_Scale,               // 自身改变大小
}

/// <summary>
/// ActiveSkill and DoSkill are 1 and 2 here but 2 and 3 in MonsterEvtDo, so the numbers do not
/// carry over between the two enums.
/// </summary>
public enum MonsterSkillEvtDo
{
    Skill_ED_None = 0,
    Skill_ED_ActiveSkill,       // 激活某个技能
    Skill_ED_DoSkill,           // 施放某个技能。（性能不好使用的方法）
}
/// <summary>
/// Idle is 0, so a new or default value already allows a request.
/// </summary>
public enum MultipleStatus
{
    MultipleStatus_Idle = 0, // 可以请求
    MultipleStatus_Ready,    // 请求已发送
    MultipleStatus_Applying,
}

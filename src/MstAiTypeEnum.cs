using UnityEngine;

//! 怪物状态
public enum MstState : byte
{
    /// <summary>
    /// Backed by byte, so values must stay within 0 to 255.
    /// </summary>
    MstSt_Normal = 0, 
    MstSt_Hurt,         // 受伤
    MstSt_Dieing,       // 死亡中
    MstSt_Hide,         // 隐身中 
}

//! 怪物Ai行为描述
public enum MstAiAction : byte
{
    AiAct_Idle = 0,     // 闲置状态
    AiAct_MoveTo,       // 移动
    AiAct_Patrol,       // 巡逻
    AiAct_FollowAttack, // 追击攻击
    AiAct_Scale,        // 原地旋转，动作之一，目前没用
    AiAct_StandAttack,  // 站立攻击，动作之一
    AiAct_Following,    // 跟随中，行为之一
    AiAct_RunAway,      //  逃跑中
    AiAct_LoseTarget,   // 失去目标
    AiAct_Attack,       // 攻击状态
}

//! 怪物Ai模式
public enum MstAiType
{
    /// <summary>
    /// The first four members match the numbers in the side comments, 0 to 3. The last three take
    /// 4, 5 and 6.
    /// </summary>
    Ai_ActiveAttack = 0,    // 主动攻击                             AI_ACTIVEATTACK = 0
    Ai_GeBuLin,             // 被动攻击，受到攻击才攻击             AI_PASSIVEATTACK = 1
    Ai_NoReaction,          // 无反应                               AI_NOATTACK = 2                  
    Ai_CanFollow,           // 可以被跟随                           AI_FOLLOW = 3
    Ai_FollowActive,        // 跟随，并且主动攻击
    Ai_NoReaction_myself,   // 自己的宠物使用
    Ai_NoReaction_guildBattle,  // 公会战使用
}

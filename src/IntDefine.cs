/*
 * Compile-time constants for role limits, Unity layers, stat factors, damage text styles, skills,
 * timers and length limits, plus a two-value chat UI enum.
 */
using UnityEngine;

internal static class IntDefine
{
    /// <summary>
    /// Role limits are bit flags: Warrrire 1, Archer 2 and Master 4 are separate bits, and Gernel 7
    /// is their OR, so a test such as (limit &amp; LIMIT_ROLE_Archer) != 0 passes for 7 as well as
    /// for 2.
    /// </summary>
    internal const int LIMIT_ROLE_Gernel = 7;
    internal const int LIMIT_ROLE_Warrrire = 1;
    internal const int LIMIT_ROLE_Archer = 2;
    internal const int LIMIT_ROLE_Master = 4;

    /// <summary>
    /// These are Unity layer indices, which must stay within 0 to 31. A mask for one is 1 &lt;&lt;
    /// index; for example, LAYER_Monster gives 1 &lt;&lt; 9 = 512, and Player with Monster gives
    /// 256 | 512 = 768.
    /// </summary>
    internal const int LAYER_Default = 0;
    internal const int LAYER_Player = 8;
    internal const int LAYER_Monster = 9;
    internal const int LAYER_UI = 10;
    internal const int LAYER_Obstruct = 11;
    internal const int LAYER_Canbreak = 12;
    internal const int LAYER_DropItem = 13;
    internal const int LAYER_DropGold = 14;
    internal const int LAYER_Radar = 15;
    internal const int LAYER_Terrain = 16;
    internal const int LAYER_Transparent = 17;
    internal const int LAYER_Weapon = 18;
    internal const int LAYER_Stun = 19;
    internal const int LAYER_Npc = 20;
    internal const int LAYER_Obstran = 21;
    internal const int LAYER_Pet = 22;

    internal const int ROLE_HP_REF = 4;
    internal const int ROLE_SP_REF = 3;
    internal const int ROLE_ATTACK_REF = 2;
    internal const int ROLE_DEF_REF = 2;
    internal const int ROLE_DODGE_REF = 2;
    internal const float ROLE_MP_RECOVER = 0.02f;

    internal const int ROLE_SEX_MAN = 0;
    internal const int ROLE_SEX_WOMAN = 1;

    internal const int RULE_BASE = 10000;

    internal const int HIT_RATE = 2;

    internal const int EXP_BASE = 100;
    internal const int EXP_ADD = 50;

    /// <summary>
    /// Occupation ids are consecutive numbers 1 to 4, not bit flags, so they cannot be OR-combined
    /// the way the LIMIT_ROLE values can.
    /// </summary>
    internal const int OCC_WARRIOR = 1;
    internal const int OCC_MAGE =2;
    internal const int OCC_RANGER = 3;
    internal const int OCC_MONK = 4;

    internal const int HERO_MAX_LEVEL = 999;
    internal const float HERO_DODGE_RATE = 0.012f;
    internal const float HERO_DAMAGE_RATE = 0.011f;

    internal const int  HERO_PHYSICS_ATTACK = 1;
    internal const int  HERO_MAGIC_ATTACK = 2;

    // Format for damage text
    internal const int TEXTSTYLE_BEATTACKED_NORMAL = 0;
    internal const int TEXTSTYLE_BEATTACKED_DODGE = 1;
    internal const int TEXTSTYLE_BEATTACKED_BASHHIT = 2;
    internal const int TEXTSTYLE_GAIN_GOLD = 3;
    internal const int TEXTSTYLE_HEROTAKEDANAMGE = 4;
    internal const int TEXTSTYLE_HEROTAKECRITICALDANAMGE = 5;
    internal const int TEXTSTYLE_ADDDAMAGE = 6;
    internal const int TEXTSTYLE_HERORECOVERHP = 7;
    internal const int TEXTSTYLE_HERORECOVERMP = 8;
    internal const int TEXTSTYLE_BEATTACKED_RESILIENCE = 9;

    internal const int SKILL_NUMBER = 3;
    internal const int SKILL_TYPE_PASSIVE = 2;
    internal const int SKILL_TYPE_INITACTIVE = 1;

    internal const float HP_RECOVER_TIME = 5.0f;

    /// <summary>
    /// The SHOW values are the fractions above written as whole percents: 0.05 shows as 5 and 0.01
    /// as 1, so changing one of a pair without the other makes them disagree.
    /// </summary>
    internal const float SOUL_ADD = 0.05f;
    internal const float SOUL_ADD_STAR = 0.01f;
    internal const int SOUL_ADD_SHOW = 5;
    internal const int SOUL_ADDSTAR_SHOW = 1;

    internal const float COUNT_ATTACK_TIME = 5.0f;

    internal const int MAX_CHAT_RECORD_NUM = 50;

    internal const int MAX_AUTHO_NUM = 8;

    internal const int MAX_BAG_NUM = 80;

    internal const int MAX_UI_THREAD_PROCESS_NUM = 5;

    /// <summary>
    /// The bounds come in pairs: user names 6 and 64, passwords 6 and 16. MAX_USER_NAME_LENGHT
    /// keeps its spelling, so callers must use that exact name.
    /// </summary>
    internal const int MIN_USER_NAME_LENGTH = 6;
    internal const int MAX_USER_NAME_LENGHT = 64;
    internal const int MIN_PASSWORD_LENGTH = 6;
    internal const int MAX_PASSWORD_LENGTH = 16;
}
/// <summary>
/// Hall is 0 and OtherView is 1.
/// </summary>
internal enum CHAT_UIType
{
    Hall = 0,
    OtherView
}

/// <summary>
/// 给技能优化的 枚举
/// 为了SkillRender用的
/// </summary>
public enum eHitType
{
    /// <summary>
    /// Values run 0 to 6 in declaration order with no explicit numbers.
    /// </summary>
    DET_NORMAL,     //物理
    DET_CH1,        //魔法1
    DET_CH2,        //魔法2
    DET_CH3,        //魔法3
    DET_CH4,        //魔法4
    DET_EN,         //环境
    DET_EN0009FIRE, //火把特效
}

/// <summary>
/// eSS_Hold and ess_SelectTarget pin 3 and 5, matching the implicit sequence, so a member inserted
/// earlier would clash with them.
/// </summary>
public enum eSkillState
{
    eSS_None,           //默认状态，啥都不做
    eSS_SelectPos,      //需要选择地点
    eSS_Begin,          //开始释放
    eSS_Hold = 3,       //持有状态
    eSS_End,            //结束状态
    ess_SelectTarget = 5,   //选择目标
}

public enum eUVMoveDir
{
    MoveRight = 0,
    MoveLeft,
    MoveUp,
    MoveDown
}

/// <summary>
/// eSC_None is 0, the default of an unset field, meaning no cost.
/// </summary>
public enum eSkillCost
{
    eSC_None = 0,
    eSC_Mp,
    eSC_Hp,
    eSC_Coin,
    eSC_Item
}

public enum eSkillOperaterType
{
    ESOT_NORMAL = 0,//默认的
    ESOT_REPEAT = 1,//技能搓CD的
}

/// <summary>
/// Keys 0 to 6 of a copy cleanout result, one per reward kind.
/// </summary>
public enum CopyCleanoutRet
{
    OtherMoney = 0,
    OtherExp = 1,
    SaleGetMoney = 2,
    SkillPoint = 3,
    GoodsLoot = 4,
    DecomposeLoot = 5,
    saleLoot = 6
}

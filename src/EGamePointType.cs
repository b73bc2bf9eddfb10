/// <summary>
/// The hero's two game point pools (HeroAttrData.GetHeroGamePoint: 1 the first, else the second).
/// </summary>
public enum EGamePointType
{
    EGame_Point_Type_01 = 1,
    EGame_Point_Type_02 = 2,
}

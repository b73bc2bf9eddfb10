/// <summary>
/// Hero keys of the friend and bad-guy replies; E_MessageParam's keys follow from 7.
/// </summary>
public enum E_HeroAttr
{
    E_HeroAttr_Handle = 0,
    E_HeroAttr_Name = 1,
    E_HeroAttr_Level = 2,
    E_HeroAttr_Attr0 = 3,
    E_HeroAttr_Attr2 = 5,
    E_HeroAttr_Attr3 = 6
}

/// <summary>
/// Shared buff kinds: the fix types that the defence buffs answer in BuffManager.BuffFixValue,
/// numbered as HeroAttrData asks for armour (3) and resistances (6).
/// </summary>
public class GlobalFun
{
    public enum EN_NEW_BUFF
    {
        eNewBuff_Defense = 3,
        eNewBuff_FightDefence = 6,
    }
}

/// <summary>
/// Ways of refining equipment; the value indexes the refine cost and item defines in pairs.
/// </summary>
public enum RefreshEQType
{
    RefreshEQType_Normal = 0,
    RefreshEQType_Gem,
    RefreshEQType_UpgradeGem,
    RefreshEQType_PureStone,
}

/// <summary>
/// Ways of refining a seal, by the index of the option chosen in ItemFuwenOpenFrame.
/// </summary>
public enum RefreshSealType
{
    RefreshSealType_Normal = 0,
}

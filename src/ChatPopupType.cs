/// <summary>
/// Where a chat line pops up (ParameterCode.MessageToWho of a chat message).
/// </summary>
public enum ChatPopupType : byte
{
    TEAM = 1,
}

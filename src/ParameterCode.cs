/// <summary>
/// Event parameter keys: the Photon relay keys for the actor number and its properties, then the
/// chat keys GlobalTools.ShowChatMessage reads (1 channel, 3 text).
/// </summary>
public static class ParameterCode
{
    public const byte ActorNr = 254;
    public const byte ActorProperties = 249;
    public const byte MessageToWho = 1;
    public const byte Content = 3;
}

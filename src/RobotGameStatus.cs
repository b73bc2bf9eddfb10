/// <summary>
/// A test robot's link: eNone until it connects (and again once it drops), then connecting,
/// connected, and in the game.
/// </summary>
public enum RobotGameStatus
{
    eNone,
    eConnecting,
    eConnected,
    eInGame,
}

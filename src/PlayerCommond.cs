/// <summary>
/// The command a player controller is carrying out or has queued next.
/// </summary>
public enum PlayerCommond
{
    ePC_idle,
    ePC_run,
    ePC_attack,
    ePC_skill,
}

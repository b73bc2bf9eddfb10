/// <summary>
/// The parts of a spawned player that the network events drive, kept by actor id in
/// usePhoton.m_ShadowPlayerDict.
/// </summary>
public class ShadowPlayer
{
    public PlayerController m_controller;
    public CharacterMovementMotor m_rolemove;
    public Health m_health;
    public PlayerAnimation m_plAni;
}

/// <summary>
/// Which way CharacterMovementMotor turns to get round an obstacle.
/// </summary>
public enum AdjustDir
{
    Dir_None,
    Dir_Forward,
    Dir_Backward,
}

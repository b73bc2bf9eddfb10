/*
 * Shared movement state for CharacterMovementMotor: facing, direction, turn flag, speed impulse,
 * walking speed and friction.
 */
using UnityEngine;


public class MovementMotor : MonoBehaviour {
  [HideInInspector]
    public  Vector3 facingDirection;
  [HideInInspector]
    public Vector3 movementDirection;
  [HideInInspector]
    public bool m_bTurnFaceImm;
  [HideInInspector]
  public float m_SpeedAddjuest=0.0f;
  public float walkingSpeed = 5.0f;
  public float m_friction = 4.8f;
}

/*
 * Door that teleports the local hero when Speak is called. The target is the position returned by
 * the OnRandomPos callback when one is set, otherwise m_TransferTo. Any outside pet is moved to
 * the same point, and the hero's new position is then sent through CharacterMovementMotor.
 * OnDestroy drops the callback, and AppearDelay reactivates the door object.
 */
using UnityEngine;

public class TransferNpcDoor : AnimateMsgAccepter
{
    public Vector3 m_TransferTo;
    public OnRandomPosHandle OnRandomPos;

    public delegate Vector3 OnRandomPosHandle();

    public override void Speak()
    {
        if (null != OnRandomPos)
        {
            // The callback is called once, so the hero and the pet land on the same point.
            Vector3 position = OnRandomPos();
            Hero.MyHero.heroObj.transform.position = position;
            if (Hero.MyHero.m_Controller.m_PetOutside != null)
            {
                // The pet's AI agent is turned off while its transform is written and turned back
                // on afterwards, and its monster target is cleared before it is moved.
                Hero.MyHero.m_Controller.m_PetOutside.m_Ai.DisableAgent();
                Hero.MyHero.m_Controller.m_PetOutside.m_Ai.m_MonsterTarget = null;
                Hero.MyHero.m_Controller.m_PetOutside.PetObj.transform.position = position;
                Hero.MyHero.m_Controller.m_PetOutside.m_Ai.EnableAgent();
            }
            // After the transform is written directly, SendPositionData sends the new position.
            CharacterMovementMotor movementMotor = Hero.MyHero.heroObj.GetComponent<CharacterMovementMotor>();
            movementMotor.SendPositionData();
        }
        else
        {
            Hero.MyHero.heroObj.transform.position = m_TransferTo;
            if (Hero.MyHero.m_Controller.m_PetOutside != null)
            {
                Hero.MyHero.m_Controller.m_PetOutside.m_Ai.DisableAgent();
                Hero.MyHero.m_Controller.m_PetOutside.m_Ai.m_MonsterTarget = null;
                Hero.MyHero.m_Controller.m_PetOutside.PetObj.transform.position = m_TransferTo;
                Hero.MyHero.m_Controller.m_PetOutside.m_Ai.EnableAgent();
            }
            CharacterMovementMotor movementMotor = Hero.MyHero.heroObj.GetComponent<CharacterMovementMotor>();
            movementMotor.SendPositionData();
        }
    }

    void OnDestroy()
    {
        // Dropping the delegate releases whatever object supplied the position callback.
        OnRandomPos = null;
    }

    void Start()
    {
        SetLayer(11, "UICode");
    }

    public void AppearDelay()
    {
        this.gameObject.SetActive(true);
    }
}

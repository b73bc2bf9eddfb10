// Stand-in for the Unity AngryBots sample's SignalSender: SendSignals sends the action message to each receiver object the scene or prefab gives it.
using UnityEngine;

public class SignalSender : MonoBehaviour
{
    public GameObject[] receivers = new GameObject[0];
    public string action;

    public void SendSignals(MonoBehaviour sender)
    {
        foreach (GameObject receiver in receivers)
        {
            if (receiver)
                receiver.SendMessage(action, SendMessageOptions.DontRequireReceiver);
        }
    }
}

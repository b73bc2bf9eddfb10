// Stand-in for the Kamcord gameplay-video recording SDK component: there is no device or video service here, so recording and the share view do nothing.
using UnityEngine;

public class Kamcord : MonoBehaviour
{
    public static void StartRecording()
    {
    }

    public static void StopRecording()
    {
    }

    public static void ShowView()
    {
    }
}

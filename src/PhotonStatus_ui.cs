using UnityEngine;

/// <summary>
/// The network status readout beside the FPS label; UIFPS adds it and switches it on and off
/// with the readout.
/// </summary>
public class PhotonStatus_ui : MonoBehaviour
{
}

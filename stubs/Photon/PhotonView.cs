// Stands in for PUN's PhotonView (the component that networks a GameObject): only the lookup
// Photon.MonoBehaviour uses.
using UnityEngine;

public class PhotonView : MonoBehaviour
{
    public static PhotonView Get(Component component)
    {
        return component.GetComponent<PhotonView>();
    }
}

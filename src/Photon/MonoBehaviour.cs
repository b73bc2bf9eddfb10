/*
 * Base class that gives subclasses access to their PhotonView through PhotonView.Get. networkView
 * hides Unity's member, logs a warning, and returns the same view.
 */
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView
        {
            get { return PhotonView.Get(this); }
        }

        public new PhotonView networkView
        {
            get
            {
                UTools.__LogWarning("Why are you still using networkView? should be PhotonView?");
                return PhotonView.Get(this);
            }
        }
    }
}

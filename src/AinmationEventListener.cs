/*
 * Relays a parameterless call to OnVoidEvent on to the assigned OnVoid delegate, if any.
 */
using UnityEngine;

public class AinmationEventListener : MonoBehaviour {

    public delegate void VoidDelegate();
    public VoidDelegate OnVoid;

    public void OnVoidEvent()
    {
        if (OnVoid != null)
            OnVoid();
    }
}

/*
 * Adds the hint for hintkey when a collider enters, then disables the component; destroying the
 * object removes the key.
 */
using UnityEngine;
public class HintTrigger : MonoBehaviour
{
    public string hintkey;

    void OnTriggerEnter()
    {
        if (!string.IsNullOrEmpty(hintkey))
        {
            UIHintManager.AddHint(hintkey);
        }

        enabled = false;
    }

    void OnDestroy()
    {
        if (!string.IsNullOrEmpty(hintkey))
        {
            UIHintManager.RemoeKey(hintkey);
        }
    }
}

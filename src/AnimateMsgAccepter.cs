/*
 * Base component with overridable members for subclasses to replace; SetLayer relabels the whole
 * hierarchy.
 */
using UnityEngine;

public class AnimateMsgAccepter :MonoBehaviour
{
    public virtual void Speak()
    {
    }

    public virtual bool AutoRoadReq
    {
        get
        {
            return true;
        }
    }

    protected virtual void SetLayer(int layer, string tag)
    {
        // GetComponentsInChildren also returns this object's own Transform, so the root gets the
        // layer and tag too.
        Transform[] comps = this.GetComponentsInChildren<Transform>();
        foreach (Transform comp in comps)
        {
            comp.gameObject.layer = layer;
            comp.gameObject.tag = tag;
        }
    }
}

/*
 * Keeps at most one pooled instance of a prefab as a child of this object, and swaps it when a
 * different prefab is passed.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
    public ItemBase.Slot slot;
    GameObject mPrefab;
    GameObject mChild;

    public GameObject Attach (GameObject prefab)
    {
        // The same prefab again returns the existing child without recreating it; null releases
        // the current child and returns null.
        if (mPrefab != prefab)
        {
            mPrefab = prefab;
         
            if (mChild != null)
            {
                ObjectPool.poolHandle.DestroyObject(mChild, false);
                mChild = null;
            }

            if (mPrefab != null)
            {
                Transform trans = transform;
				mChild = ObjectPool.poolHandle.CreateObject(mPrefab, trans.position, trans.rotation);
                Transform ct = mChild.transform;
                // The local transform is reset after parenting so the child sits exactly at this
                // point with no offset, rotation or scaling.
                ct.parent = trans;
                ct.localPosition = Vector3.zero;
                ct.localRotation = Quaternion.identity;
                ct.localScale = Vector3.one;
            }
        }
        return mChild;
    }
}

using UnityEngine;

/// <summary>
/// Removes objectToDestroy (this object when none is set) on a signal, through the object pool, so
/// a pooled monster or trap is parked for reuse and any other object is destroyed.
/// </summary>
public class DestroyObject : MonoBehaviour
{
    public GameObject objectToDestroy;

    public void OnSignal()
    {
        GameObject target = objectToDestroy != null ? objectToDestroy : gameObject;
        ObjectPool.poolHandle.DestroyObject(target);
    }
}

using UnityEngine;

/// <summary>
/// Makes the instances of prefabs that its callers place and removes them again. A removed instance
/// is destroyed, not parked for reuse: a reused one would not start again (FontEffect arms its life
/// time in Start, from what UIFontEffectManager sets after CreateObject), so every instance is new.
/// </summary>
public class ObjectPool
{
    public static ObjectPool poolHandle = new ObjectPool();

    public GameObject CreateObject(GameObject prefab, Vector3 pos, Quaternion rot)
    {
        if (prefab == null)
            return null;
        return (GameObject)Object.Instantiate(prefab, pos, rot);
    }

    /// <summary>
    /// Destroys the instance, whether or not the caller asks to recycle it (bRecycle).
    /// </summary>
    public void DestroyObject(GameObject go, bool bRecycle = true)
    {
        if (go != null)
            Object.Destroy(go);
    }

    /// <summary>
    /// Leaving a scene: nothing is parked, so there is nothing to clear (the scene's instances go with it).
    /// </summary>
    public void ClearAllObject()
    {
    }
}

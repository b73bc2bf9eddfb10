using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses instances of a prefab: CreateObject hands back a parked instance of that prefab, placed
/// and shown again, or a new one; DestroyObject parks an instance it made (hidden), or destroys it
/// when bRecycle is false or it did not make it.
/// </summary>
public class ObjectPool
{
    public static ObjectPool poolHandle = new ObjectPool();

    private Dictionary<GameObject, Stack<GameObject>> m_Parked = new Dictionary<GameObject, Stack<GameObject>>();
    private Dictionary<GameObject, GameObject> m_PrefabOf = new Dictionary<GameObject, GameObject>();

    public GameObject CreateObject(GameObject prefab, Vector3 pos, Quaternion rot)
    {
        if (prefab == null)
            return null;
        Stack<GameObject> parked;
        if (m_Parked.TryGetValue(prefab, out parked))
        {
            while (parked.Count > 0)
            {
                GameObject go = parked.Pop();
                if (go == null)
                    continue;
                go.transform.position = pos;
                go.transform.rotation = rot;
                go.SetActive(true);
                return go;
            }
        }
        GameObject obj = (GameObject)Object.Instantiate(prefab, pos, rot);
        m_PrefabOf[obj] = prefab;
        return obj;
    }

    public void DestroyObject(GameObject go, bool bRecycle = true)
    {
        if (go == null)
            return;
        GameObject prefab;
        if (!bRecycle || !m_PrefabOf.TryGetValue(go, out prefab))
        {
            m_PrefabOf.Remove(go);
            Object.Destroy(go);
            return;
        }
        go.SetActive(false);
        Stack<GameObject> parked;
        if (!m_Parked.TryGetValue(prefab, out parked))
        {
            parked = new Stack<GameObject>();
            m_Parked.Add(prefab, parked);
        }
        if (!parked.Contains(go))
            parked.Push(go);
    }

    /// <summary>
    /// Destroys the parked instances and forgets every instance it made.
    /// </summary>
    public void ClearAllObject()
    {
        foreach (Stack<GameObject> parked in m_Parked.Values)
        {
            foreach (GameObject go in parked)
            {
                if (go != null)
                    Object.Destroy(go);
            }
        }
        m_Parked.Clear();
        m_PrefabOf.Clear();
    }
}

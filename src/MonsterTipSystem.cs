/*
 * Attaches a colored marker to world transforms and pools the marker objects for reuse. Add takes
 * a pooled object or creates one from the template under root. It tints every widget with the
 * monster or friend color and points a UITransformFollow at the target. Remove deactivates the
 * marker and returns it to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterTipSystem : MonoBehaviour {
    public GameObject template;
    public Transform root;
    /// <summary>
    /// Set in OnEnable, so the most recently enabled instance is the one exposed.
    /// </summary>
    public static MonsterTipSystem Instance;
    List<GameObject> m_Storage = new List<GameObject>();
    Dictionary<Transform, GameObject> m_All = new Dictionary<Transform,GameObject>();
    public Color m_MonsterColor = Color.red;
    public Color m_FriendColor = Color.blue;

    void OnEnable()
    {
        Instance = this;
    }

    public void Add(Transform t, MonsterTipType tipType = MonsterTipType.MONSTER)
    {
        if ( null == t)
        {
            return;
        }
        // A transform that is already tracked keeps its existing marker and color. Calling Add
        // again with a different type does not retint it.
        if (m_All.ContainsKey(t))
        {
            return;
        }
        GameObject go = null;
        if (m_Storage.Count > 0)
        {
            go = m_Storage[0];
            m_Storage.RemoveAt(0);
            go.SetActive(true);
        }
        else
        {
            go = NGUITools.CreateGameObject(template, root);
            // Newly created markers persist across scene loads, and so do pooled ones.
            DontDestroyOnLoad(go);
        }
        
        if ( null == go)
        {
            return;
        }
        Color c = MonsterTipType.MONSTER == tipType ? m_MonsterColor : m_FriendColor;
        UIWidget[] ws = go.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget w in ws)
        {
            w.color = c;
        }
        UITransformFollow tf = go.GetComponent<UITransformFollow>();
        if (null == tf)
        {
            tf = go.AddComponent<UITransformFollow>();
        }
        tf.m_Follow = t;
        m_All[t] = go;
    }

    public void Remove( Transform t)
    {
        if (m_All.ContainsKey(t))
        {
            GameObject go = m_All[t];
            go.SetActive(false);
            m_Storage.Add(go);
            m_All.Remove(t);        
        }
    }
}

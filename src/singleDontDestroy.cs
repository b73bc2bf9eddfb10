/*
 * Keeps one persistent instance per derived type T. The first instance to wake registers itself,
 * runs Init and survives scene loads, while any later copy destroys its GameObject. On quit, Quit
 * runs and the slot is cleared.
 */
using UnityEngine;

/// <summary>
/// 适用于跨场景
/// </summary>
public abstract class singleDontDestroy<T> : MonoBehaviour where T : singleDontDestroy<T>
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                UTools.__LogWarning("No Instance of " + typeof(T).ToString() + ", one is created.");
                // AddComponent runs Awake, which registers the new component and calls Init.
                instance = (new GameObject(typeof(T).ToString())).AddComponent<T>();
            }
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this as T;
            instance.Init();
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public virtual void Init()
    {

    }
    public virtual void Quit()
    {

    }
    void OnApplicationQuit()
    {
        if (instance != null)
        {
            instance.Quit();
            instance = null;
        }
    }
}

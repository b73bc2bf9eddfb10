/*
 * Owns the single persistent UI root, made from the UI/UIRoot resource, placed at y 100 and kept
 * across scene loads. Init, LittleInit, LoadAllUI and LoadUIAysn each build the root only when
 * none exists and no scene load is under way. They differ in the active state they give the root
 * and in whether they call CommonUIManager. Enable stores the wanted state and either applies it
 * to an existing root or calls Init to build one.
 */
using UnityEngine;

/// <summary>
/// UI Manager
/// </summary>
public class UIManager
{
    // Singleton
    public static UIManager Instance = new UIManager();

    // UI root
    static GameObject root = null;
    /// <summary>
    /// Static, so a state wanted before the root exists is kept and applied by Init when it builds
    /// the root.
    /// </summary>
    static bool m_Active = false;

    /// <summary>
    /// Init UI
    /// </summary>
    public void Init()
    {
        if (null != root)
        {
            return;
        }

        if (GameSceneManager.s_LoadScene)
        {
            return;
        }

        GameObject tempObj = Resources.Load("UI/UIRoot") as GameObject;
        root = GameObject.Instantiate(tempObj, Vector3.zero, Quaternion.identity) as GameObject;
        root.transform.localPosition = new Vector3(0.0f, 100.0f, 0.0f);
        GameObject.DontDestroyOnLoad(root);

        CommonUIManager.Instance.LoadUI();
        // Init is the only builder that uses m_Active; the others force the root active or
        // inactive.
        root.SetActive(m_Active);
    }
    /// <summary>
    /// get/set black
    /// </summary>
    public bool Black
    {
        set
        {
            // When true, the camera for layer 10 clears to a solid color, hiding what is behind
            // the UI; when false it clears only depth.
            Camera cam = UICamera.FindCameraForLayer(10).camera;
            cam.clearFlags = value ? CameraClearFlags.SolidColor : CameraClearFlags.Depth;
        }
    }

    /// <summary>
    /// little init ui
    /// </summary>
    public void LittleInit()
    {
        if (null != root)
        {
            return;
        }

        if (null != root)
        {
            return;
        }

        if (GameSceneManager.s_LoadScene)
        {
            return;
        }

        GameObject tempObj = Resources.Load("UI/UIRoot") as GameObject;
        root = GameObject.Instantiate(tempObj, Vector3.zero, Quaternion.identity) as GameObject;
        root.transform.localPosition = new Vector3(0.0f, 100.0f, 0.0f);
        GameObject.DontDestroyOnLoad(root);

        // Builds the root without calling CommonUIManager and leaves it inactive.
        root.SetActive(false);
    }

    /// <summary>
    /// load all ui
    /// </summary>
    public void LoadAllUI()
    {
        if (null != root)
        {
            return;
        }

        if (GameSceneManager.s_LoadScene)
        {
            return;
        }

        GameObject tempObj = Resources.Load("UI/UIRoot") as GameObject;
        root = GameObject.Instantiate(tempObj, Vector3.zero, Quaternion.identity) as GameObject;
        root.transform.localPosition = new Vector3(0.0f, 100.0f, 0.0f);
        GameObject.DontDestroyOnLoad(root);

        root.SetActive(true);
    }

    public void LoadUIAysn()
    {
        if (null != root)
        {
            return;
        }

        if (GameSceneManager.s_LoadScene)
        {
            return;
        }

        GameObject tempObj = Resources.Load("UI/UIRoot") as GameObject;
        root = GameObject.Instantiate(tempObj, Vector3.zero, Quaternion.identity) as GameObject;
        root.transform.localPosition = new Vector3(0.0f, 100.0f, 0.0f);
        GameObject.DontDestroyOnLoad(root);

        root.SetActive(true);
        // Unlike Init, this activates the root before loading, using LoadUIDirect.
        CommonUIManager.Instance.LoadUIDirect();
    }

    /// <summary>
    /// destroy ui
    /// </summary>
    public void Destory()
    {
        GameObject.Destroy(root);
    }

    /// <summary>
    /// enable
    /// </summary>
    public bool Enable
    {
        get
        {
            return m_Active;
        }
        set
        {
            m_Active = value;
            // Example: with an inactive root, setting true activates it. With a root already
            // active, true reaches Init, which returns at once. With no root, true builds one
            // through Init, and false only stores the value.
            if (null != root && root.activeSelf != m_Active)
            {
                root.SetActive(value);
            }
            else if (m_Active)
            {
                Init();
            }
        }
    }
}

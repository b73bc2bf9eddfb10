using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Guide hints. A hint key reads "type&amp;target&amp;textKey": type 0 or 5 points at a button
/// (a key given to AddHintBtn, else a UI object of that name), type 1 at a place in the world
/// ("x$y$z$dx$dy$dz"). The hint's text is shown and its callback runs when the button is clicked
/// or the hero reaches the place. AddHintBtn also marks a button alone: the glow (go_Fx) sits on
/// the button registered last.
/// </summary>
public class UIHintManager : MonoBehaviour
{
    public delegate void HintDelegate(object param);

    class Hint
    {
        public string key;
        public int type;
        public string target;
        public Vector3 pos;
        public HintDelegate callback;
        public object param;
    }

    public static UIHintManager instance;

    public GameObject go_Fx;
    public UILocalize loc_Hint;
    /// <summary>
    /// How near the hero must come to a place hint.
    /// </summary>
    public float m_ArriveRange = 2f;

    static List<Hint> s_Hints = new List<Hint>();
    static Dictionary<string, UIEventListener> s_Btns = new Dictionary<string, UIEventListener>();
    static List<string> s_BtnOrder = new List<string>();

    void Awake()
    {
        instance = this;
        GameSceneManager.onLeaveScene -= OnLeaveScene;
        GameSceneManager.onLeaveScene += OnLeaveScene;
    }

    /// <summary>
    /// The hints are those of the scene that gave them (its triggers, the tutorial's steps): a
    /// scene left takes them along.
    /// </summary>
    static void OnLeaveScene()
    {
        s_Hints.Clear();
        if (null != instance)
        {
            instance.loc_Hint.Key = string.Empty;
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public static void AddHint(string key, HintDelegate callback = null, object param = null)
    {
        RemoeKey(key);
        string[] parts = key.Split('&');
        Hint hint = new Hint();
        hint.key = key;
        int.TryParse(parts[0], out hint.type);
        hint.target = parts.Length > 1 ? parts[1] : string.Empty;
        hint.callback = callback;
        hint.param = param;
        if (hint.type == 1)
        {
            string[] v = hint.target.Split('$');
            float x = 0, y = 0, z = 0;
            if (v.Length >= 3)
            {
                float.TryParse(v[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
                float.TryParse(v[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
                float.TryParse(v[2], NumberStyles.Float, CultureInfo.InvariantCulture, out z);
            }
            hint.pos = new Vector3(x, y, z);
        }
        s_Hints.Add(hint);
        if (null != instance && parts.Length > 2)
        {
            instance.loc_Hint.Key = parts[2];
        }
    }

    public static void RemoeKey(string key)
    {
        s_Hints.RemoveAll(h => h.key == key);
        if (null != instance && s_Hints.Count == 0)
        {
            instance.loc_Hint.Key = string.Empty;
        }
    }

    public static void AddHintBtn(string key, UIEventListener btn)
    {
        if (null == btn)
        {
            return;
        }
        RemoveHintBtn(key);
        s_Btns[key] = btn;
        s_BtnOrder.Add(key);
        btn.onClick += OnHintBtnClick;
    }

    public static void RemoveHintBtn(string key)
    {
        UIEventListener btn;
        if (s_Btns.TryGetValue(key, out btn))
        {
            if (null != btn)
            {
                btn.onClick -= OnHintBtnClick;
            }
            s_Btns.Remove(key);
        }
        s_BtnOrder.Remove(key);
    }

    /// <summary>
    /// Whether the button registered under the key is there to be marked.
    /// </summary>
    public static bool IsBtnShow(string key)
    {
        UIEventListener btn;
        return s_Btns.TryGetValue(key, out btn) && null != btn;
    }

    /// <summary>
    /// Whether a hint points at a dungeon's first-entry button.
    /// </summary>
    public static bool IsCopyMission()
    {
        foreach (Hint hint in s_Hints)
        {
            if (hint.target.StartsWith("FirstFuben"))
            {
                return true;
            }
        }
        return false;
    }

    static void OnHintBtnClick(GameObject go)
    {
        foreach (Hint hint in s_Hints.ToArray())
        {
            if (hint.type == 1 || null == hint.callback)
            {
                continue;
            }
            GameObject target = FindTarget(hint.target);
            if (target == go)
            {
                hint.callback(hint.param);
            }
        }
    }

    static GameObject FindTarget(string target)
    {
        UIEventListener btn;
        if (s_Btns.TryGetValue(target, out btn) && null != btn)
        {
            return btn.gameObject;
        }
        if (null != instance && null != CommonUIManager.Instance)
        {
            foreach (UIEventListener l in CommonUIManager.Instance.GetComponentsInChildren<UIEventListener>())
            {
                if (l.gameObject.name == target)
                {
                    if (!s_Btns.ContainsKey(target))
                    {
                        AddHintBtn(target, l);
                    }
                    return l.gameObject;
                }
            }
        }
        return null;
    }

    void Update()
    {
        // The glow sits on the pointed button, else on the last marked button still shown.
        GameObject mark = null;
        foreach (Hint hint in s_Hints)
        {
            if (hint.type != 1)
            {
                mark = FindTarget(hint.target);
                if (null != mark)
                {
                    break;
                }
            }
        }
        for (int i = s_BtnOrder.Count - 1; i >= 0 && null == mark; i--)
        {
            UIEventListener btn;
            if (s_Btns.TryGetValue(s_BtnOrder[i], out btn) && null != btn && btn.gameObject.activeInHierarchy)
            {
                mark = btn.gameObject;
            }
        }
        if (null != mark && mark.activeInHierarchy)
        {
            go_Fx.transform.position = mark.transform.position;
            if (!go_Fx.activeSelf)
            {
                go_Fx.SetActive(true);
            }
        }
        else if (go_Fx.activeSelf)
        {
            go_Fx.SetActive(false);
        }

        foreach (Hint hint in s_Hints.ToArray())
        {
            if (hint.type != 1 || null == hint.callback)
            {
                continue;
            }
            if (null == Hero.MyHero || null == Hero.MyHero.heroObj)
            {
                return;
            }
            if (Vector3.Distance(Hero.MyHero.heroObj.transform.position, hint.pos) <= m_ArriveRange)
            {
                HintDelegate callback = hint.callback;
                hint.callback = null;
                callback(hint.param);
            }
        }
    }
}

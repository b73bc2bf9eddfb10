/*
 * Keeps one lazily created PrefabInstance that holds the scene components serving prefab, audio
 * and monster tables, so other code can look up entries by integer id. Each PrefabManager,
 * AudioManager and Monsterprefab registers itself from its Start and passes its GameObject name.
 * PrefabManager registrations are routed by a substring match on that name. Lookups forward to the
 * registered component and return null until it has registered, or after it has been destroyed.
 * PrefabManager.Init separately instantiates each GameObject under the Resources folder Prefab
 * once and keeps the copies alive across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
//! 资源路径管理器
/*
 * 用来存放频繁到Resources里去load的资源配制量
 */
public class PrefabInstance
{
    static PrefabInstance m_Instance;

    string EffectMgrName = "EffectSJs";
    string WpMgrName = "WpPrefabs";
    string DropMgrName = "DropPrefabs";
    string EffectBuffName = "EffectBuffs";
    string TrapName = "TrapPrefabs";
    string AudioMgrName = "AudioMgr";
    string MonsterPrefabMgr = "MonsterPrefabMgr";
    string SummonMgrName = "SummonPrefabs";

    PrefabManager m_EffectSJMgr = null;
    PrefabManager m_WpPrefabsMgr = null;
    PrefabManager m_DropPrefabsMgr = null;
    PrefabManager m_EffectBuffs = null;
    PrefabManager m_TrapPrefabsMgr = null;
    AudioManager m_AudioMgr;
    Monsterprefab m_MonsterPrefabMgr = null;
    PrefabManager m_SummonMgr = null;

    public static PrefabInstance Instance
    {
        get
        {
            if (m_Instance == null)
            {
                CreateInstance();
            }
            return m_Instance;
        }
    }

    public static void CreateInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new PrefabInstance();
        }
    }

    /// <summary>
    /// Branches are tested in order and only the first substring match is stored, so a name like
    /// WpPrefabs(Clone) still routes to the weapon slot. A later registration with a matching name
    /// replaces the earlier one, and names that match none of these are ignored.
    /// </summary>
    public void InitMgr(string sname,PrefabManager pm)
    {
        if(sname.Contains(EffectMgrName))
        {
            m_EffectSJMgr = pm;
        }
        else if (sname.Contains(WpMgrName))
        {
            m_WpPrefabsMgr = pm;
        }
        else if (sname.Contains(DropMgrName))
        {
            m_DropPrefabsMgr = pm;
        }
        else if (sname.Contains(EffectBuffName))
        {
            m_EffectBuffs = pm;
        }
        else if (sname.Contains(TrapName))
        {
            m_TrapPrefabsMgr = pm;
        }
        else if (sname.Contains(SummonMgrName))
        {
            m_SummonMgr = pm;
        }

    }
    public void InitAudioMgr(string sname,AudioManager sm)
    {
        // The name is tested against itself, so any non-null name stores the manager and replaces
        // any earlier one.
        if (sname.Contains(sname))
        {
            m_AudioMgr = sm;
        }
    }
    public void InitMonsterPrefab(string sname,Monsterprefab sm)
    {
        if (sname.Contains(sname))
        {
            m_MonsterPrefabMgr = sm;
        }
    }

    /// <summary>
    /// The next Instance access builds a new, empty holder. Components that have already started do
    /// not run Start again, so they stay unregistered.
    /// </summary>
    public static void DestroyInstance()
    {
        m_Instance = null;
    }

    public KeyPrefab  FindWpPrefab(int nid)
    {
        // Uses UnityEngine.Object's bool conversion, which is false both for null and for a
        // destroyed component.
        if (m_WpPrefabsMgr)
        {
            return m_WpPrefabsMgr.FindPrefab(nid);
        }
        return null;
    }
    public KeyPrefab FindDropPrefab(int nid)
    {
        if (m_DropPrefabsMgr)
        {
            return m_DropPrefabsMgr.FindPrefab(nid);
        }
        return null;
    }
    public KeyPrefab FindEffectBuff(int nid)
    {
        if (m_EffectBuffs)
        {
            return m_EffectBuffs.FindPrefab(nid);
        }
        return null;
    }
    public KeyPrefab FindTrapPrefab(int nid)
    {
        if(m_TrapPrefabsMgr)
        {
            return m_TrapPrefabsMgr.FindPrefab(nid);
        }
        return null;
    }
    public AudioSet FindAudioSet(int nid)
    {
        if(m_AudioMgr)
        {
            return m_AudioMgr.FindAudio(nid);
        }
        return null;
    }
    public GameObject FindMonster(int nid)
    {
        if(m_MonsterPrefabMgr)
        {
            return m_MonsterPrefabMgr.FindMonster(nid);
        }
        return null;
    }
    public KeyPrefab FindSummonPrefab(int nid)
    {
        if (m_SummonMgr)
        {
            return m_SummonMgr.FindPrefab(nid);
        }
        return null;
    }

}
/**
 * 用于存储特效或者模型的一个结构
 */
[System.Serializable]
public class KeyPrefab
{
    public int m_id;
    public bool m_LocalOrWorld;        //* true表示局部变量 false表示世界变量
    public GameObject m_prefab;
}

/**
 * mono类 用于设置编辑器的内容
 */
public class PrefabManager : MonoBehaviour 
{
    public KeyPrefab[] m_Prefabs;

    void Start()
    {
        PrefabInstance.Instance.InitMgr(gameObject.name, this);
    }

    /// <summary>
    /// Linear scan: with duplicate ids the first array entry wins, and a missing id yields null.
    /// </summary>
    public KeyPrefab FindPrefab(int nid)
    {
        foreach (KeyPrefab set in m_Prefabs)
        {
            if (set.m_id == nid)
            {
                return set;
            }
        }
        return null;
    }
    public static bool m_int = false;
    public static List<string> s_Names = new List<string>();
    public static void Register()
    {
        s_Names.Add("ItemPickUp");
        s_Names.Add("NetworController");
        s_Names.Add("PathPoint");
        s_Names.Add("TrapPrefabs");

    }
    /// <summary>
    /// The static m_int flag limits the preload to one pass per app domain. Instantiated copies
    /// that carry a PrefabManager, AudioManager or Monsterprefab register themselves when their
    /// Start runs.
    /// </summary>
    public static void Init()
    {
        if (!m_int)
        {
            //资源预载
            Object[] objs = Resources.LoadAll("Prefab");
            if (objs != null)
            {
                foreach (Object obj in objs)
                {
                    if (obj is GameObject)
                    {
                        GameObject ox = (GameObject)obj;
                        GameObject temp = Object.Instantiate(ox) as GameObject;
                        Object.DontDestroyOnLoad(temp);
                    }   
                }
            }
            m_int = true;   
        }
        
    }
}

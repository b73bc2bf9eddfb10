using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps the frames under the UI root by ID_FRAME and opens and closes them.
/// A frame is registered under the ID_FRAME whose name its GameObject carries (m_id is not
/// serialized, so it is set here). Three kinds of frames are told apart by IFrame's fields:
/// the main frame (city, dungeon or guider main screen, chosen by MainFrameEnable), window frames
/// (bkRequire) that sit on top and close through HideTop, and function frames (bNeedReturn) of
/// which only one is open at a time.
/// </summary>
public class CommonUIManager : MonoBehaviour
{
    public delegate void VOIDDELEGATE();

    public static CommonUIManager Instance = null;

    /// <summary>
    /// The common return and close buttons; they run OnReturnHandle / OnCloseHandle once when set.
    /// </summary>
    public UIEventListener btn_Return;
    public UIEventListener btn_Close;

    public VOIDDELEGATE OnReturnHandle;
    public VOIDDELEGATE OnCloseHandle;

    /// <summary>
    /// Frames to show again when the return button is pressed (queued by AssistManager).
    /// </summary>
    public Queue<ID_FRAME> GoBackFrame = new Queue<ID_FRAME>();

    /// <summary>
    /// Tab of the frame menu that was opened with the last ShowUI calls.
    /// </summary>
    public int Recheck;

    /// <summary>
    /// True while a scene switch runs; the damage numbers queued meanwhile are dropped.
    /// </summary>
    public bool SwitchStatus;

    /// <summary>
    /// Set after the music setting changed, for the music player to apply it.
    /// </summary>
    public bool resetMusic;

    Dictionary<ID_FRAME, IFrame> m_Frames = new Dictionary<ID_FRAME, IFrame>();
    List<IFrame> m_Loaded = new List<IFrame>();
    // Window frames in the order they were opened; the last is the top.
    List<IFrame> m_TopFrames = new List<IFrame>();
    List<ObjectParam> m_CreateObjects = new List<ObjectParam>();
    IFrame m_MainFrame;

    void Awake()
    {
        Instance = this;
        Collect();
        Hero.onDie -= ShowDeadFrame;
        Hero.onDie += ShowDeadFrame;
        if (null != btn_Return)
        {
            btn_Return.onClick += OnReturn;
        }
        if (null != btn_Close)
        {
            btn_Close.onClick += OnClose;
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Update()
    {
        CreateObjects();
    }

    /// <summary>
    /// Registers every frame under the root that is not registered yet.
    /// </summary>
    void Collect()
    {
        foreach (IFrame frame in GetComponentsInChildren<IFrame>(true))
        {
            ID_FRAME id = frame.m_id;
            if (id == ID_FRAME.ID_NONE && !Enum.TryParse<ID_FRAME>(frame.gameObject.name, out id))
            {
                continue;
            }
            frame.m_id = id;
            if (!m_Frames.ContainsKey(id))
            {
                m_Frames[id] = frame;
            }
        }
    }

    /// <summary>
    /// The main frames (the heads-up screens of the city, the tutorial and the copies) load when their scene first shows
    /// them (MainFrameEnable): each one's OnEnterScene closes the other frames, which only its own scenes want.
    /// </summary>
    static readonly ID_FRAME[] s_MainFrames = { ID_FRAME.ID_REALLY_CITY_MAIN_FRAME, ID_FRAME.ID_REALY_GUIDER_MAIN_FRAME,
        ID_FRAME.ID_REALLY_FUBEN_MAIN_FRAME, ID_FRAME.ID_WORLD_BOSS_FUBEN_FRAME, ID_FRAME.ID_AION_FUBEN_FRAME };

    /// <summary>
    /// Registers the frames and runs OnLoad once for each but the main frames.
    /// </summary>
    void LoadFrames()
    {
        Collect();
        foreach (IFrame frame in m_Frames.Values)
        {
            if (Array.IndexOf(s_MainFrames, frame.m_id) < 0)
            {
                Load(frame);
            }
        }
    }

    /// <summary>
    /// Runs the frame's OnLoad once. A frame whose OnLoad needs what the preload does not have yet
    /// (the ornament box, the box being opened) loads again when it is first shown.
    /// </summary>
    void Load(IFrame frame)
    {
        if (m_Loaded.Contains(frame))
        {
            return;
        }
        m_Loaded.Add(frame);
        try
        {
            frame.OnLoad();
        }
        catch (Exception e)
        {
            m_Loaded.Remove(frame);
            UTools.__LogWarning("OnLoad " + frame.name + " waits for its first showing: " + e.Message);
        }
    }

    /// <summary>
    /// Before the config tables are in: registers the frames; one shown now loads then, the rest in
    /// LoadUI once the role's data is in (some fill themselves from the tables or the role in OnLoad,
    /// e.g. PaymentFrame, LotteryFrame).
    /// </summary>
    public void LoadNormal()
    {
        Collect();
    }

    public void LoadUI()
    {
        LoadFrames();
    }

    public void LoadUIDirect()
    {
        LoadFrames();
    }

    /// <summary>
    /// The hero died out of the city (Health raises Hero.onDie): the death screen with its revive
    /// choices opens.
    /// </summary>
    static void ShowDeadFrame()
    {
        if (null != Instance)
        {
            Instance.ShowUI(ID_FRAME.ID_FUBEN_DEAD_FRAME);
        }
    }

    /// <summary>
    /// Starts from a clean screen: every frame closed, nothing to go back to.
    /// </summary>
    public void Init()
    {
        HideAll(true);
        HideTop();
        m_TopFrames.Clear();
        GoBackFrame.Clear();
        OnReturnHandle = null;
        OnCloseHandle = null;
    }

    /// <summary>
    /// The registered frame, or null when the root holds none for this id.
    /// </summary>
    public IFrame GetFrame(ID_FRAME id)
    {
        IFrame frame;
        if (m_Frames.TryGetValue(id, out frame) && null != frame)
        {
            return frame;
        }
        return null;
    }

    /// <summary>
    /// Shows a frame, then runs onShow. A function frame closes the other function frames first
    /// unless bHideOther is false; a window frame goes on top of the windows. A frame that is
    /// already open stays open (OnActive does not run again).
    /// </summary>
    public void ShowUI(ID_FRAME id, VOIDDELEGATE onShow = null, bool bHideOther = true)
    {
        IFrame frame = GetFrame(id);
        if (null == frame)
        {
            UTools.__LogInfo("ShowUI: no frame " + id);
            return;
        }
        Load(frame);

        if (frame.bkRequire)
        {
            m_TopFrames.Remove(frame);
            m_TopFrames.Add(frame);
        }
        else if (bHideOther && frame.bNeedReturn && frame != m_MainFrame)
        {
            foreach (IFrame other in m_Frames.Values)
            {
                if (other != frame && other != m_MainFrame && other.bActive && !other.bkRequire && other.bNeedReturn)
                {
                    other.Hide();
                }
            }
        }

        frame.Show();

        if (null != onShow)
        {
            onShow();
        }
        if (GlobalTools.Instance.onShowUI != null)
        {
            GlobalTools.Instance.onShowUI(id);
        }
    }

    /// <summary>
    /// Closes the top window frame (the last one opened that is still open).
    /// </summary>
    public void HideTop()
    {
        while (m_TopFrames.Count > 0)
        {
            IFrame frame = m_TopFrames[m_TopFrames.Count - 1];
            m_TopFrames.RemoveAt(m_TopFrames.Count - 1);
            if (null != frame && frame.bActive)
            {
                frame.Hide();
                return;
            }
        }
    }

    /// <summary>
    /// Closes every frame but the windows; unless bHideMain the main frame is shown (the end of a
    /// story, which hid it, brings it back this way).
    /// </summary>
    public void HideAll(bool bHideMain = false)
    {
        foreach (IFrame frame in m_Frames.Values)
        {
            if (null == frame || frame.bkRequire)
            {
                continue;
            }
            if (frame == m_MainFrame && !bHideMain)
            {
                frame.Show();
                continue;
            }
            frame.Hide();
        }
        OnReturnHandle = null;
        OnCloseHandle = null;
        if (GlobalTools.onHideUIAll != null)
        {
            GlobalTools.onHideUIAll();
        }
    }

    void OnReturn(GameObject go)
    {
        VOIDDELEGATE handle = OnReturnHandle;
        HideAll(false);
        if (null != handle)
        {
            handle();
        }
        else if (GoBackFrame.Count > 0)
        {
            ShowUI(GoBackFrame.Dequeue());
        }
    }

    void OnClose(GameObject go)
    {
        VOIDDELEGATE handle = OnCloseHandle;
        GoBackFrame.Clear();
        HideAll(false);
        if (null != handle)
        {
            handle();
        }
    }

    /// <summary>
    /// The main frame of the current scene, once MainFrameEnable has shown it.
    /// </summary>
    public IFrame MainFrame
    {
        get { return m_MainFrame; }
    }

    /// <summary>
    /// true shows the main frame that fits the scene: the guider's in the tutorial, the guild copies'
    /// or the dungeon's inside a copy, else the city's; false hides it.
    /// </summary>
    public bool MainFrameEnable
    {
        set
        {
            if (!value)
            {
                if (null != m_MainFrame)
                {
                    m_MainFrame.Hide();
                }
                return;
            }
            ID_FRAME id = ID_FRAME.ID_REALLY_CITY_MAIN_FRAME;
            if (Game.Instance.IsGuider)
            {
                id = ID_FRAME.ID_REALY_GUIDER_MAIN_FRAME;
            }
            else if (CopyManager.MyCopyManager.m_nCurrentCopyType == 10 || CopyManager.MyCopyManager.m_nCurrentCopyType == 12 || CopyManager.MyCopyManager.m_nCurrentCopyType == 14)
            {
                // the guild boss, monster and guard copies: the HUD that enters and leaves their battles (WorldBossFubenFrame)
                id = ID_FRAME.ID_WORLD_BOSS_FUBEN_FRAME;
            }
            else if (CopyManager.MyCopyManager.m_nCurrentCopyID > 0)
            {
                id = ID_FRAME.ID_REALLY_FUBEN_MAIN_FRAME;
            }
            IFrame frame = GetFrame(id);
            // The trial's copies show their own HUD under the dungeon's member: PloyChoiceFrame (its rounds and strategy
            // choice; the leave returns to the trial). Its object is named apart, so that a path from the root names one.
            if (id == ID_FRAME.ID_REALLY_FUBEN_MAIN_FRAME && CopyManager.MyCopyManager.m_nCurrentCopyType == (int)CopyType.CopyType_Challenge)
            {
                foreach (PloyChoiceFrame trial in GetComponentsInChildren<PloyChoiceFrame>(true))
                {
                    frame = trial;
                    frame.m_id = id;
                }
            }
            if (null != m_MainFrame && m_MainFrame != frame)
            {
                m_MainFrame.Hide();
            }
            m_MainFrame = frame;
            if (null != frame)
            {
                Load(frame);
                frame.Show();
                if (GlobalTools.Instance.onShowUI != null)
                {
                    GlobalTools.Instance.onShowUI(id);
                }
            }
        }
    }

    /// <summary>
    /// Drops what belongs to the scene being left: its main frame, open windows and queued numbers.
    /// </summary>
    public void ClearFrame()
    {
        if (null != m_MainFrame)
        {
            m_MainFrame.Hide();
            m_MainFrame = null;
        }
        m_TopFrames.ForEach(frame => frame.Hide());
        m_TopFrames.Clear();
        m_CreateObjects.Clear();
    }

    /// <summary>
    /// True while any frame other than the main frame is open.
    /// </summary>
    public bool IsAttachFrameActive
    {
        get
        {
            foreach (IFrame frame in m_Frames.Values)
            {
                if (null != frame && frame != m_MainFrame && frame.bActive)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public TouchController TouchCon
    {
        get { return TouchController.Instance; }
    }

    /// <summary>
    /// Queues a floating number or hit effect; it is created in the next Update.
    /// </summary>
    public void AddCreateObject(ObjectParam obj)
    {
        m_CreateObjects.Add(obj);
    }

    /// <summary>
    /// EXP: prefab, position, rotation, amount, then optionally size, colour, disappear mode,
    /// dodge, effect, font id, money. EXP_EFFECT: prefab, position. The last entry is the Health
    /// it belongs to.
    /// </summary>
    void CreateObjects()
    {
        if (m_CreateObjects.Count <= 0)
        {
            return;
        }
        List<ObjectParam> list = new List<ObjectParam>(m_CreateObjects);
        m_CreateObjects.Clear();
        if (SwitchStatus)
        {
            return;
        }
        foreach (ObjectParam obj in list)
        {
            List<object> p = obj.m_Params;
            GameObject prefab = p[0] as GameObject;
            if (null == prefab)
            {
                continue;
            }
            switch (obj.m_type)
            {
                case ObjectParam.OBJECT_TYPE.EXP:
                    {
                        GameObject go = ObjectPool.poolHandle.CreateObject(prefab, (Vector3)p[1], (Quaternion)p[2]);
                        ExpEffect exp = null != go ? go.GetComponent<ExpEffect>() : null;
                        if (null == exp)
                        {
                            break;
                        }
                        if (p.Count >= 12)
                        {
                            exp.SetLost((int)p[3], (Vector3)p[4], (Color)p[5], (EXP_DISAPEAR)p[6], (bool)p[7], (bool)p[8], (int)p[9], (bool)p[10]);
                        }
                        else
                        {
                            // No style given: the prefab's label keeps its own size and colour.
                            UILabel label = go.GetComponentInChildren<UILabel>();
                            exp.SetLost((int)p[3], label.transform.localScale, label.color);
                        }
                    }
                    break;
                case ObjectParam.OBJECT_TYPE.EXP_EFFECT:
                    ObjectPool.poolHandle.CreateObject(prefab, (Vector3)p[1], Quaternion.identity);
                    break;
            }
        }
    }

    public void DestroyGuildMonster(GameObject obj)
    {
        Destroy(obj);
    }
}

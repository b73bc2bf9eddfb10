/*
 * Guides the player toward an NPC and then to the skill slider. Each enable hides the common UI
 * and shows the click-move hints, and trigger entry adds the other hints and starts story
 * m_StoryId. Its callback sends the NPC to m_EndPos, hides the UI, hooks OnSlider into the
 * TouchController's skill slider callback, shows the slider tip and deactivates this object.
 * OnDestroy removes both hint sets and unhooks the slider callback.
 */
using UnityEngine;

public class NPCTraceTrigger : MonoBehaviour
{
    public GameObject m_TraceNpc;
    public string[] m_ClickMoveHintKey;
    public string[] m_OtherHintKey;
    public int m_StoryId = 106;
    public Vector3 m_EndPos = new Vector3(21.8f, 0, 80.0f);

    void Start()
    {
    }

    void OnEnable()
    {
        CommonUIManager.Instance.HideAll();

        foreach (string hint in m_ClickMoveHintKey)
        {
            if (!string.IsNullOrEmpty(hint))
            {
                UIHintManager.AddHint(hint);
            }
        }
    }

    void OnTriggerEnter()
    {
        foreach (string hint in m_OtherHintKey)
        {
            if (!string.IsNullOrEmpty(hint))
            {
                UIHintManager.AddHint(hint);
            }
        }

        UIStoryManager.StartStory(m_StoryId, OnTraceStart);
    }

    void OnTraceStart(int id, object[] args)
    {
        if (m_TraceNpc != null)
        {
            MonsterAI ai = null;
            ai = m_TraceNpc.GetComponent<MonsterAI>();
            if (ai != null)
            {
                // Only X and Z of m_EndPos are used; the height comes from the NPC.
                m_EndPos.y = m_TraceNpc.transform.position.y;
                ai.MonsterMoveTo(m_EndPos, 0.5f);
            }
        }

        CommonUIManager.Instance.HideAll();

        // Assumes Camera.main carries a TouchController and the main frame is a FubenMainFrame.
        TouchController touchControll = Camera.main.gameObject.GetComponent<TouchController>();
        touchControll.OnSkillSlider = OnSlider;

        FubenMainFrame frame = CommonUIManager.Instance.MainFrame as FubenMainFrame;
        frame.sliderTip.gameObject.SetActive(true);

        gameObject.SetActive(false);
    }

    void OnSlider()
    {
        FubenMainFrame frame = CommonUIManager.Instance.MainFrame as FubenMainFrame;
        if (frame != null)
        {
            frame.sliderTip.gameObject.SetActive(false);
        }

    }

    void OnDestroy()
    {
        foreach (string hint in m_ClickMoveHintKey)
        {
            if (!string.IsNullOrEmpty(hint))
            {
                UIHintManager.RemoeKey(hint);
            }
        }

        foreach (string hint in m_OtherHintKey)
        {
            if (!string.IsNullOrEmpty(hint))
            {
                UIHintManager.RemoeKey(hint);
            }
        }

        // Checks for null because the camera or its controller can be missing at destroy time.
        if (null != Camera.main)
        {
            TouchController touchControll = Camera.main.gameObject.GetComponent<TouchController>();
            if (null != touchControll)
            touchControll.OnSkillSlider = null;
        }


        
    }
}

/*
 * Shows frame time and FPS in a label over windows of about one second while the static IsShow is
 * true; when it is false, the label, anchor, panel and PhotonStatus_ui are disabled.
 */
using UnityEngine;

public class UIFPS : MonoBehaviour {

    public static bool IsShow = false;

    internal const float updateInterval = 1f;

    private UILabel m_gui;
    private float lastInterval; 
    private float frames;
    private float tem_fps;
    private float tem_ms;
    private PhotonStatus_ui pStatusUi;

    public UIAnchor m_Anchor;
    public UIPanel m_pannel;
    

    void Start () {
        m_gui = GetComponent<UILabel>();
        if (pStatusUi == null)
        {
            // Reuses a PhotonStatus_ui on this object or adds one, so UpdateFPS can always toggle
            // it.
            pStatusUi = GetComponent<PhotonStatus_ui>();
            if (pStatusUi == null)
            {
                pStatusUi = this.gameObject.AddComponent<PhotonStatus_ui>();
            }
        }
        // The label stays hidden until an UpdateFPS call finds IsShow true.
        m_gui.enabled = false;
  
        // UpdateFPS runs now and then every updateInterval seconds, while Update only counts
        // frames.
        InvokeRepeating("UpdateFPS", 0, updateInterval); 
    }

    void Update()
    {
        frames++; 
    }

    void UpdateFPS()
    {
        if (!IsShow)
        {
            if (m_gui.enabled == true)
                m_gui.enabled = false;
            if (pStatusUi.enabled == true)
                pStatusUi.enabled = false;

            if (m_Anchor.enabled == true)
                m_Anchor.enabled = false;
            if (m_pannel.enabled == true)
                m_pannel.enabled = false;
            return;
        }
        else
        {
            if (pStatusUi.enabled == false)
                pStatusUi.enabled = true;
            if (m_gui.enabled == false)
                m_gui.enabled = true;
            if (m_Anchor.enabled == false)
                m_Anchor.enabled = true;
            if (m_pannel.enabled == false)
                m_pannel.enabled = true;
        }
        // While hidden, lastInterval is not advanced, so the first reading after showing also
        // averages over the hidden time.
        float time = Time.realtimeSinceStartup;
        if (time > lastInterval + updateInterval)
        {
            // E.g. 58 frames over 1.02 s gives 56.86 FPS and 17.6 ms; Mathf.Max keeps the division
            // finite when no frame was counted.
            tem_fps = frames / (time - lastInterval);
            tem_ms = 1000.0f / Mathf.Max(tem_fps, 0.00001F);
            m_gui.text = tem_ms.ToString("f1") + "ms " + tem_fps.ToString("f2") + "FPS\n";

            frames = 0;
            lastInterval = time;
        }
    }
     
}

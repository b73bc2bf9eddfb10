/*
 * Scrolls an announcement label across a clipped panel. Start subscribes OnMarquee to two
 * announcement sources and to scene entry, then hides all widgets. A message whose index matches
 * stores its direction type and text, and after its delay BeginMarque shows the widgets again,
 * measures the text and places the label at the start for that type. FixedUpdate then moves the
 * label by moveSpeed per second: loop types jump back to the start once they leave the clip area,
 * and once types stop at their end and call BeginDisapear. BeginDisapear sets disapear, which
 * stops movement, and starts color tweens before OnDisapearEnd disables the widgets.
 */
using UnityEngine;

public class UIMarquee : MonoBehaviour
{
    public UILabel lb;
    public UIPanel pannel;
    public float moveSpeed;
    public float ExitTime = 3.0f;
    public float DispearTime = 0.5f;
    /// <summary>
    /// Channel number; OnMarquee ignores any event whose index argument differs from it.
    /// </summary>
    public int index;

    /// <summary>
    /// Printed width of the label text in parent space, set by InitSize and used for the left
    /// travel limit and the LEFT_RIGHT start position.
    /// </summary>
    float size;
    /// <summary>
    /// While true, FixedUpdate moves nothing; BeginDisapear and OnEnterScene set it and ResetGo
    /// clears it.
    /// </summary>
    private bool disapear = false;

    private float mCurtIme = 0;
    private Vector3 m_lbInitPos;
    /// <summary>
    /// Child widgets cached once in Start; ResetGo and BeginDisapear work on this set, while
    /// OnDisapearEnd fetches the children again.
    /// </summary>
    UIWidget[] ws;

	Transform m_LbTr;

    private MarqueeType m_type = MarqueeType.RIGHT_LEFT_LOOP;

    // Use this for initialization
    void Start()
    {
		m_LbTr = lb.transform;
        GlobalTools.Instance.OnMaquee += OnMarquee;
        UIAnnouncementTools.Instance.OnMaquee += OnMarquee;
        InitSize();
        ResetPos();
        mCurtIme = ExitTime;
        ws = gameObject.GetComponentsInChildren<UIWidget>();
        GameSceneManager.onEnterScene += OnEnterScene;
        // Hides every child widget so nothing shows until the first matching message arrives.
        OnDisapearEnd(null);
    }

    void OnDestroy()
    {
        GlobalTools.Instance.OnMaquee -= OnMarquee;
        UIAnnouncementTools.Instance.OnMaquee -= OnMarquee;
        GameSceneManager.onEnterScene -= OnEnterScene;
    }

    private void OnEnterScene()
    {
        OnDisapearEnd(null);
        // Also stops movement, so the hidden label does not keep scrolling.
        disapear = true;
    }

    private void BeginDisapear()
    {
        disapear = true;

        TweenColor tc = null;

        for (int i = 0; i < ws.Length; ++i)
        {
            Color c = ws[i].color;

            tc = TweenColor.Begin(ws[i].gameObject, DispearTime, c);

        }

        // Only the last widget's tween gets the finish callback, so OnDisapearEnd runs once,
        // DispearTime seconds later; with no widgets nothing is hidden.
        if (null != tc)
        {
            tc.eventReceiver = gameObject;
            tc.callWhenFinished = "OnDisapearEnd";
        }
    }

    private void OnDisapearEnd(UITweener t)
    {
        UIWidget[] ws = gameObject.GetComponentsInChildren<UIWidget>();

        for (int i = 0; i < ws.Length; ++i)
        {
            ws[i].enabled = false;
        }
    }



    /// <summary>
    /// Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step, so moveSpeed is in units
    /// per second.
    /// </summary>
    void FixedUpdate()
    {
        if (disapear)
        {
            return;
        }

        switch (m_type)
        {
            case MarqueeType.RIGHT_LEFT_LOOP:
                UpdateR_L_L();
                break;
            case MarqueeType.LEFT_RIGHT_LOOP:
                UpdateL_R_L();
                break;
            case MarqueeType.LEFT_RIGHT_ONCE:
                UpdateL_R_N();
                break;
            case MarqueeType.RIGHT_LEFT_ONCE:
                UpdateR_L_N();
                break;
            case MarqueeType.DOWN_UP_ONCE:
                Update_D_U_N();
                break;
        }
    }

    private void UpdateL_R_N()
    {
        Vector3 v3 = m_LbTr.localPosition;

        // The end is the right clip edge; clipRange.z is the clip width, so a 400-wide panel ends
        // at x = 200.
        float fEndPos = pannel.clipRange.z / 2f;

        if (v3.x < fEndPos)
        {
            v3.x += moveSpeed * Time.deltaTime;

            if (v3.x > fEndPos)
            {
                v3.x = fEndPos;

                BeginDisapear();
            }

            m_LbTr.localPosition = v3;
        }
    }

    private void Update_D_U_N()
    {
        Vector3 v3 = m_LbTr.localPosition;

        // Starts at y = -30 from ToInitPos and rises to 0, then waits one second before hiding.
        if (v3.y < 0)
        {
            v3.y += moveSpeed * Time.deltaTime;

            if (v3.y >= 0)
            {
                v3.y = 0;

				Invoke("BeginDisapear",1.0f);
            }

            m_LbTr.localPosition = v3;
        }
    }

    private void UpdateR_L_N()
    {
        Vector3 v3 = m_LbTr.localPosition;

        // Stops once the text's right end has passed the left clip edge; with width 400 and size
        // 150 the end is x = -350.
        float fEndPos = -size - pannel.clipRange.z / 2f;

        if (v3.x > fEndPos)
        {

            v3.x -= moveSpeed * Time.deltaTime;

            if (v3.x < fEndPos)
            {
                v3.x = fEndPos;

                BeginDisapear();
            }
            else
            {
                m_LbTr.localPosition = v3;
            }
        }
    }

    private void UpdateR_L_L()
    {
        Vector3 v3 = m_LbTr.localPosition;

        // Jumps back to the start once fully past the left edge, e.g. below -350 for width 400 and
        // size 150.
        if (v3.x < -pannel.clipRange.z / 2f - size)
        {
            ToInitPos();
        }
        else
        {
            v3.x -= moveSpeed * Time.deltaTime;

            m_LbTr.localPosition = v3;
        }
    }

    private void UpdateL_R_L()
    {
        Vector3 v3 = m_LbTr.localPosition;

        // Jumps back once the text's left end passes the right clip edge.
        if (v3.x > pannel.clipRange.z / 2f)
        {
            ToInitPos();
        }
        else
        {
            v3.x += moveSpeed * Time.deltaTime;

            m_LbTr.localPosition = v3;
        }
    }

    private void OnMarquee(MarqueeType type, int i, string text, float Delay)
    {
        if (index != i)
        {
            return;
        }

        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        m_type = type;
        lb.text = text;

        // Cancelling both pending calls lets a new message restart the timeline instead of being
        // hidden by the previous message's timer.
        CancelInvoke("BeginMarque");
        CancelInvoke("BeginDisapear");

        Invoke("BeginMarque", Delay);
    }

    private void BeginMarque()
    {
        // ResetGo enables the widgets and clears disapear; InitSize must run before ResetPos
        // because ToInitPos reads size for left-to-right starts.
        ResetGo();
        InitSize();
        ResetPos();

        if (m_type == MarqueeType.LEFT_RIGHT_LOOP
                || m_type == MarqueeType.RIGHT_LEFT_LOOP)
        {
            // Loops never end on their own, so they are hidden after ExitTime seconds; once types
            // hide when they reach their end.
            Invoke("BeginDisapear", ExitTime);
        }
    }

    private void ResetGo()
    {
        for (int i = 0; i < ws.Length; ++i)
        {
            Color c = ws[i].color;

            TweenColor.Begin(ws[i].gameObject, DispearTime, c);

            ws[i].enabled = true;
        }

        disapear = false;
    }

    private void ToInitPos()
    {
        Vector3 v3 = Vector3.zero;

        switch (m_type)
        {
            case MarqueeType.RIGHT_LEFT_LOOP:
            case MarqueeType.RIGHT_LEFT_ONCE:
                v3.x = pannel.clipRange.z / 2f;
                // A left pivot puts the text's left end at the right clip edge, so the text enters
                // from the right.
                lb.pivot = UIWidget.Pivot.Left;
                break;
            case MarqueeType.LEFT_RIGHT_LOOP:
            case MarqueeType.LEFT_RIGHT_ONCE:
                lb.pivot = UIWidget.Pivot.Left;
                // Places the text's right end at the left clip edge, e.g. x = -350 for width 400
                // and size 150.
                v3.x = -pannel.clipRange.z / 2f - size;
                break;
            case MarqueeType.DOWN_UP_ONCE:
                v3.x = 0;
                v3.y = -30f;
                lb.pivot = UIWidget.Pivot.Center;
                break;
        }

        m_LbTr.localPosition = v3;
    }

    private void InitSize()
    {
        // The width as printed by the font, multiplied by the label's x scale to give parent-space
        // units.
        Vector2 v2 = lb.font.CalculatePrintedSize(lb.text, true, UIFont.SymbolStyle.Uncolored);

        size = v2.x * m_LbTr.localScale.x;
    }

    private void ResetPos()
    {
        ToInitPos();
    }
}

/*
 * Floating number text (signed values, MISS, money or an exp line) drawn by a child label in the
 * UI camera's space over a world position. OnEnable projects the object's world position to the
 * screen and into the UI camera, parents it under SceneEffectRoot and resets its timers; SetLost
 * or SetValue then set text, colour and motion style. PositionUpdate runs every 0.03 seconds,
 * fades the widgets through SetAlpha, moves the text by the chosen style and destroys the object
 * once lifeTime has passed.
 */
using UnityEngine;

public class ExpEffect : MonoBehaviour
{
    public float m_RaiseSpeed = 5000f;
    public Color m_ExpColor;
    public Color m_HpLostColor;

    public GameObject[] effect;

    public bool m_Jump = true;
    public float m_JumpZoomIn = 0.98f;
    public float m_JumpZoomOut = 1.045f;

    /// <summary>
    /// Min/max pairs for Random.Range in screen pixels per second (per second squared for
    /// m_RangAy), drawn on each enable when m_Jump is set.
    /// </summary>
    public Vector2 m_RangVx = new Vector2(-150f, 151f);
    public Vector2 m_RangVy = new Vector2(800f, 900f);
    public Vector2 m_RangAy = new Vector2(-1000f, -900f);

    EXP_DISAPEAR m_disapear = EXP_DISAPEAR.UP;
    float m_V0x, m_V0y, m_Ay;
    float targX;

    Vector3 m_OriginPos;

    int m_CurrentState = 0;
    float m_fStayTime;           // 顶端停留时间
    UICamera uiCam;
    public UIFont[] fonts;

    UILabel m_gui;

    public float lifeTime = 1.0f;      // the time the exp will be seen
    float GetHitEffect;

    private float targY;
    private Vector3 PointPosition;
    private float endTime;                  // the time the exp will end
    private float startTime;                // the time the exp begin
    private Vector2 startPos;               // the position the exp begin

    private Camera cameraToLookAt;
    private Camera uiCamera;

    private Transform m_tr;

    void Awake()
    {
        m_gui = transform.GetComponentInChildren<UILabel>();
        m_gui.hideFlags = HideFlags.HideAndDontSave;

        cameraToLookAt = CameraController.m_Can;
        uiCamera = UICamera.FindCameraForLayer(10).cachedCamera;
    }

    void Start()
    {
        // Unity calls Start after the first OnEnable, so the first update comes from OnEnable and
        // this repeat keeps it going about 33 times a second.
        InvokeRepeating("PositionUpdate", 0f, 0.03f);
    }

    void OnEnable()
    {
        m_tr = transform;
        EffEnable = false;

        uiCam = UICamera.FindCameraForLayer(10);

        // Without a layer-10 UI camera the object goes back to ObjectPool instead of being shown.
        if (null == uiCam)
        {
            ObjectPool.poolHandle.DestroyObject(this.gameObject);
            return;
        }

        uiCamera = uiCam.camera;

        if (cameraToLookAt == null)
            cameraToLookAt = CameraController.m_Can;

        if (null == uiCamera || null == cameraToLookAt)
        {
            Object.DestroyObject(gameObject);
            return;
        }


        m_OriginPos = m_tr.position;

        // Scene camera to screen pixels, then screen back to world through the UI camera, so the
        // text lands over the same spot on screen.
        PointPosition = cameraToLookAt.WorldToScreenPoint(transform.position);
        transform.position = uiCamera.ScreenToWorldPoint(PointPosition);
        Vector3 dirCamera = cameraToLookAt.transform.position - m_tr.position;

        transform.parent = SceneEffectRoot.Instance.transform;

        transform.localRotation = Quaternion.identity;

        Vector3 viewPos = m_tr.localPosition;
        // Local depth is the squared camera distance over 100, capped at 50: 50 units away gives
        // 25, 80 units gives 64, clamped to 50.
        float dirLenSqr = dirCamera.sqrMagnitude / 100.0f;

        if (dirLenSqr > 50)
        {
            dirLenSqr = 50;
        }
        viewPos.z = dirLenSqr;
        m_tr.localPosition = viewPos;


        targY = PointPosition.y;

        endTime = Time.time + lifeTime;
        startTime = Time.time;
        startPos = m_tr.position;

        if (m_Jump)
        {
            targX = PointPosition.x;
            m_V0x = Random.Range(m_RangVx.x, m_RangVx.y);
            m_V0y = Random.Range(m_RangVy.x, m_RangVy.y);
            m_Ay = Random.Range(m_RangAy.x, m_RangAy.y);
        }
        m_tr.localScale = Vector3.one;
        PositionUpdate();
    }

    public void SetValue(int exp)
    {
        m_gui.text = "+ " + exp.ToString() + " Exp";
        m_gui.material.color = m_ExpColor;
    }

    /// <summary>
    /// Raises the EXP for the given time fir life time uppon the hero Or  Don't show any gui if the time expired.
    /// </summary>
    void PositionUpdate()
    {

        if (null == uiCam)
        {
            uiCam = UICamera.FindCameraForLayer(10);

        }

        if (null == uiCam)
        {
            Object.DestroyObject(this.gameObject);
            return;
        }

        if (null == uiCamera)
        {
            uiCamera = uiCam.camera;

        }
        if (null == cameraToLookAt)
        {
            cameraToLookAt = CameraController.m_Can;

        }
        // A near-zero lifeTime leaves the text frozen with no fade, motion or timed destroy, and
        // keeps SetAlpha's division from dividing by zero.
        if (lifeTime <= 0.0001)
            return;
        if (uiCamera == null || cameraToLookAt == null)
        {
            Object.DestroyObject(gameObject);
            return;
        }

        if (Time.time > endTime)
        {
            SetAlpha(0.0f);
            m_tr.parent = null;
            Object.DestroyObject(gameObject);
            return;
        }
        // Alpha follows the share of life left: with lifeTime 1 and 0.4 s gone, val is 0.6 and
        // alpha 0.3 + 0.42 = 0.72.
        SetAlpha((endTime - Time.time) / lifeTime);

        // JUMP adds m_Ay (negative in the default range) to the vertical speed each tick and steps
        // a state: 0 starts a grow to 70 over 0.3 s, 1 rises until speed reaches 0, 2 records that
        // moment and waits 0.15 s, 3 starts a shrink to 0 over 0.6 s, 4 only moves.
        if (m_disapear == EXP_DISAPEAR.JUMP)
        {
            m_V0y = m_V0y + Time.deltaTime * m_Ay;
            if (m_V0y <= 0 && m_CurrentState == 1)
            {
                m_V0y = 0;
                m_fStayTime = Time.time;
                m_CurrentState = 2;
            }
            if (m_V0y <= 0 && m_CurrentState == 2)
            {
                if ((Time.time - m_fStayTime) > 0.15f)
                {
                    m_CurrentState = 3;
                }
            }

            targY = targY + Time.deltaTime * 0.75f * m_V0y;
            targX += Time.deltaTime * m_V0x;

            Vector3 targPos = new Vector3(targX, targY, 0);
            Vector3 worldpos = uiCamera.ScreenToWorldPoint(targPos);
            // Depth 100 only gives ScreenToWorldPoint a distance; local z is then flattened to 0
            // under the parent.
            worldpos.z = 100;
            m_tr.position = worldpos;

            Vector3 viewPos = m_tr.localPosition;
            viewPos.z = 0.0f;
            m_tr.localPosition = viewPos;

            if (m_CurrentState == 0)
            {
                Vector3 scale = new Vector3(70, 70, 0);
                TweenScale.Begin(m_gui.gameObject, 0.3f, scale);
                m_CurrentState = 1;
            }
            else if (m_CurrentState == 3)
            {
                Vector3 scale = new Vector3(0, 0, 0);
                TweenScale.Begin(m_gui.gameObject, 0.6f, scale);
                m_CurrentState = 4;
            }
        }
        else if (m_disapear == EXP_DISAPEAR.UP)
        {
            // UP projects the world origin again each tick, so the text follows its source as the
            // camera moves, and lifts it by m_RaiseSpeed times elapsed time.
            PointPosition = cameraToLookAt.WorldToScreenPoint(m_OriginPos);
            startPos = uiCamera.ScreenToWorldPoint(PointPosition);
            float value = m_RaiseSpeed * (Time.time - startTime);

            startPos.y += value;
            transform.position = startPos;
        }
        else if (m_disapear == EXP_DISAPEAR.PAOWUXIAN)
        {
            PointPosition = cameraToLookAt.WorldToScreenPoint(m_OriginPos);
            startPos = uiCamera.ScreenToWorldPoint(PointPosition);

            Vector3 newPos = transform.position;
            float offset = m_RaiseSpeed * (Time.time - startTime);
            newPos.y = startPos.y + offset;
            // Drift grows with asin of the life fraction, from 0 at start to about 1.571 at
            // lifeTime; halfway it is asin(0.5) = 0.524 times the lift.
            newPos.x = startPos.x - offset * Mathf.Asin((Time.time - startTime) / lifeTime);
            m_tr.position = newPos;
        }
        else if (m_disapear == EXP_DISAPEAR.OPEN)
        {
            PointPosition = cameraToLookAt.WorldToScreenPoint(m_OriginPos);
            startPos = uiCamera.ScreenToWorldPoint(PointPosition);
            startPos.y += 0.3f;

            // OPEN starts the label flat (y scale 0) and opens it to 50 by 50 over a tenth of
            // lifeTime, 0.13 s after SetLost sets lifeTime to 1.3; it sits 0.3 above the projected
            // origin.
            if (m_CurrentState == 0)
            {
                m_gui.transform.localScale = new Vector3(50, 0, 0);
                Vector3 scale = new Vector3(50, 50, 0);
                TweenScale.Begin(m_gui.gameObject, lifeTime * 0.1f, scale);
                m_CurrentState = 1;
            }
            else if (m_CurrentState == 1)
            {
                float NextTime = (Time.time - startTime) / lifeTime;
                if (NextTime >= 0.75f)
                    m_CurrentState = 2;
            }
            transform.position = startPos;
        }
        else
        {
            PointPosition = cameraToLookAt.WorldToScreenPoint(m_OriginPos);
            startPos = uiCamera.ScreenToWorldPoint(PointPosition);

            Vector3 newPos = transform.position;
            float offset = m_RaiseSpeed * (Time.time - startTime);
            newPos.y = Mathf.Abs(startPos.y + offset) > 0 ? startPos.y + offset : 0.1f;
            newPos.x = startPos.x + offset * Mathf.Asin((Time.time - startTime) / lifeTime);
            if (m_tr != null)
            {
                m_tr.position = newPos;
            }
        }
    }

    UIWidget[] mWidgets;
    /// <summary>
    /// Sets the alpha of this ewidget
    /// </summary>
    void SetAlpha(float val)
    {
        if (mWidgets == null)
        {
            mWidgets = GetComponentsInChildren<UIWidget>();
        }

        // Maps val 0..1 to alpha 0.3..1; only a negative val reaches the 0.25 branch, so this
        // never sets alpha below 0.25.
        float nAlpha = 0.3f + 0.7f * val;
        if (nAlpha < 0.3)
        {
            nAlpha = 0.25f;
        }

        for (int i = 0, imax = mWidgets.Length; i < imax; ++i)
        {
            UIWidget w = mWidgets[i];
            Color c = w.color;
            c.a = nAlpha;
            w.color = c;
        }
    }

    public void SetLost(int nValue, Vector3 size, Color color, EXP_DISAPEAR disapear = EXP_DISAPEAR.UP, bool bDoge = false, bool bShowEffect = false, int fontId = 0, bool bIsMoney = false)
    {
        if (fonts != null && fontId < fonts.Length)
        {
            m_gui.font = fonts[fontId];
        }

        m_gui.color = color;
        m_disapear = disapear;
        m_gui.transform.localScale = size;
        // A dodge or 0 gives MISS, positives get a plus sign and negatives keep their own minus:
        // 35 shows +35, -35 shows -35.
        if (bDoge || nValue == 0)
            m_gui.text = "MISS";
        else if (nValue > 0)
            m_gui.text = "+" + nValue.ToString();
        else
            m_gui.text = nValue.ToString();

        // Money text replaces all of the above, even MISS: 120 becomes 120G.
        if (bIsMoney)
        {
            m_gui.text = nValue.ToString() + "G";
        }

        // endTime was set in OnEnable from the old lifeTime; with the default of 1 the extra 0.3
        // makes 1.3 s in total, matching the new lifeTime so the fade runs from 1 down to 0.
        if (m_disapear == EXP_DISAPEAR.OPEN)
        {
            lifeTime = 1.3f;
            endTime += 0.3f;
        }
        EffEnable = bShowEffect;
    }

    bool EffEnable
    {
        set
        {
            if (effect != null)
                foreach (GameObject go in effect)
                {
                    if (go.activeSelf != value)
                        go.SetActive(value);
                }
        }
    }

    public void SetLost(int nValue, int nType)
    {
    }
}

/*
 * Shows a boss health bar split into stacked segments, with a trailing bar that drains slowly
 * behind the active segment and a brief shake on hits. Start records each segment's original scale
 * and hides the object until the global boss-appear event supplies a Health and a segment count.
 * OnEndBoosApear then subscribes to that Health's hurt, critical and die events. UpdateHeath picks
 * and scales the active segment, and Update moves bloodFills[10] toward it and runs the shake.
 * OnDie unsubscribes and lets the trailing bar empty before hiding.
 */
using UnityEngine;

public class BoosBlooder : MonoBehaviour {
    public UILabel lb_BossDes;
    public UILabel lb_Num;
    public UISprite[] bloodFills;
    /// <summary>
    /// Segment that currently holds the partial health; Update moves the trailing bar relative to
    /// its x scale.
    /// </summary>
    public UISprite enabledbloodFills;//当前的

    private float lastshakeTimes = -1;
    public float shakeLastTime = 0.3f;
    public float shakeWidth = 0.001f;
    public float shakeHeight = 0.001f;

    Vector3 pos;

    private float maxScaleX;

    public int shakeType = 1;
    public int shakeTime = 7;

    /// <summary>
    /// The trailing bar loses this much x scale per second while it is wider than the active
    /// segment.
    /// </summary>
    public float DecreaseSpeed = 0.25f;//掉血间隔  0.25  10s

    int DirX = 1, DirY = 1, DirZ = 1;

    public float shakeDepth;
    public bool m_bOnlyShakeWhileCri;

    private bool m_bShakeing;


    /// <summary>
    /// Seconds to wait after the trailing bar reaches zero before hiding; it counts down only after
    /// death.
    /// </summary>
    private float m_Time = 2;

    float speedX, speedY, speedZ, OffsetX, OffsetY, OffsetZ;

    private Vector3[] orScals;

    private bool m_Disapear = false;

    /// <summary>
    /// Number of segments the full health is divided into, set by OnEndBoosApear before its first
    /// UpdateHeath call.
    /// </summary>
    private int bloodBarNum = -1;


    // Use this for initialization
    void Start ()
    {
        // Original scales are kept so UpdateHeath can size each segment as a fraction of its full
        // size rather than of its current size.
        orScals = new Vector3[bloodFills.Length];
        for (int i = 0; i < bloodFills.Length; i++)
        {
            orScals[i] = bloodFills[i].transform.localScale;
        }

        GlobalTools.Instance.OnEndBoosApear += OnEndBoosApear;

        // The object is hidden after subscribing, so the event handler can still show it again.
        this.gameObject.SetActive(false);

        pos = this.gameObject.transform.position;

        // The trailing bar is reset to this width whenever the active segment changes.
        maxScaleX = bloodFills[0].transform.localScale.x;
	}

    void OnDestroy()
    {
        GlobalTools.Instance.OnEndBoosApear -= OnEndBoosApear;
    }

    void OnEndBoosApear(Health h,string szName,int lv,int BarNum)
    {
        bloodBarNum = BarNum;

        m_Disapear = false;

        this.gameObject.SetActive(true);

        lb_BossDes.text = "Lv" + lv + "." + Localization.instance.Get(szName);

        h.OnHurt += OnHurt;

        h.OnDie += OnDie;

        h.OnCritical +=CriticalShake;

        UpdateHeath(h);

    }

    void OnHurt(Health h)
    {
        UpdateHeath(h);

        // A hit starts a shake only when none is running and shakes are not limited to critical
        // hits; CriticalShake handles the opposite setting.
        if(!m_bShakeing&&!m_bOnlyShakeWhileCri)
        {
            lastshakeTimes = Time.time;
            m_bShakeing = true;
        }
    }

    void CriticalShake(Health h)
    {
        if(!m_bShakeing&&m_bOnlyShakeWhileCri)
        {
            lastshakeTimes = Time.time;
            m_bShakeing = true;
        }
    }

    void OnDie(Health h)
    {

        GlobalTools.Instance.isEndBossAppear = false;

        UpdateHeath(h);

        h.OnHurt -= OnHurt;

        h.OnDie-= OnDie;

        h.OnCritical -= CriticalShake;

        

        for (int k = 0; k < 3; k++)
        {
            bloodFills[k].enabled = false;
        }

        m_Disapear = true;

        // Speeds up the closing drain; nothing in this class resets it.
        DecreaseSpeed *= 1.5f;

        m_Time = 2f;

    }

	// Update is called once per frame
	void Update () 
    {

        if (m_Disapear)
        {
            // After death the object hides only once the trailing bar has fully drained and m_Time
            // has then run out.
            Vector3 la = bloodFills[10].transform.localScale;
            if (la.x <= 0)
            {
                if (m_Time <= 0)
                {
                    this.gameObject.SetActive(false);
                }
                else
                {
                    m_Time -= Time.deltaTime;
                }
            }
        }
      

        if(enabledbloodFills.enabled)
        {
            // A wider active segment means health rose or a new segment became active, so the
            // trailing bar snaps to it. A narrower one makes the trailing bar shrink, clamped at
            // zero. Example: DecreaseSpeed 0.25 at 0.02 s per frame removes 0.005 per frame.
            if (enabledbloodFills.transform.localScale.x > bloodFills[10].transform.localScale.x)
            {
                bloodFills[10].transform.localScale = enabledbloodFills.transform.localScale;
            }
            else if (enabledbloodFills.transform.localScale.x < bloodFills[10].transform.localScale.x)
            {
                float targetx = bloodFills[10].transform.localScale.x - Time.deltaTime * DecreaseSpeed;

                bloodFills[10].transform.localScale = new Vector3((targetx < 0 ? 0 : targetx),
                                    bloodFills[10].transform.localScale.y,
                                    bloodFills[10].transform.localScale.z);
            }
        

        }
        else
        {
            if (bloodFills[10].transform.localScale.x  > 0)
            {
                float targetx = bloodFills[10].transform.localScale.x - Time.deltaTime * DecreaseSpeed;

                bloodFills[10].transform.localScale = new Vector3((targetx < 0 ? 0 : targetx),
                                    bloodFills[10].transform.localScale.y,
                                    bloodFills[10].transform.localScale.z);
            }
        }
        

        // Placed one depth below the active segment, so it is drawn behind it.
        bloodFills[10].depth = enabledbloodFills.depth - 1;

        //--------------震动
        if (m_bShakeing)
        {
            float curTime = Time.time;


            if (curTime < lastshakeTimes + shakeLastTime)
            {

                // Each frame offsets from the stored pos rather than from the last frame, so the
                // jitter never drifts; the forward part is a fixed 1 unit.
                OffsetX = (float)Random.Range(-shakeWidth, shakeWidth);

                OffsetY = (float)Random.Range(-shakeHeight, shakeHeight);

                OffsetZ = 1;

                Vector3 OffsetPos = this.transform.up * OffsetY + this.transform.right * OffsetX + this.transform.forward * OffsetZ;

                this.gameObject.transform.position = pos;


                this.gameObject.transform.position += OffsetPos;

                this.transform.position = this.gameObject.transform.position;

            }
            else
            {

                m_bShakeing = false;
                this.transform.position = pos;

                OffsetX = 0;
                OffsetY = 0;
                OffsetZ = 0;
                DirX = DirY = DirZ = 1;

            }


        }
	}

    void UpdateHeath(Health h)
    {
        // Health is mapped onto segments of width step. Example: 4 bars give step 0.25. nh 0.6
        // fails the check at i=1 and matches at i=2, so the label reads X3 and segments 0 to 2 are
        // enabled. Segments 0 and 1 are full, and segment 2 is scaled to (0.6-0.5)/0.25 = 0.4 of
        // its width.
        float nh = h.normalizedHealth();
        float step = (1.0f / bloodBarNum) * 1.0f;

        if (nh > 1)
            nh = 1;

        //最后一格
        if (nh <= step)
        {
            lb_Num.text = "X1";

            // These loops stop before the last element, so the final entry of bloodFills is never
            // disabled here.
            for (int k = 1; k < bloodFills.Length - 1; k++)
            {
                bloodFills[k].enabled = false;
            }
            bloodFills[0].enabled = true;


            bloodFills[0].transform.localScale = new Vector3(
                (orScals[0].x * (nh / step)),
                orScals[0].y,
                orScals[0].z);

            // The trailing bar is reset only when the active segment changes, so it does not jump
            // on ordinary hits.
            if (enabledbloodFills != bloodFills[0])
            {
                bloodFills[10].transform.localScale = new Vector3(maxScaleX, bloodFills[10].transform.localScale.y, bloodFills[10].transform.localScale.z);
            }


            enabledbloodFills = bloodFills[0];


            return;
        }


        for (int i = 1; i < bloodBarNum; i++)
        {
            //重点
            if (nh <= step * (i + 1) && nh > step * i)
            {
                lb_Num.text = "X" + (i + 1);

                for (int k = i + 1; k < bloodFills.Length - 1; k++)
                {
                    bloodFills[k].enabled = false;
                }


                for (int j = 0; j < (i + 1); j++)
                {
                    bloodFills[j].enabled = true;
                }

                for (int j = 0; j < i; j++)
                {
                    bloodFills[j].transform.localScale = orScals[j];
                }

                float leftstep = nh - step * i;
                bloodFills[i].transform.localScale = new Vector3(
                (orScals[i].x * (leftstep / step)),
                orScals[i].y,
                orScals[i].z);



                if (enabledbloodFills != bloodFills[i])
                {
                    bloodFills[10].transform.localScale = new Vector3(maxScaleX, bloodFills[10].transform.localScale.y, bloodFills[10].transform.localScale.z);
                }

                enabledbloodFills = bloodFills[i];



                return;

            }

        }
    }
}

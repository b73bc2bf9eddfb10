/*
 * Shows a floating number label that either drifts upward and goes back to the object pool after
 * its lifetime, or, when shining, counts its number up in steps, sweeps the animator object across
 * the label, and then releases itself. Start records the start time and position that the repeated
 * position update reads. ReFire sets the count state that the repeated number update uses.
 */
using UnityEngine;

[RequireComponent(typeof(UILocalize))]
public class FontEffect : MonoBehaviour {

    private UnityEngine.Vector3 m_Pos;
    private UnityEngine.Transform m_tr;
	
    public  float m_LifeTime	= 3.0f;									// 寿命
    /// <summary>
    /// Rise in world units per second: with 10 and a 3 second life, the label ends 30 units above
    /// its start.
    /// </summary>
    public	float m_SpeedY		= 10.0f;								// y深速度
	private float start_time;
    public bool IsStay = false;

    public bool IsShine = false;

    public int fontIdex;

    public UIFont[] Fonts;
    public UILocalize loc;
    public UILabel label;
    public Animator m_Animator;
	// Use this for initialization
	void Start () {	
		m_tr		= transform;
		start_time	= Time.time;
		m_Pos		= m_tr.position;
        label.font = Fonts[fontIdex];
        if (!IsStay)
        {
            // Skipped when IsStay, so a staying label neither rises nor is released by the timer.
            Invoke("DestoryMe", m_LifeTime);
            InvokeRepeating("PositionUpdate", 0, 0.033f);   
        }
        if (IsShine)
        {
            ReFire();
        }
        else
        {
            m_Animator.gameObject.SetActive(false);
        }
    }
    void DestoryMe()
    {
        ObjectPool.poolHandle.DestroyObject(gameObject);
    }
    int curNum;
    int addNum;
    public void ReFire()
    {
        if (IsShine)
        {
            curNum = System.Convert.ToInt32(loc.RepacleText[0]);
            addNum = System.Convert.ToInt32(loc.RepacleText[1]);
            // Cancelling first keeps a second ReFire from running two counters at once.
            CancelInvoke("NumUpdate");
            InvokeRepeating("NumUpdate", 0f, 0.05f);
            // Hidden so that NumUpdate plays the sweep again once the new count has finished.
            m_Animator.gameObject.SetActive(false);
            // Counts of 40 or more finish in about 40 ticks of 0.05 s: 100 gives step 2 and 50
            // ticks. Smaller counts go up by 1 per tick.
            if (addNum >= 40)
            {
                step = addNum / 40;
            }
            else
            {
                step = 1;
            }
            finalNum = curNum + addNum;
        }
    }
    int step;
    int finalNum;
    void NumUpdate()
    {
        if (addNum > 0)
        {
            addNum -= step;
            if (addNum <= 0)
            {
                // Snaps to the exact total because the integer step can overshoot: 95 with step 2
                // leaves 1, and the next tick lands on finalNum.
                curNum = finalNum;
                addNum = 0;
            }
            else
            {
                curNum += step;
            }
            string add = string.Empty;
            if (addNum > 0)
            {
                add = "+" + addNum.ToString();
            }
            loc.RepacleText = new string[] { curNum.ToString(), add };
            loc.Key = loc.key;
        }
        else
        {
            if (!m_Animator.gameObject.activeSelf)
            {
                m_Animator.gameObject.SetActive(true);
                // The bounds are scaled by the label's local scale so the one-second sweep runs
                // from the drawn left edge to the drawn right edge.
                Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(loc.transform);
                Vector3 s = loc.transform.localScale;
                bound.min = Vector3.Scale(bound.min, s);
                bound.max = Vector3.Scale(bound.max, s);
                Vector3 pos = loc.transform.localPosition;
                Vector3 endPos = pos;
                pos.x -= bound.size.x / 2;
                endPos.x += bound.size.x / 2;
                m_Animator.transform.localPosition = pos;
                TweenPosition tpos = TweenPosition.Begin(m_Animator.gameObject, 1, endPos);
                tpos.eventReceiver = this.gameObject;
                tpos.callWhenFinished = "OnTweenEnd";
            }
        }
    }
    void OnTweenEnd(UITweener t)
    {
        DestoryMe();
    }
	
	void LateUpdate () {
	}
    void PositionUpdate()
    {
        if (Time.time - start_time < m_LifeTime && !IsStay)
        {
            Vector3 vPos = m_Pos;
            vPos.y = m_Pos.y + m_SpeedY * (Time.time - start_time);
            m_tr.position = vPos;
        }
    }
}

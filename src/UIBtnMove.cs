/*
 * Shows and hides a popup panel (m_Me) that slides out from this button. A click tweens the panel
 * 100 units below the button and scales it to full size. It also sizes the background to fit the
 * grid's active children. A second click, the hero starting to move, a hide-all event or any frame
 * being shown tweens the panel back and deactivates it. Opening one button first closes any button
 * listed in m_Other that is out. m_In is true while the panel is hidden. m_Asyn is false while a
 * tween runs, so Update only pins the hidden panel to the button when nothing is moving it.
 */
using UnityEngine;

public class UIBtnMove : MonoBehaviour {
	public UIBtnMove[] m_Other;
	public GameObject m_Me;
	public UISprite sp_Bk;
	public UISprite sp_h;
    public UIGridInverse tb;
    private bool m_In = true;
    public float outScale = 1.4f;
    private Vector3 offset = new Vector3(0, -100,0);
    public float xSize = 30;
    public float ySize = 80;
    private bool m_Asyn = true;
	void Awake()
	{
        // Starts hidden: the panel is deactivated, at zero scale, on the button.
        OnTweenEnd(null);
		Hero.OnStartMove += Go_In;
		sp_h.enabled=false;
        GlobalTools.onHideUIAll += Go_In;
        GlobalTools.Instance.onShowUI += OnShowUI;
        m_Asyn = true;
    }
	
	void Update () {
        if (m_In && m_Me.transform.hasChanged && m_Asyn && m_Me.transform.position != gameObject.transform.position)
        {
            m_Me.transform.position = gameObject.transform.position;
        }
        
    }
    public void Go_In()
    {
        if (m_In)
            return;
        m_Asyn = false;
        sp_h.enabled=false;
        if (gameObject.activeInHierarchy)
        {
            // Moves the panel onto the button only to read the matching local position, then
            // restores it, so the tween target is in the local space TweenPosition works in.
            Vector3 old = m_Me.transform.position;
            m_Me.transform.position = gameObject.transform.position;
            Vector3 v = m_Me.transform.localPosition;
            m_Me.transform.position = old;
            TweenPosition p = TweenPosition.Begin(m_Me, 0.2f, v);
            TweenScale.Begin(m_Me, 0.2f, Vector3.zero);
            p.eventReceiver = gameObject;
            p.callWhenFinished = "OnTweenEnd";
        }
        else
        {
            // A tween does not run on an inactive object, so the end callback is called directly
            // to finish hiding.
            OnTweenEnd(null);
        }

       
        m_In = true;
	}
	void OnTweenEnd(UITweener t)
	{
        m_Me.transform.position = gameObject.transform.position;
        m_Me.transform.localScale = Vector3.zero;
        m_Me.SetActive(false);
        NGUITools.ZeroTsPos(tb.transform);
        m_Asyn = true;
    }
    void OnDestroy()
    {
		Hero.OnStartMove -= Go_In;
        GlobalTools.onHideUIAll -= Go_In;
        GlobalTools.Instance.onShowUI -= OnShowUI;
    }
    void OnShowUI(ID_FRAME id)
    {
        Go_In();
    }
	
	public void Go_Out()
    {
        m_Me.SetActive(true);
        tb.Reposition();
        int num = 0;
        Transform t=null;
        m_Asyn = false;
        for (int i = 0; i < tb.transform.childCount; i++)
        {
            if (tb.transform.GetChild(i).gameObject.activeSelf)
            {
                num++;
                t = tb.transform.GetChild(i);
            }
        }
        if (num <= 0)
        {
            m_Me.SetActive(false);
            return;
        }
        // t is the last active child. Example: x = -120 with xSize 30 gives a background 180 wide
        // and ySize tall.
        float x = t.localPosition.x;
        sp_Bk.transform.localScale = new Vector3(Mathf.Abs(x) + xSize*2, ySize, 0);
        m_Me.transform.position = gameObject.transform.position;
        TweenPosition p= TweenPosition.Begin(m_Me, 0.2f, m_Me.transform.localPosition + offset);
        TweenScale.Begin(m_Me, 0.2f, Vector3.one);
        BoxCollider2D bx = sp_Bk.gameObject.GetComponent<BoxCollider2D>();
		Vector3 a = bx.center;
		// Shifts the collider centre left by half the background width, to -90 in the example
		// above.
		a.x = -sp_Bk.transform.localScale.x / 2;
		bx.center = a;
        m_In = false;
		sp_h.enabled=!m_In;
    }
    void OnClick()
    {
        if (m_In)
        {
            foreach (UIBtnMove b in m_Other)
            {
                if (!b.m_In)
                    b.Go_In();
            }
            Go_Out();
        }
        else
        {
            Go_In();
        }
    }
}

/*
 * Turns a horizontal drag into a page change on the assigned MailFrame, at most once per
 * m_DragTime seconds. A left drag calls NextPage and a right drag calls LastPage. Awake stores the
 * instance in the static field my.
 */
using UnityEngine;


public class BuyOffsetControl : MonoBehaviour {

    public static BuyOffsetControl my = null;

    void Awake()
    {
        my = this;
    }

    public MailFrame m_mf = null;

    float lastTime = 0;
    public float m_DragTime = 0.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDrag(Vector2 delta)
    {
        if (Time.time - lastTime<m_DragTime)
        {
            return;
        }

        lastTime = Time.time;

        if (delta.x < 0)
        {
            m_mf.NextPage();
        }
            

        if (delta.x > 0)
        {
            m_mf.LastPage();
        }
            
        

    }

}

/*
 * Moving trap bullet driven by the public `start` value: 1 flies, 2 measures the path, and 3
 * spawns copies of m_pref along it. While flying, it moves along -right at `speed` until `dist` is
 * used up, then records the end point. Spawning then places one copy per frame, spaced fRadius * 2
 * apart along the path.
 */
using UnityEngine;

public class TrapBullet : MonoBehaviour
{
    public float speed = 10;
    public float fRadius = 2;

    public float dist = 20;
    private float m_CurDist;

    private Vector3 forw;
    private Transform tr;

    public int start = 0;
    public float startY;
    public Vector3 startDir;
    public Transform m_pref;

    private Vector3 m_StartPos;
    private Vector3 m_EndPos;

    #region public virtual
    private float step;
    private float finalDis;
    private int finalNum = 0;
    private int nCurNum = 0;

    // Use this for initialization
    void Start()
    {

        tr = transform;
        m_CurDist = dist;
        // The path starts where the object is when Start runs, not when `start` is set to 1.
        m_StartPos = tr.position;
    }

    void Update()
    {
        if (2 == start)
        {
            finalDis = Vector3.Distance(m_StartPos, m_EndPos);
            forw = (m_EndPos - m_StartPos).normalized;
            // Example: a path of 20 with fRadius 2 gives a spacing of 4 and finalNum 5. Because
            // the loop runs while nCurNum <= finalNum, six copies spawn, at 4, 8, 12, 16, 20 and
            // 24 from the start.
            finalNum = (int)(finalDis / (fRadius * 2));
            start = 3;
        }
        else if (3 == start && nCurNum <= finalNum)
        {
            // The spawn point moves along the direction of flight.
            m_StartPos = m_StartPos + forw * (this.fRadius * 2);
            Instantiate(m_pref, m_StartPos, Quaternion.identity);
            ++nCurNum;
        }
        else if (1 == start)
        {
            UpdatePosition();
            // The remaining distance counts down by the distance moved this frame; once it drops
            // below zero, the current position becomes the end point.
            m_CurDist -= speed * Time.deltaTime;
            if (m_CurDist < 0)
            {
                m_EndPos = tr.position;
                start = 2;
            }
        }
    }
    #endregion public virtual

    void UpdatePosition()
    {
        // The direction is read from the transform every frame, so turning the object during
        // flight changes its course.
        forw = -tr.right;
        tr.position += forw * speed * Time.deltaTime;
    }

    void DestroySelf()
    {
        Destroy(gameObject);
    }

    public void OnTriggerEnter(Collider other)
    {
        UTools.__LogInfo("sdfsdfsdfsdf");
    }
}

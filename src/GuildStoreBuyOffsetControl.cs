/*
 * Turns horizontal drags into page changes on a GuildStoreFrame, at most one every m_DragTime
 * seconds: dragging left calls NextPage, dragging right calls LastPage.
 */
using UnityEngine;

public class GuildStoreBuyOffsetControl : MonoBehaviour
{
    public static GuildStoreBuyOffsetControl my = null;

    public GuildStoreFrame m_mf;


    float lastTime = 0;
    public float m_DragTime = 0.5f;

    void Awake()
    {
        my = this;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void OnDrag(Vector2 delta)
    {
        // With the default 0.5, drag events within half a second of the last accepted one are
        // dropped.
        if (Time.time - lastTime < m_DragTime)
        {
            return;
        }
        lastTime = Time.time;
        if (delta.x < 0)        // 向左拖动
        {
            m_mf.NextPage();
        }

        if (delta.x > 0)        // 向右拖动
        {
            m_mf.LastPage();
        }
    }
}

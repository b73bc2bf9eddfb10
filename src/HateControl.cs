/*
 * Tracks threat for each target of a monster, decays it over time and picks the current target
 * from it. AddHateByDmg and AddHateBySee add entries. Update decays and prunes them, sends
 * m_MsgWhenClear when the list empties and, after damage, may send m_MsgWhenChange with the new
 * top target to m_MsgToReceive.
 */
using UnityEngine;
using System.Collections.Generic;

public class HateInfo
{
    public float m_hate = 0.0f;
    /// <summary>
    /// Absolute game time of the next decay step; damage pushes it to two seconds ahead.
    /// </summary>
    public float m_dectime = 0.0f;
    public GameObject m_target = null;
}

public class HateControl : MonoBehaviour
{
    public GameObject m_MsgToReceive;
    public string m_MsgWhenClear = "OnHateClear";
    public string m_MsgWhenChange = "OnHateChange";

    /// <summary>
    /// Scratch counters shared by the loops in Update.
    /// </summary>
    private int tmpi = 0;
    private int tmph = 0;
    private List<HateInfo> m_HateList = new List<HateInfo>();

    private int m_HateCount = 0;
    private int m_preCount = 0;

    private GameObject m_CurTarget;
    private bool m_bCalTarget = false;

    // Use this for initialization
    void Start()
    {
        m_preCount = 0;
        m_HateCount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        m_preCount = m_HateCount;
        tmpi = m_HateList.Count - 1;
        // Walking backwards lets entries be removed without skipping the next one.
        while (tmpi >= 0)
        {
            if (Time.time >= m_HateList[tmpi].m_dectime)
            {
                // Each step removes 5% of the hate, truncated to an int, with a minimum of 20:
                // 1000 loses 50, while 300 loses 20 because 15 is raised to the minimum.
                tmph = (int)(m_HateList[tmpi].m_hate * 0.05f);
                if (tmph < 20)
                {
                    tmph = 20;
                }
                m_HateList[tmpi].m_hate -= tmph;
                // Adds one second to the stored time, so decay repeats once per second until new
                // damage resets the timer.
                m_HateList[tmpi].m_dectime++;
            }
            if (m_HateList[tmpi].m_hate <= 0.0f)
            {
                m_HateList.Remove(m_HateList[tmpi]);
            }

            tmpi--;
        }

        m_HateCount = m_HateList.Count;
        // Fires only on the frame the list goes from non-empty to empty.
        if (m_preCount > 0 && m_HateCount <= 0 && m_MsgToReceive)
        {
            m_MsgToReceive.SendMessage(m_MsgWhenClear, SendMessageOptions.DontRequireReceiver);
        }

        if (m_bCalTarget)
        {
            m_bCalTarget = false;
            float maxhate = 0.0f;
            int maxindex = -1;
            int curindex = -1;
            for (tmpi = 0; tmpi < m_HateList.Count; ++tmpi)
            {
                if (m_HateList[tmpi].m_hate > maxhate)
                {
                    maxhate = m_HateList[tmpi].m_hate;
                    maxindex = tmpi;
                }
                if (m_CurTarget != null && m_HateList[tmpi].m_target == m_CurTarget)
                {
                    curindex = tmpi;
                }
            }
            if (maxindex != -1)
            {
                if (curindex != -1)
                {
                    // Switching needs the top entry to reach 110% of the current target's hate:
                    // against 100, 109 keeps the current target and 110 switches.
                    if (maxindex != curindex && m_HateList[maxindex].m_hate >= m_HateList[curindex].m_hate * 1.1f)
                    {
                        m_MsgToReceive.SendMessage(m_MsgWhenChange, m_HateList[maxindex].m_target, SendMessageOptions.DontRequireReceiver);
                        m_CurTarget = m_HateList[maxindex].m_target;
                    }
                }
                else
                {
                    // If the current target has no entry, the top entry is taken at once.
                    m_MsgToReceive.SendMessage(m_MsgWhenChange, m_HateList[maxindex].m_target, SendMessageOptions.DontRequireReceiver);
                    m_CurTarget = m_HateList[maxindex].m_target;
                }
            }
        }
    }

    void OnEnable()
    {
        m_HateList.Clear();
        m_preCount = 0;
        m_HateCount = 0;
    }

    public void AddHateBySee(GameObject target)
    {
        // Sight only seeds an empty list; its 40 hate drops to 20 two seconds later, and the entry
        // is removed one second after that.
        if (m_HateList.Count > 0)
        {
            return;
        }

        HateInfo info = new HateInfo();
        info.m_target = target;
        info.m_hate = 40.0f;
        info.m_dectime = Time.time + 2.0f;
        m_HateList.Add(info);

        m_CurTarget = target;
    }

    public void AddHateByDmg(GameObject target, float val)
    {
        m_bCalTarget = true;

        if (val < 0)
        {
            // Negative damage counts by its size, and all damage is doubled, so 30 adds 60.
            val = Mathf.Abs(val);
        }
        foreach (HateInfo tmp in m_HateList)
        {
            if (tmp.m_target == target)
            {
                tmp.m_hate += val * 2.0f;
                tmp.m_dectime = Time.time + 2.0f;
                return;
            }
        }
        HateInfo info = new HateInfo();
        info.m_target = target;
        info.m_hate = val * 2.0f;
        info.m_dectime = Time.time + 2.0f;
        m_HateList.Add(info);
    }

    public int GetHateCount()
    {
        return m_HateList.Count;
    }
}

/*
 * Keeps two FIFO queues of Photon data, one of received EventData and one of RaiseEventData, each
 * locked on its own queue object so threads can add and remove concurrently. The dequeue methods
 * return null through the out parameter when a queue is empty instead of throwing. PlatEnRaiseData
 * drops items that CheckNeedToSend rejects for the current copy type, while PlatEnRaiseData_Ex
 * enqueues without that check.
 */
using ExitGames.Client.Photon;
using System.Collections.Generic;
using System.Threading;

public class PlatEventDataQueue
{
    public static readonly PlatEventDataQueue Instance = new PlatEventDataQueue();
    private Queue<EventData> m_DataQueue = new Queue<EventData>();
    private Queue<RaiseEventData> m_RaiseDataQueue = new Queue<RaiseEventData>();

    public void PlatEnEventData(EventData ed)
    {
        Monitor.Enter(m_DataQueue);
        m_DataQueue.Enqueue(ed);
        Monitor.Exit(m_DataQueue);
    }
    /// <summary>
    /// An empty queue yields null, so callers can poll without checking the count first.
    /// </summary>
    public void PlatDeEventData(out EventData outdata)
    {
        EventData red = null;
        try
        {
            Monitor.Enter(m_DataQueue);
            if (m_DataQueue.Count > 0)
            {
                red = (EventData)m_DataQueue.Dequeue();
            }
        }
        finally
        {
            Monitor.Exit(m_DataQueue);
        }
        outdata = red;
    }
    public int GetPlatEventCount()
    {
        int result;
        Monitor.Enter(m_DataQueue);
        result = m_DataQueue.Count;
        Monitor.Exit(m_DataQueue);
        return result;
    }
    public void ClearPlatEventData()
    {
        Monitor.Enter(m_DataQueue);
        m_DataQueue.Clear();
        Monitor.Exit(m_DataQueue);
    }
    public void PlatEnRaiseData(RaiseEventData red)
    {
        // Filtered on the current copy type and the event ID; rejected items are dropped without
        // notice.
        bool flag = GlobalTools.Instance.CheckNeedToSend((SCENETYPE)(byte)CopyManager.MyCopyManager.m_nCurrentCopyType, red.ID, true);
        if (flag)
        {
            Monitor.Enter(m_RaiseDataQueue);
            m_RaiseDataQueue.Enqueue(red);
            Monitor.Exit(m_RaiseDataQueue);
        }
    }
    public void PlatEnRaiseData_Ex(RaiseEventData red)
    {
        Monitor.Enter(m_RaiseDataQueue);
        m_RaiseDataQueue.Enqueue(red);
        Monitor.Exit(m_RaiseDataQueue);
    }
    public void PlatDeRaiseData(out RaiseEventData outdata)
    {
        RaiseEventData red = null;
        Monitor.Enter(m_RaiseDataQueue);
        try
        {
            if (m_RaiseDataQueue.Count > 0)
            {
                red = m_RaiseDataQueue.Dequeue();
            }
        }
        finally
        {
            Monitor.Exit(m_RaiseDataQueue);
        }
        outdata = red;
    }
    /// <summary>
    /// The count is a snapshot; another thread can change the queue before the caller acts on it.
    /// </summary>
    public int GetPlatRaiseCount()
    {
        int result;
        Monitor.Enter(m_RaiseDataQueue);
        result = m_RaiseDataQueue.Count;
        Monitor.Exit(m_RaiseDataQueue);
        return result;
    }
}

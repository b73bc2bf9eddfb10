/*
 * Two FIFO queues, each guarded by a monitor and shared through one static instance: one for
 * received EventData and one for outgoing RaiseEventData. Any thread may enqueue.
 * AccountPeer.Update takes one RaiseEventData per pass through DeRaiseData and sends it.
 * EnRaiseData first asks GlobalTools whether the event should be sent for the current copy scene
 * type and silently drops it if not. EnRaiseData_Ex enqueues without that check.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.Lite;

/// <summary>
/// One outgoing event: its byte code, a fresh Hashtable payload to fill before enqueueing, and the
/// receiver group.
/// </summary>
public class RaiseEventData
{
    /////////////////////////////////////////////////////////
    public RaiseEventData(byte rID, [Optional, DefaultParameterValue(ReceiverGroup.Others)]ReceiverGroup groupType)
    {
        ID = rID;
        HashData = new Hashtable();
        // The Optional and DefaultParameterValue attributes make Others the group when the caller
        // omits it.
        sendGroup = groupType;
    }
    /////////////////////////////////////////////////////////
    public byte ID { get; set; }//注意，接收端，只做一个字节的判断，ID的取值范围为0-255,其他位舍弃..
    public Hashtable HashData { get; set; }
    public bool bReliable = true;
    public ReceiverGroup sendGroup { get; set; }
    /////////////////////////////////////////////////////////
}
public class EventDataQueue
{
    private Queue<EventData> m_DataQueue = new Queue<EventData>();
    private Queue<RaiseEventData> m_RaiseDataQueue = new Queue<RaiseEventData>();
    ////////////////////////////////////////////////////////////////////////////
    public static readonly EventDataQueue Instance = new EventDataQueue();
    ////////////////////////////////////////////////////////////////////////////
    public void EnEventData(EventData ed)
    {
        Monitor.Enter(m_DataQueue);
        m_DataQueue.Enqueue(ed);
        Monitor.Exit(m_DataQueue);
    }


    /// <summary>
    /// Gives null when the queue is empty instead of throwing; the finally block releases the
    /// monitor on every path.
    /// </summary>
    public void DeEventData(out EventData outdata)
    {
        EventData data = null;

        try
        {
            Monitor.Enter(m_DataQueue);
            if (m_DataQueue.Count > 0)
            {
                data = m_DataQueue.Dequeue();
            }
        }
        finally
        {
            Monitor.Exit(m_DataQueue);
        }
        outdata = data;
    }

    public int GetEventCount()
    {
        int nCount = 0;
        Monitor.Enter(m_DataQueue);
        nCount = m_DataQueue.Count;
        Monitor.Exit(m_DataQueue);
        return nCount;
    }

    public void ClearEventData()
    {
        Monitor.Enter(m_DataQueue);
        m_DataQueue.Clear();
        Monitor.Exit(m_DataQueue);
    }

    public void EnRaiseData(RaiseEventData red)
    {
        // The scene type comes from CopyManager's current copy type cast through byte; the event
        // is kept only if CheckNeedToSend allows it.
        bool bNeedTosend = GlobalTools.Instance.CheckNeedToSend((SCENETYPE)(byte)CopyManager.MyCopyManager.m_nCurrentCopyType, red.ID, true);
        if (bNeedTosend)
        {
            Monitor.Enter(m_RaiseDataQueue);
            m_RaiseDataQueue.Enqueue(red);
            Monitor.Exit(m_RaiseDataQueue);
        }
    }
    /// <summary>
    /// Returns false for the six listed ids and true for all others.
    /// </summary>
    public bool CheckNeedReliable(int id)
    {
        switch (id)
        {
            case 182:
            case 183:
            case 101:
            case 112:
            case 130:
            case 221:
                return false;

            default:
                return true;

        }
    }

    public void EnRaiseData_Ex(RaiseEventData red)
    {
        Monitor.Enter(m_RaiseDataQueue);
        m_RaiseDataQueue.Enqueue(red);
        Monitor.Exit(m_RaiseDataQueue);
    }

    /// <summary>
    /// Does not block: outdata is null when nothing is queued, which AccountPeer.Update treats as
    /// nothing to send.
    /// </summary>
    public void DeRaiseData(out RaiseEventData outdata)
    {
        RaiseEventData data = null;
        Monitor.Enter(m_RaiseDataQueue);
        try
        {
            if (m_RaiseDataQueue.Count > 0)
            {
                data = m_RaiseDataQueue.Dequeue();
            }
        }
        finally
        {
            Monitor.Exit(m_RaiseDataQueue);
        }

        outdata = data;
    }

    /// <summary>
    /// Only a snapshot; another thread may change the count as soon as the lock is released.
    /// </summary>
    public int GetRaiseCount()
    {
        int nCount = 0;
        Monitor.Enter(m_RaiseDataQueue);
        nCount = m_RaiseDataQueue.Count;      
        Monitor.Exit(m_RaiseDataQueue);

        return nCount;
    }
}

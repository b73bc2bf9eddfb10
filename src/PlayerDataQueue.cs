/*
 * Holds a shared queue of Player objects behind the single Instance; every operation runs between
 * Game.EnterMutex and RealseMutex.
 */
using System.Collections;
using System.Collections.Generic;

public class PlayerDataQueue
{
    public static readonly PlayerDataQueue Instance = new PlayerDataQueue();


    private Queue<Player> m_DataQueue = new Queue<Player>();

    public void EnPlayerData(Player pl)
    {
        Game.EnterMutex();
        m_DataQueue.Enqueue(pl);
        Game.RealseMutex();
    }


    public void DePlayerData(out Player outdata)
    {
        // Yields null when the queue is empty, so callers must check outdata.
        Player pResultData = null;

        Game.EnterMutex();
        if (m_DataQueue.Count > 0)
        {
            pResultData = m_DataQueue.Dequeue();
        }
        Game.RealseMutex();

        outdata = pResultData;
    }


    //清空事件列表
    public void ClearEventData()
    {
        Game.EnterMutex();
        m_DataQueue.Clear();
        Game.RealseMutex();
    }
}

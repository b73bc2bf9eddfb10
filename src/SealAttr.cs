/*
 * Tracks a seal's refining slots: three slots, each with a maximum and a current value that start
 * at -1, and an opened-slot count that starts at 1.
 */
using System;

[System.Serializable]
public class SealAttr
{
    /// <summary>
    /// 不改动
    /// </summary>
    public const int m_nMAXSLOT = 3;
    /// <summary>
    /// 不改动
    /// </summary>
    public const int m_nNEEDGEM = 20;

    /// <summary>
    /// 领取属性的范围 
    /// 每项属性独立存储，客户端来计算最小值，传服务器
    /// </summary>
    public int[] m_nMax;

    /// <summary>
    /// 计算值
    /// </summary>
    public int[] m_nThisMin;

    /// <summary>
    /// 已开启精炼位的位置
    /// </summary>
    private int m_nOpenedSlot = 1;

    public SealAttr()
    {
        m_nMax = new int[m_nMAXSLOT];

        m_nMax[0] = -1;
        m_nMax[1] = -1;
        m_nMax[2] = -1;

        m_nThisMin = new int[m_nMAXSLOT];

        m_nThisMin[0] = -1;
        m_nThisMin[1] = -1;
        m_nThisMin[2] = -1;
    }

    public int m_OpenedSlot
    {
        get
        {
            return m_nOpenedSlot;
        }
        set
        {
            m_nOpenedSlot = value;
        }
    }
    /// <summary>
    /// Returns the same array as m_nMax, so writes through it change m_nMax.
    /// </summary>
    public int[] m_nThisMax
    {
        get
        {
            return m_nMax;
        }
    }
    //开启插槽实现
    public bool OpenSealSlot(int nIndex)
    {

        // Slots only open forward: nIndex must exceed the current count, and 20 gems are needed.
        // With count 1, OpenSealSlot(2) and 35 gems leave count 2 and 15 gems.
        if (m_nOpenedSlot >= nIndex)
        {
            return false;
        }



        if (Hero.MyHero.Gem < m_nNEEDGEM)
        {
            return false;
        }
        m_nOpenedSlot = nIndex;
        Hero.MyHero.Gem -= m_nNEEDGEM;
        return true;
    }

}

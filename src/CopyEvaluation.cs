/*
 * Holds one copy run's evaluation state: start and end times, kill, potion and attack tallies, top
 * damage, star count and whether the boss died. Assigning the start time raises the
 * UI_COPYBEGINTIME event. The remaining-time property combines that start time with a limit chosen
 * from the current copy's settings in CopyManager. InitEvaluation resets every value and runs once
 * from the constructor.
 */
using UnityEngine;
public class CopyEvaluation
{
    private float mfBeginTime;
    public float m_fBeginTime
    {
        get { return mfBeginTime; }
        set
        {
            // Every assignment raises the UI event with an empty argument array, including the
            // zero reset in InitEvaluation.
            mfBeginTime = value;
            object[] objVet = new object[0];
            Game.Instance.AddNewEvent(GameETypes.UI_COPYBEGINTIME, objVet);
        }
    }
    public float m_fEndTime;
    public float m_fLimitTime
    {
        get
        {
            // Later checks override earlier ones, so the last matching rule sets the limit; if
            // none match, the limit stays 0.
            float fLimitTime = 0.0f;
            
            if (CopyManager.MyCopyManager.m_nCurrentCopyID > 0 && CopyConfig.dic.ContainsKey(CopyManager.MyCopyManager.m_nCurrentCopyID))
            {
                fLimitTime = CopyConfig.dic[CopyManager.MyCopyManager.m_nCurrentCopyID].m_fLimitTime;
            }
            if(CopyManager.MyCopyManager.m_nCurrentCopyCompleteType == CopyCompleteTypes.SURVIVAL)
                fLimitTime = CopyConfig.dic[CopyManager.MyCopyManager.m_nCurrentCopyID].m_nCompleteCoefficient;

            if (CopyManager.MyCopyManager.m_nCurrentCopyType == 10)
            {
                fLimitTime = GuildManager.Instance.m_nBossEndLeftSecond;
                }

            if (CopyManager.MyCopyManager.m_nCurrentCopyType == 12)
            {
                fLimitTime = GuildManager.Instance.huntingMonsterLeftSeconds;
            }

            if (CopyManager.MyCopyManager.m_nCurrentCopyCompleteType == CopyCompleteTypes.DIJING)
                fLimitTime = CopyManager.MyCopyManager.dijingLeftTime;
            // Example: start 100, limit 60 and Time.time 130 give 30; at Time.time 170 the result
            // of -10 is clamped to 0.
            float leftTime = this.mfBeginTime + fLimitTime - Time.time;
            return leftTime >= 0 ? leftTime : 0;
        }
    }

    public bool m_bBossKilled;

    protected int m_nMaxKillNum;

    protected int[] m_nKillNum = new int[1];
    protected int[] m_nPotion = new int[1];
    protected int m_nCountAttack;
    protected int m_nTempCountAttack;
    protected int m_nMaxDamage;
    public int m_nStar;

    public CopyEvaluation()
    {
        InitEvaluation();
    }

    /// <summary>
    /// Assigns m_fBeginTime through its property, so each reset also raises the UI event; it also
    /// zeroes Hero.MyHero.killGoldGeBuLinNum.
    /// </summary>
    public void InitEvaluation()
    {
        m_fBeginTime = 0.0f;
        m_fEndTime = 0.0f;
        m_nKillNum = new int[1];
        m_nKillNum[0] = 0;
        m_nMaxKillNum = 0;
        Hero.MyHero.killGoldGeBuLinNum = 0;
        m_nPotion = new int[1];
        m_nPotion[0] = 0;
        m_nCountAttack = 0;
        m_nTempCountAttack = 0;
        m_nMaxDamage = 0;
        m_bBossKilled = false;
        m_nStar = 0;
    }

    public int CopyTime
    {
        get
        {
            // The cast truncates, so a start of 10.2 and an end of 15.9 give 5 whole seconds.
            return (int)(this.m_fEndTime - m_fBeginTime);
        }
    }

    public int CopyKillNum
    {
        get
        {
            return m_nKillNum[0];
        }
        set
        {
            // The setter swaps in a fresh one-element array instead of writing into the old one.
            m_nKillNum = new int[1];
            m_nKillNum[0] = value;
        }
    }

    public int CopyMaxKillNum
    {
        get { return m_nMaxKillNum; }
        set
        {
            m_nMaxKillNum = value;
        }
    }

    public int Potion
    {
        get
        {
            return m_nPotion[0];
        }
        set
        {
            m_nPotion = new int[1];
            m_nPotion[0] = value;
        }
    }

    public int CountAttack
    {
        get
        {
            return m_nCountAttack;
        }
        set
        {
            m_nCountAttack = value;
        }
    }

    public int TempCountAttack
    {
        get
        {
            return m_nTempCountAttack;
        }
        set
        {
            m_nTempCountAttack = value;
        }
    }

    public int MaxDamage
    {
        get
        {
            return m_nMaxDamage;
        }
        set
        {
            m_nMaxDamage = value;
        }
    }
}

/*
 * Holds one player's data for player-versus-player lists and derives a decaying cooldown, a
 * robbery-chance label relative to the local hero's level, and an icon sprite name.
 */
using UnityEngine;

public class PKPlayerInfo
{
    public long m_nPlayerID;
    public string m_PlayerName = string.Empty;
    public float m_nAvoidTime;
    public int m_nFightPower;
    public int m_nPlayerType;
    public int m_nPlayerLevel;
    public int m_nSex;
    public int m_nRank;
    public int m_nContinueWinning;
    public GuardType status;

    //规避CD
    public float mAvoidTime
    {
        get
        {
            // Each read subtracts this frame's deltaTime, so the countdown advances only when
            // read, twice if read twice; it stops at zero.
            m_nAvoidTime -= Time.deltaTime;
            if (m_nAvoidTime < 0.0f)
                m_nAvoidTime = 0.0f;
            return m_nAvoidTime;
        }
    }

    //抢劫机会系数
    public string GetRobChance()
    {
        // Starts at 0.5, shifts 0.01 per level above or below the local hero, clamped to 0.2–0.8;
        // twenty levels above gives 0.7, MoreChance.
        float samePercent = 0.5f + (float)((m_nPlayerLevel - Hero.MyHero.Level) * 1) / 100;
        if (samePercent < 0.2f)
            samePercent = 0.2f;
        if (samePercent > 0.8f)
            samePercent = 0.8f;

        if (samePercent >= 0.2f && samePercent <= 0.4f)
        {
            return "LittleChance";
        }
        else if (samePercent > 0.4f && samePercent < 0.6f)
        {
            return "NormalChance";
        }
        else if (samePercent >= 0.6f && samePercent <= 0.8f)
        {
            return "MoreChance";
        }
        return null;
    }

    //图标
    public string m_PlayerIcon
    {
        get
        {
            string spriteName = null;
            switch (m_nPlayerType)
            {
                case (int)EHeroType.Warrior:
                    spriteName = "warrior";
                    break;
                case (int)EHeroType.Hunter:
                    spriteName = "ranger";
                    break;
                case (int)EHeroType.Wizard:
                    spriteName = "mage";
                    break;
                default: spriteName = "warrior";
                    break;
            }
            // Sex 0 picks the boy sprite, any other value girl; unknown types fall back to
            // warrior.
            if (m_nSex == 0)
            {
                spriteName += "_boy";
            }
            else
            {
                spriteName += "_girl";
            }
            return spriteName;
        }
    }
}

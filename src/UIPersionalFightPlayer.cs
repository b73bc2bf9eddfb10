/*
 * Shows one floor entry of a ranked challenge. Assigning Info writes the fight time, or "--" when
 * it is not positive, and sets the reward button's gray state and label. Clicking the entry asks
 * ArenaManager to challenge slot index. The Obtain button claims the reward for floor m_Floor - 1.
 */
using UnityEngine;

public class UIPersionalFightPlayer : MonoBehaviour
{
    public UILocalize loc_FightTime;
    public UIEventListener btn_Obtain;

    /// <summary>
    /// Counted from 1, since the claim request sends m_Floor - 1.
    /// </summary>
    public int m_Floor;

    public UIWegitSave ws;

    public UILocalize loc_text;
    RankFloorInfo m_Info;

    /// <summary>
    /// 挑战地址
    /// </summary>
    public int index;
    /// <summary>
    /// index is cast to byte, so values above 255 wrap.
    /// </summary>
    void OnClick()
    {
        ArenaManager.MyArenaManager.ApplyStartRankChallenge((byte)index);
    }

    public RankFloorInfo Info
    {
        set
        {
            m_Info = value;
            if (m_Info.m_nTime > 0)
            {
                loc_FightTime.RepacleText = new[] { "" + m_Info.m_nTime };
            }
            else
            {
                loc_FightTime.RepacleText = new[] { "--" };
            }
            loc_FightTime.Key = "PersionalFightTime";

            // Only Gift_CanGet un-grays the button; Gift_None and Gift_Got both gray it, and the
            // label differs only for Gift_Got.
            switch (value.m_Gift)
            {
                case GiftStatus.Gift_CanGet:
                    ws.Gray = false;
                    loc_text.Key = "Obtain";
                    break;
                case GiftStatus.Gift_None:
                    ws.Gray = true;
                    loc_text.Key = "Obtain";
                    break;
                case GiftStatus.Gift_Got:
                    ws.Gray = true;
                    loc_text.Key = "Obtained";
                    break;
            }
        }
    }



    // Use this for initialization
    void Start()
    {
        btn_Obtain.onClick += delegate(GameObject go)
        {
            ArenaManager.MyArenaManager.ApplyGetChallengeGift(0, (byte)(m_Floor - 1));
        };
    }
}

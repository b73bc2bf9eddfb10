/*
 * One entry in the guild boss reward list. It shows either a roll button or the player's own roll
 * score for a GuildBossGift, along with the top roller's name and score. Clicking the button asks
 * GuildManager to roll for this entry's index. Clicking the icon opens the bag-content frame
 * filled with the gift's items. Start runs RefreshItem once, so callers must run it again after
 * changing m_GuildBossGift.
 */
using UnityEngine;

public class GuildBossItem : MonoBehaviour
{
    /// <summary>
    /// Index passed to GuildManager.ApplyRollPoint to pick which gift this entry rolls for.
    /// </summary>
    public int m_Index;
    public UIEventListener btn_Lottery;
    public UIEventListener Icon;
    public UILabel lb_MySocre;
    public UILabel lb_playerName;
    public UILabel lb_Socre;
    public GuildBossGift m_GuildBossGift;

    void Start()
    {
        btn_Lottery.onClick += OnLottery;
        Icon.onClick += OnShowToolTip;
        RefreshItem();
    }

    void OnShowToolTip(GameObject go)
    {
        // Only a value above -1 in m_Self_CallRoll opens the item list; otherwise the
        // 'NotKillGuildBoss' floating text is shown.
        if (GuildManager.Instance.m_Self_CallRoll > -1)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BAG_CONTENT_FRAME, OnShowBag, false);
        }
        else 
        {
            UIFontEffectManager.AddFontEffect("NotKillGuildBoss", null, true, 3.0f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
        }
    }

    void OnShowBag()
    {
        BagContentFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_BAG_CONTENT_FRAME) as BagContentFrame;
        // With no gift assigned, the frame still receives a non-null, empty item list.
        System.Collections.Generic.List<InvGameItem> items = m_GuildBossGift != null ? m_GuildBossGift.GetGiftItem() : new System.Collections.Generic.List<InvGameItem>();
        frame.Set(items, null);
    }

    void OnLottery(GameObject obj)
    {
        // A zero m_MyPoint means no roll yet, so only then is a roll requested; a missing gift or
        // an existing score shows the 'NotParticipateGuildBoss' text instead.
        if (m_GuildBossGift != null && m_GuildBossGift.m_MyPoint == 0)
        {
            GuildManager.Instance.ApplyRollPoint(m_Index);
        }
        else 
        {
            UIFontEffectManager.AddFontEffect("NotParticipateGuildBoss", null, true, 3.0f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
        }
    }

    public void RefreshItem()
    {
        if (m_GuildBossGift != null)
        {
            // Before rolling, the score label is hidden and the button is shown, its collider
            // enabled and its gray removed, undoing SetBtnLotteryState.
            if (m_GuildBossGift.m_MyPoint == 0)
            {
                lb_MySocre.gameObject.SetActive(false);
                btn_Lottery.gameObject.SetActive(true);

                btn_Lottery.collider2D.enabled = true;
                NGUITools.GrayGameObject(btn_Lottery.gameObject,false);

            }
            else 
            {
                btn_Lottery.gameObject.SetActive(false);
                lb_MySocre.gameObject.SetActive(true);
                lb_MySocre.text = string.Format(Localization.Localize("MyScore"), m_GuildBossGift.m_MyPoint.ToString());
            }

            // An empty top-roller name means nobody has rolled, so the highest score reads '--';
            // in that branch the name label keeps whatever visibility it already had.
            if (m_GuildBossGift.m_PlayerName != string.Empty)
            {
                lb_playerName.gameObject.SetActive(true);
                lb_playerName.text = m_GuildBossGift.m_PlayerName;
                lb_Socre.text = string.Format(Localization.Localize("HighestScore"), m_GuildBossGift.m_HighestPoint.ToString());
            }
            else 
            {
                lb_Socre.text = string.Format(Localization.Localize("HighestScore"), "--");
            }

        }
        else
        {
            // Without a gift, the button stays visible but grayed with its collider untouched, so
            // a click still reaches OnLottery, which shows the not-participated text.
            lb_MySocre.gameObject.SetActive(false);
            lb_playerName.gameObject.SetActive(false);
            lb_Socre.text = string.Format(Localization.Localize("HighestScore"), "--"); 
            btn_Lottery.gameObject.SetActive(true);
            NGUITools.GrayGameObject(btn_Lottery.gameObject,true);
        }
    }

    /// <summary>
    /// Only grays the button; visibility and collider are left as they are.
    /// </summary>
    public void SetBtnLotteryState()
    {
        NGUITools.GrayGameObject(btn_Lottery.gameObject, true);
    }
}

/*
 * Holds one player's guild boss chest ranking entry and turns its m_nId into reward items through
 * guildbossrollward's gift ID, returning null when the ID has no entry.
 */
using System.Collections.Generic;

// 联盟Boss 宝箱排行榜数据
public class GuildBossGift
{
    public string  m_PlayerName;
    public int     m_MyPoint;
    public int     m_HighestPoint;     
    public int     m_nId = -1;
    public GuildBossGift(){}

    public List<InvGameItem> GetGiftItem()
    {
        if (guildbossrollward.dic.ContainsKey(this.m_nId))
        {
            int reward = guildbossrollward.dic[this.m_nId].giftid;
            return GiftManager.MyGiftManager.GetItems(reward);
        }
        return null;
    }
}

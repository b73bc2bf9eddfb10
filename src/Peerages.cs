using System.Collections.Generic;

/// <summary>
/// One peerage rank (a PeeragesConfig row): its name, icons, attribute bonus and the four award
/// slots of the title frame. Slot 0 is the attribute bonus, granted with the rank; slots 1 to 3 are
/// gifts of the rank's AwardType, present where the row gives the slot an icon. The states of the
/// slots are the hero's (HeroPeerage.m_nAwards at ID * 4 + slot: 0 none, 1 to take, 2 taken).
/// </summary>
public class Peerages
{
    PeeragesConfig m_Config;
    public ExtraAttr[] m_Attr;

    public Peerages(PeeragesConfig config)
    {
        m_Config = config;
        int[] attrs = { config.Attr1, config.Attr2, config.Attr3, config.Attr4, config.Attr5, config.Attr6,
            config.Attr7, config.Attr8, config.Attr9, config.Attr10, config.Attr11, config.Attr12 };
        int[] nums = { config.Num1, config.Num2, config.Num3, config.Num4, config.Num5, config.Num6,
            config.Num7, config.Num8, config.Num9, config.Num10, config.Num11, config.Num12 };
        List<ExtraAttr> list = new List<ExtraAttr>();
        for (int i = 0; i < attrs.Length; i++)
        {
            if (nums[i] != 0)
            {
                ExtraAttr attr = new ExtraAttr();
                attr.m_Index = (ItemAddAttr)attrs[i];
                attr.m_Attr = nums[i];
                list.Add(attr);
            }
        }
        m_Attr = list.ToArray();
    }

    public int ID
    {
        get { return m_Config.ID; }
    }

    public string Name
    {
        get { return m_Config.Name; }
    }

    /// <summary>
    /// What the rank adds to one attribute.
    /// </summary>
    public int GetAttrData(ItemAddAttr index)
    {
        int value = 0;
        foreach (ExtraAttr attr in m_Attr)
        {
            if (attr.m_Index == index)
            {
                value += attr.m_Attr;
            }
        }
        return value;
    }

    /// <summary>
    /// Slot 0 the rank's main icon, slots 1 to 4 Icon1 to Icon4.
    /// </summary>
    public string GetPeerageIcon(int slot)
    {
        switch (slot)
        {
            case 0: return m_Config.MainIcon;
            case 1: return m_Config.Icon1;
            case 2: return m_Config.Icon2;
            case 3: return m_Config.Icon3;
            case 4: return m_Config.Icon4;
        }
        return null;
    }

    public int GetPeerageAwardType(int slot)
    {
        if (slot == 0)
        {
            return m_Attr.Length > 0 ? 1 : (int)RewardType.REWARD_BACK;
        }
        return string.IsNullOrEmpty(GetPeerageIcon(slot + 1)) ? (int)RewardType.REWARD_BACK : m_Config.AwardType;
    }

    public string GetPeerageGiftDesc(int slot)
    {
        return m_Config.GiftDesc;
    }

    public int GetPeerageAwardStatus(int slot)
    {
        int[] awards = Hero.MyHero.myRoleData.mHeroPeerage.m_nAwards;
        int index = ID * 4 + slot;
        return index >= 0 && index < awards.Length ? awards[index] : 0;
    }

    /// <summary>
    /// Only a slot waiting to be taken is asked for; the gift is the rank's GiftID.
    /// </summary>
    public void GetPeerageAward(int slot)
    {
        if (GetPeerageAwardStatus(slot) != 1)
        {
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther(14, ID * 4 + slot, (int)GiftType.GiftType_Peerage);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }
}

/*
 * Shows one reward item from an arena rank gift list, selected by slot. When MyRankGiftId is -1
 * the list comes from RankChallengeGiftNull(); otherwise it comes from
 * RankChallengeGift(MyRankGiftId). The protected getter also writes the item's m_ItemNum into
 * giftNum, while the public ObservedItem returns the same item without touching the label. Drops
 * are refused and a click shows only a tooltip.
 */
using UnityEngine;

public class UIFightRangeAwardSlot : UIItemSlot
{

    public UILabel giftNum;
    public int slot;
    protected override void Start()
    {
        base.Start();
    }

    public override int GetSlotType()
    {
        return (int)eBagslotType.Bst_Bag;
    }
    
    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        return null;
    }

 
   

    /// <summary>
    /// Each read calls the list method twice, once for the label and once for the return value.
    /// slot must be within the length of the returned list.
    /// </summary>
    protected override InvGameItem observedItem
    {
        get 
        {
            if (ArenaManager.MyArenaManager.MyRankGiftId == -1)
            {
                giftNum.text = ArenaManager.MyArenaManager.RankChallengeGiftNull()[slot].m_ItemNum.ToString();
                return ArenaManager.MyArenaManager.RankChallengeGiftNull()[slot];
            }
            else
            {
                giftNum.text = ArenaManager.MyArenaManager.RankChallengeGift(ArenaManager.MyArenaManager.MyRankGiftId)[slot].m_ItemNum.ToString();
                return ArenaManager.MyArenaManager.RankChallengeGift(ArenaManager.MyArenaManager.MyRankGiftId)[slot];
            }
            
        }
    }
    public override bool IsCanDrop()
    {
        return false;
    }
    /// <summary>
    /// Uses the same selection as observedItem but leaves giftNum alone.
    /// </summary>
    public override InvGameItem ObservedItem
    {
        get
        {
            if (ArenaManager.MyArenaManager.MyRankGiftId == -1)
            {
                return ArenaManager.MyArenaManager.RankChallengeGiftNull()[slot];
            }
            else
            {
                return ArenaManager.MyArenaManager.RankChallengeGift(ArenaManager.MyArenaManager.MyRankGiftId)[slot];
            }
        }
    }
    public override bool IsLock()
    {
        return false;
    }
    /// <summary>
    /// Callback for the bag content frame; it shows the hero list frame again.
    /// </summary>
    void OnHideBag(params object[] args)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_HEROLIST_FRAME, null, false);
    }

    /// <summary>
    /// Passes the bag content frame a gift list chosen by slot, together with OnHideBag as its
    /// callback.
    /// </summary>
    void OnOpenBagFrame()
    {
        BagContentFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_BAG_CONTENT_FRAME) as BagContentFrame;
        frame.Set(ArenaManager.MyArenaManager.RankChallengeGift(slot), new BagContentFrame.CallBack(OnHideBag));
    }

    protected override void OnSingleClick()
    {
        ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, null, null, true, false, false);
    }
   
}

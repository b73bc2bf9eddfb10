/*
 * Slot in the pet training frame that shows the material for one training option of the pet at
 * PetTrainFrame.CurrentPetIndex. The observedItem getter picks the item by slot number and also
 * writes the matching count to invNumTip, so reading it refreshes the label. Slots 1 and 2 take
 * the qualification and proximity items from PetManager; slots 3 to 5 take the pet's class items 0
 * to 2. A click shows a tooltip for the item with no action buttons.
 */
using UnityEngine;

public class UIPetTrainSlot : UIItemSlot
{
    public int slot;
    public UILabel invNumTip;

    protected override void Start ()
    {
        base.Start ();
    }
    
    void OnEnable()
    {
    }
    
    public override int GetSlotType ()
    {
            return (int)(SLOT_TYPE.SLOT_PET_TRAIN);
    }
    
    public override bool IsLock ()
    {
        return false;
    }

        protected override InvGameItem Replace(InvGameItem item, bool drag)
        {
            return null;
        }
       

        public override bool IsCanDrop()
        {
            return true;
        }

        protected override bool IsColorMask()
        {
            return false;
        }

        protected override InvGameItem observedItem
        {
            get {
                // No pet selected (negative index) or an empty pet entry gives no item and leaves
                // invNumTip untouched.
                if (PetTrainFrame.CurrentPetIndex < 0)
                {
                    return null;
                }
                if (Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex] == null)
                {
                    return null;
                }

                switch (slot)
                {
                    case 1:                        
                        if (PetManager.MyPetManager.QualificationItem != null)
                        {
                            // Slot 1 shows only the count held in the pack, with no needed amount.
                            invNumTip.text = PetManager.MyPetManager.QualificationItemNumInPack.ToString();
                        }
                        else
                        {
                            invNumTip.text = string.Empty;
                        }
                        return PetManager.MyPetManager.QualificationItem; 
 
                    case 2:                               
                        if (PetManager.MyPetManager.ProximityItem != null)
                        {
                            // Shown as held/needed, for example 3/5 when 3 proximity items are in
                            // the pack and the pet needs 5.
                            invNumTip.text = PetManager.MyPetManager.ProximityItemNumInPack.ToString() + "/" + Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].m_nProximityNeedItemNum;
                        }
                        else
                        {
                            invNumTip.text = string.Empty;
                        }                      
                        return PetManager.MyPetManager.ProximityItem;
 
                    case 3:                        
                        
                        // The class item index is slot minus 3. PetClassItemInPack's count must
                        // cover that index before PetClassItem or PetClassItemNeedNum is read.
                        if (Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItemInPack.Count >=1
                            && Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItem[0] != null)
                        {
                            invNumTip.text = Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItemInPack[0] + "/" + Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItemNeedNum[0];
                        }
                        else
                        {                   
                            invNumTip.text = string.Empty;
                        }
                        // Returned whenever the pack list has an entry at this index. If
                        // PetClassItem[0] is null, this simply returns null with the label already
                        // cleared.
                        if (Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItemInPack.Count >=1)
                        {
                            return Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItem[0];
                        }
                        break; 
 
                    case 4:                        
                        
                        // Same pattern for the second class item, which needs at least 2 pack
                        // entries. For example, PetClassItemInPack[1] of 4 and
                        // PetClassItemNeedNum[1] of 6 give 4/6.
                        if (Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItemInPack.Count >=2
                            && Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItem[1] != null)
                        {
                            invNumTip.text = Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItemInPack[1] + "/" + Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItemNeedNum[1];
                        }
                        else
                        {                            
                            invNumTip.text = string.Empty;
                        }
                        if (Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItemInPack.Count >=2)
                        {
                            return Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItem[1];
                        }
                        break;
 
                    case 5:                        
                        
                        // Third class item, which needs at least 3 entries.
                        if (Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItemInPack.Count >=3
                            && Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItem[2] != null)
                        {
                            invNumTip.text = Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItemInPack[2] + "/" + Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItemNeedNum[2];
                        }
                        else
                        {                            
                            invNumTip.text = string.Empty;
                        }
                        if (Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItemInPack.Count >=3)
                        {
                            return Hero.MyHero.myRoleData.m_Pets[PetTrainFrame.CurrentPetIndex].PetClassItem[2];
                        }
                        break;
                }
                // Any slot number outside 1 to 5 falls through to null without touching the label.
                return null;
            }
        }

        protected override bool IsUpdate()
        {
            return true;
        }

        protected override void OnSingleClick()
        {
            // Needs both the item and its baseItem before the read-only tooltip is shown.
            if (observedItem != null && observedItem.baseItem != null)
            {
                ToolTipManager.instance.ShowToolTip(m_pos, false, false, observedItem, null,null,false,false,false);
            }
        }

	protected override void OnDoublecClick ()
	{
		
	}
}

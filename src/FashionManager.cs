/*
 * Keeps the hero's fashion sets. It builds one SingleSet per configured set that matches the
 * hero's role type, and it tracks which pieces are active, unexpired and equipped. It mirrors the
 * equipped pieces into the hero's FashionEquipments array, using slots 0 to 5. A piece's position
 * inside its set is its slot, so equipping one set's piece at index n clears the equipped flag on
 * every other set's piece at index n. ApplyEquipFashion only sends the server request. EquipItem
 * and UnequipItem change local state, then refresh the player model, call onRefreshDummy and post
 * RefreshMainFrameAttr. Lookups search only m_CurrentSet, so InitSet must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FashionManager
{
    #region 成员
    public delegate void VoidDeleage();

    #region 单例
    private static FashionManager mInstance = null;
    /// <summary>
    /// The getter creates the instance on first access, so callers never construct or register the
    /// manager themselves.
    /// </summary>
    public static FashionManager MyFashionManager
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }
   
    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new FashionManager();
        }
    }
    /// <summary>
    /// Empties the set list and the owned-item map. InitSet only appends, so running it twice
    /// without Clean in between adds every set a second time.
    /// </summary>
    public void Clean()
    {
        m_CurrentSet.Clear();
        m_TotalEq.Clear();
    }

    #endregion

    public static bool ShowFashionState = true;
    public static bool ShowFashion = true;

    /// <summary>
    /// Invoked after each hero model refresh done by this class; when it is null, nothing else
    /// happens.
    /// </summary>
    public VoidDeleage onRefreshDummy = null;

    public List<SingleSet> m_CurrentSet = new List<SingleSet>();

    /// <summary>
    /// Owned fashion items keyed by uid. UpdateAllSets flips their m_bActive flags but never adds
    /// or removes entries.
    /// </summary>
    public Dictionary<int,InvGameItem> m_TotalEq = new Dictionary<int, InvGameItem>();

    /// <summary>
    /// The setter stores the flag, then refreshes the hero model and calls onRefreshDummy on every
    /// assignment, even when the value is unchanged. LoadFashionSuatus assigns through it, so
    /// loading the saved state also triggers a refresh.
    /// </summary>
    public static bool m_bShowFashion
    {
        get { return ShowFashion; }
        set
        {
            ShowFashion = value;
            Hero.MyHero.RefreshPlayerModel();
            if (MyFashionManager.onRefreshDummy != null)
            {
                MyFashionManager.onRefreshDummy();
            }
        }
    }
    #endregion

    /// <summary>
    /// For each SetConfig entry of the hero's role type, creates one count-1 item per equipment ID
    /// in config order, and that order fixes each piece's slot index. Each item's attribute getters
    /// are added to the hero's base and total attribute callbacks.
    /// </summary>
    public void InitSet()
    {
        foreach (int key in SetConfig.dic.Keys)
        {        
            if (Hero.MyHero.RoleType == SetConfig.dic[key].RoleType)
            {
                SingleSet set = new SingleSet();
                set.m_SetId = key;
                foreach (int equip in SetConfig.dic[key].EquipmentsID)
                {
                    InvGameItem item = InvGameItem.createNewItem(equip, 1, 0);
                    Hero.MyHero.AttrData.onBaseAttrCallback += item.GetBaseAttrData;
                    Hero.MyHero.AttrData.onAttrCallback += item.GetAttrData;
                    set.Equipments.Add(item);
                } 
                m_CurrentSet.Add(set);
                
            }
        }

        // Removing before adding keeps GetSetAttrData subscribed exactly once, even if InitSet
        // runs more than once.
        Hero.MyHero.AttrData.onAttrCallback -= Hero.MyHero.myRoleData.GetSetAttrData;
        Hero.MyHero.AttrData.onAttrCallback += Hero.MyHero.myRoleData.GetSetAttrData;

    }

    /// <summary>
    /// Rebuilds hero slots 0 to 5 from the flags. Each slot gets the piece chosen by EquippedItems
    /// for that index, or null.
    /// </summary>
    public void UpdateEquippedSets()
    {
        for (int i = 0; i < 6;i++)
        {
            Hero.MyHero.myRoleData.FashionEquipments[i] = EquippedItems(i);
        }
    }

    /// <summary>
    /// Marks every owned item active when its uid is listed in setuids and inactive otherwise.
    /// Example: keys {7, 9} with setuids {9} leave 7 inactive and 9 active. Uids in setuids that
    /// have no entry are ignored.
    /// </summary>
    public void UpdateAllSets(int[] setuids)
    {
       foreach(int uid in m_TotalEq.Keys )
       {
           if(setuids.Contains(uid))
           {
               m_TotalEq[uid].m_bActive = true;
           }
           else
           {
               m_TotalEq[uid].m_bActive = false;
           }
       }
    }
   
    /// <summary>
    /// Uses the item's config Broadcast value as a set ID, then returns the piece in that set whose
    /// base uid matches. At a matching set, part is reset to 0 and counts the pieces before the
    /// hit, so it ends as the slot index. If nothing matches, the result is null and part keeps its
    /// last value.
    /// </summary>
    public InvGameItem GetFashionItem(ref int part, int itemid)
    {
        if (m_CurrentSet == null)
        {
            return null;
        }
        int resultID = -1;
        resultID = (int)itemconfig.dic[itemid].Broadcast;
        foreach (SingleSet set in m_CurrentSet)
        {
            if (resultID == set.m_SetId)
            {
                part = 0;
                foreach (InvGameItem item in set.Equipments)
                {
                    if (itemid == item.baseItem.uid)
                    {
                        return item;
                    }
                    part++;
                }
            }
        }
        return null;
    }
    

    /// <summary>
    /// Same lookup as the ref overload, without reporting the slot index.
    /// </summary>
    public InvGameItem GetFashionItem(int itemid)
    {
        if (m_CurrentSet == null)
        {
            return null;
        }
        int resultID = -1;
        resultID = (int)itemconfig.dic[itemid].Broadcast;
        foreach (SingleSet set in m_CurrentSet)
        {
            if (resultID == set.m_SetId)
            {
                foreach (InvGameItem item in set.Equipments)
                {
                    if (itemid == item.baseItem.uid)
                    {
                        return item;
                    }

                }
            }
        }
        return null;
    }

    /// <summary>
    /// Refuses to equip an inactive or an expired piece and shows a floating message instead;
    /// unequip requests skip both checks. With the network up, it sends the piece's slot, its UID,
    /// the equip flag and the current show flag, then raises onShaLou(true). Local flags are not
    /// touched here.
    /// </summary>
    public void ApplyEquipFashion(InvGameItem item, bool bequip)
    {
        if (bequip==true && item.m_bActive==false)
        {
            UIFontEffectManager.AddFontEffect("FashionNotExist",null,true,3f,0.2f,0,0.3f,0,false,false); 
            return;
        }
        if (bequip == true && item.m_bUnexpired == false)
        {
            UIFontEffectManager.AddFontEffect("OutOfDate", null, true, 3f, 0.2f, 0, 0.3f, 0, false, false);
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.ChangeEquip((byte)item.baseItem.slot, item.ItemUID, bequip, m_bShowFashion);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }        
    }

  
    /// <summary>
    /// The first pass finds the set and index of the piece with this ItemUID. The outer loop does
    /// not stop at a hit, so if a UID appears in several sets, the last one found wins. When part
    /// stays -1, nothing changes and nothing is refreshed.
    /// </summary>
    public void EquipItem(int guid)
    {
        if (m_CurrentSet == null)
        {
            return;
        }

        int part = -1;
        int setid = -1;
        

        foreach (SingleSet set in m_CurrentSet)
        {
            if (set == null)
            {
                continue;
            }
            int i = 0;
            foreach (InvGameItem item in set.Equipments)
            {
                if (item.ItemUID == guid)
                {
                    setid = set.m_SetId;
                    part = i;
                    break;
                }
                i++;
            }        
        }
        if (part >= 0)
        {
            foreach (SingleSet set in m_CurrentSet)
            {
                if (set == null)
                {
                    continue;
                }
                // A set with fewer than part+1 pieces is skipped.
                if (part >= set.Equipments.Count)
                {
                    continue;
                }
                // Only the chosen set's piece is equipped, and only if it is active and unexpired;
                // every other set's piece at that index is unflagged. Example: part 2 with setid 5
                // puts set 5's third piece into FashionEquipments[2] and clears index 2 in all
                // other sets. If set 5's piece fails a check, its flag is cleared and
                // FashionEquipments[part] keeps its old value.
                if (set.m_SetId == setid && set.Equipments[part].m_bActive == true && set.Equipments[part].m_bUnexpired == true)
                {
                    Hero.MyHero.myRoleData.FashionEquipments[part] = set.Equipments[part];
                    set.Equipments[part].m_bEquipped = true;
                }
                else
                {
                    set.Equipments[part].m_bEquipped = false;
                }
            }

            Hero.MyHero.RefreshPlayerModel();
            if (onRefreshDummy != null)
            {
                onRefreshDummy();
            }
            Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr,null);
        }
    }

  

    /// <summary>
    /// Clears the first hero slot holding this UID, together with that piece's equipped flag. The
    /// refresh and the event are sent even when no slot matched.
    /// </summary>
    public void UnequipItem(int guid)
    {
        for (int i = 0; i < Hero.MyHero.myRoleData.FashionEquipments.Length; i++)
        {
            if (Hero.MyHero.myRoleData.FashionEquipments[i] == null)
            {
                continue;
            }
            if (guid == Hero.MyHero.myRoleData.FashionEquipments[i].ItemUID)
            {
                Hero.MyHero.myRoleData.FashionEquipments[i].m_bEquipped = false;
                Hero.MyHero.myRoleData.FashionEquipments[i] = null;
                break;
            }
        }

        Hero.MyHero.RefreshPlayerModel();
        if (onRefreshDummy != null)
        {
            onRefreshDummy();
        }
        Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr, null);
    }

    /// <summary>
    /// Same second pass as EquipItem(guid), for callers that already know the set and slot; a
    /// negative part does nothing.
    /// </summary>
    public void EquipItem(int setid,int part)
    {
        if (m_CurrentSet == null)
        {
            return ;
        }

        if (part >= 0)
        {
            foreach (SingleSet set in m_CurrentSet)
            {
                if (set == null)
                {
                    continue;
                }
                if (part >= set.Equipments.Count)
                {
                    continue;
                }
                if (set.m_SetId == setid && set.Equipments[part].m_bActive == true && set.Equipments[part].m_bUnexpired == true)
                {
                    Hero.MyHero.myRoleData.FashionEquipments[part] = set.Equipments[part];
                    set.Equipments[part].m_bEquipped = true;
                }
                else
                {
                    set.Equipments[part].m_bEquipped = false;
                }
            }

            Hero.MyHero.RefreshPlayerModel();
            if (onRefreshDummy != null)
            {
                onRefreshDummy();
            }
            Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr, null);
        }
    }

   /// <summary>
   /// Returns the first set's piece at this index that is both active and equipped. Expiry is not
   /// checked here, and sets with fewer pieces are passed over.
   /// </summary>
   public InvGameItem EquippedItems(int part)
   {
       if (m_CurrentSet == null)
       {
           return null;
       }

       foreach (SingleSet set in m_CurrentSet)
       {
           if (set == null)
           {
               continue;
           }

           if(set.Equipments != null)
           {
               if (part < set.Equipments.Count
                && set.Equipments[part].m_bActive == true
                && set.Equipments[part].m_bEquipped == true
                )
               {
                   return set.Equipments[part];
               }
           }                      
       }
       return null;
   }

   /// <summary>
   /// 时装状态
   /// </summary>
    public void SaveFashionSuatus()
    {
        // The key is per role, e.g. role 42 gives "42FashionSuatus"; the value is 1 for shown and
        // 0 for hidden.
        string ID = Hero.MyHero.RoleId.ToString() + "FashionSuatus";
        PlayerPrefs.SetInt(ID, m_bShowFashion ? 1 : 0);
        
    }

    public void LoadFashionSuatus()
    {
        string ID = Hero.MyHero.RoleId.ToString() + "FashionSuatus";
        // The default of 1 means a role with no saved value shows fashion.
        m_bShowFashion = PlayerPrefs.GetInt(ID,1)==0?false:true;
    }


   /// <summary>
   /// Only pieces that belong to a set are handled. An owned copy whose end time is past year 3000
   /// counts as permanent, so a message is shown and nothing is bought.
   /// </summary>
   public void BuyFashionEquipment(InvGameItem item)
   {
       SingleSet tmpset = item.GetSetBelongto;
       if(tmpset != null)
       {
           InvGameItem inItem = GetFashionItem((int)item.baseItem.uid);
           if (inItem != null)
           {
               if (inItem.m_EndTime != null)
               {
                   if (inItem.m_EndTime.Value.Year > 3000)
                   {
                       UIFontEffectManager.AddFontEffect("FashionForever", null, true, 3f, 0.2f, 0, 0.3f, 0, false, false); 
                       return;
                   }
               }
           }

           int buyid = tmpset.GetItemBuyId((int)item.baseItem.uid);

           // A buy id of -1 or less means there is no shop entry, so the player is pointed to the
           // guild store instead. Otherwise the id is set on the buy frame before the frame is
           // opened.
           if(buyid>-1)
           {
               BuyItemFrame.BuyItemID = buyid;             
               CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BUY_ITEM_FRAME,null,false);               
           }
           else
           {
               UIFontEffectManager.AddFontEffect("PlsGotoGuildStore", null, true, 3f, 0.2f, 0, 0.3f, 0, false, false);
           }
       }
   }
}

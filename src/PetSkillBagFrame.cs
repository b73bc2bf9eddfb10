/*
 * Pet skill bag window. On start it numbers each child slot and links it back to this frame. Each
 * time it is shown, it reloads the pet skill items and asks for a hint refresh. That refresh runs
 * in the next LateUpdate and points the "PetSkill" hint at any slot holding base item 650061, but
 * only while the pet avatar frame is active. The sort button sorts the hero pet skill pack in
 * place.
 */
using UnityEngine;

/// <summary>
/// 本文件主要介绍物品背包
/// </summary>
public class PetSkillBagFrame : IFrame
{
    public UIEventListener btn_Sort;
    
    UIPetSkillBagSlot[] slots;
    bool mbRefreshHint = false;
    
    protected override void Start()
    {
        base.Start();
        btn_Sort.onClick += OnSort;
        // GetComponentsInChildren skips inactive children by default, so slots that are hidden at
        // start get no index and are not part of the hint scan.
        slots = gameObject.GetComponentsInChildren<UIPetSkillBagSlot>();
        int i = 0;
        foreach (UIPetSkillBagSlot slot in slots)
        {
            slot.bagFrame = this;
            slot.slot = i;
            i++;
        }
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if(active)
        {
            PetManager.MyPetManager.ApplyPetSkillItems();
            // The flag is consumed by the next LateUpdate, so each activation rebuilds the hint
            // once.
            mbRefreshHint = true;
        }
    }
    
    void OnSort(GameObject go)
    {
        PetManager.MyPetManager.m_HeroPetSkillPack.SortItems();
    }

    void LateUpdate()
    {
        if (mbRefreshHint)
        {
            RefreshHint();
        }
    }

    void RefreshHint()
    {
        // The flag is cleared and the old hint removed first, so the hint is rebuilt from scratch.
        // If no slot matches, no "PetSkill" hint is left.
        mbRefreshHint = false;
        UIHintManager.RemoveHintBtn("PetSkill");
        if (slots != null)
        {
            foreach (UIPetSkillBagSlot slot in slots)
            {
                if (null != slot.ObservedItem)
                {
                    int nBaseUID = (int)slot.ObservedItem.baseItem.uid;

                    if (650061 == nBaseUID)
                    {
                        IFrame tthFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_AVATAR_FRAME);
                        if (null != tthFrame && tthFrame.bActive)
                        {
                            UIEventListener tListener = slot.gameObject.GetComponent<UIEventListener>();
                            // A listener is added when missing so the hint has a target. Every
                            // matching slot is registered, not just the first.
                            if (null == tListener)
                            {
                                tListener = slot.gameObject.AddComponent<UIEventListener>();
                            }
                            UIHintManager.AddHintBtn("PetSkill", tListener);
                        }
                    }
                }
            }
        }
    }
}

/*
 * Mirrors the bag slot for the disenchant temp pack: it shows one index of that pack and hands
 * items back to the main disenchant pack. The "TakeOut" tooltip button calls the double-click
 * handler, which removes the item here only after the disenchant pack accepts it. OnFxEnd takes a
 * UITweener and stops the split particle effect, runs the fxEnd delegate, then returns the effect
 * to ac_st and hides it.
 */
using UnityEngine;


public class UISplitSlot : UIItemSlot
{
    public int slot;

    public SplitFrame frame;

    public GameObject splitFx;
    public Transform ac_st;
    public Transform ac_end;

    public delegate void FxEnd();
    /// <summary>
    /// Run from OnFxEnd after the particles stop and before the effect is moved and hidden.
    /// </summary>
    public FxEnd fxEnd;
    [HideInInspector]
    public int addNum=0;
    [HideInInspector]
    public bool splitBegin = false;

    protected override void Start()
    {
        base.Start();
    }

    void OnEnable()
    {

    }

    public void Fire()
    {
    }
    void OnFxEnd(UITweener t)
    {
        ParticleSystem[] tars = splitFx.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem tPS in tars)
        {
            // Passing true also stops child particle systems.
            tPS.Stop(true);
        }

        if (fxEnd != null)
        {
            fxEnd();
        }
        // Moving the effect back to the start anchor lets the next run begin at ac_st.
        splitFx.transform.localPosition = ac_st.localPosition;
        splitFx.SetActive(false);
    }

    public override int GetSlotType()
    {
        return (int)EDRAG_TYPE.DRAG_TYPE_DISENCHANT;
    }

    /// <summary>
    /// 判断此装备槽是否已开启
    /// </summary>
    public override bool IsLock()
    {
        return false;
    }


    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        if (item == null)
        {
            // A null item picks out and returns the item at this index.
            return RefreshManager.MyRefreshManager.m_HeroDisenchantTempPack.PickupItemByIndex(slot);
        }
        InvGameItem retItem = observedItem;
        // Falls back to AddItem when the indexed insert fails; unlike the bag slot, there is no
        // socket check here.
        if (!RefreshManager.MyRefreshManager.m_HeroDisenchantTempPack.InsertItemByIndex(item, slot))
        {
            RefreshManager.MyRefreshManager.m_HeroDisenchantTempPack.AddItem(item);
        }
        
        return retItem;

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
        get { return RefreshManager.MyRefreshManager.m_HeroDisenchantTempPack.GetItemByIndex(slot); }
    }

    protected override bool IsUpdate()
    {
        return true;
    }

    protected override void OnSingleClick()
    {
        if (observedItem == null)
            return;

        ToolTipManager.instance.ShowToolTip(
            m_pos, true, true,
            observedItem,
            new Callback[] { new Callback(OnDoublecClick) }, new string[] { "TakeOut" }, true, false, false);

    }


    protected override void OnDoublecClick()
    {
        InvGameItem item = observedItem;
        // The temp pack entry is removed only when the disenchant pack's AddItem returns true.
        if (RefreshManager.MyRefreshManager.m_HeroDisenchantPack.AddItem(item))
        {
            Replace(null, false);
        }


    }


}

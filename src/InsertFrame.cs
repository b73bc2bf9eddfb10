/*
 * Shows the gem sockets of the equipment chosen in selectSlot. One UIDimandSlot per socket is
 * shown and bound to the item, its socket entry and its index, and the remaining slots are hidden.
 * The view is rebuilt when the slot changes or when SocketGemManager reports a gem change. On
 * activation the frame rebuilds the hero model on the dummy and returns to the no-slot state.
 * ShowEffect replays a single effect instance created in Start.
 */
using UnityEngine;

public class InsertFrame : IFrame
{
    public UIEquipmentSlot selectSlot;
    public UIDimandSlot[] dimands;
    public GameObject FxGo;
    GameObject fxInstance;
    public InGameDummy dummy;
    public UILocalize loc_Des;
    protected override void Start()
    {
        ShowInserNum(0, null);
        selectSlot.OnSlotChange += new UIEquipmentSlot.VoidDelegate(OnSlotChange);
        SocketGemManager.MySocketGemManager.onChangeEqGems += OnSlotChange;
        // Every child equipment slot gets a back-reference to this frame.
        UIEquipmentSlot[] slots = GetComponentsInChildren<UIEquipmentSlot>();
        foreach (UIEquipmentSlot item in slots)
        {
            item.equipFrame = this;
        }
        // One effect instance is created here, starts hidden and is reused by every ShowEffect
        // call.
        fxInstance = NGUITools.CreateGameObject(FxGo, transform);
        fxInstance.SetActive(false);
		base.Start();
    }

    void OnDestroy()
    {
        SocketGemManager.MySocketGemManager.onChangeEqGems -= OnSlotChange;
    }

    public override void ShowEffect(Vector3 pos)
    {
        AutoHide ah = fxInstance.GetComponent<AutoHide>();
        if (null == ah)
        {
            ah = fxInstance.AddComponent<AutoHide>();
        }
        ah.Reset();
        fxInstance.transform.localScale = Vector3.one;
        fxInstance.transform.position = pos;
        // The world position is applied first, then only the local z is replaced with -40, which
        // keeps the x and y of the target.
        Vector3 apos = fxInstance.transform.localPosition;
        apos.z = -40f;
        fxInstance.transform.localPosition = apos;
        NGUITools.ReSetGo(fxInstance);
    }

    /// <summary>
    /// Slot i is shown only when i &lt; num and equip exists, and it reads equip.mSocket[i]. For
    /// example, num 2 with four slots shows slots 0 and 1. A num at or above dimands.Length shows
    /// every slot.
    /// </summary>
    void ShowInserNum(int num, InvGameItem equip)
    {
        for (int i = 0; i < dimands.Length; i++)
        {
            if (i < num && equip != null)
            {
                dimands[i].gameObject.SetActive(true);
                dimands[i].insertItem = equip.mSocket[i];
                dimands[i].equip = equip;
                dimands[i].slot = i;
            }
            else
            {
                dimands[i].gameObject.SetActive(false);
            }
        }
    }

    public void ShowInsert(ItemBase.Slot slot)
    {
        selectSlot.slot = slot;
        // ObservedItem is read after the slot is assigned, so it reflects the new slot.
        InvGameItem equip = selectSlot.ObservedItem;
        // Slot None swaps the equipment slot out for the description text.
        if (slot == ItemBase.Slot.None)
        {
            selectSlot.gameObject.SetActive(false);
            loc_Des.gameObject.SetActive(true);
        }
        else
        {
            selectSlot.gameObject.SetActive(true);
            loc_Des.gameObject.SetActive(false);
        }
        if (equip == null)
        {
            ShowInserNum(0, null);
            return;
        }
        ShowInserNum(equip.m_SocketNum, equip);
    }

    public void OnSlotChange()
    {
        InvGameItem equip = selectSlot.ObservedItem;
        if (equip == null)
        {
            ShowInserNum(0, null);
            return;
        }
        ShowInserNum(equip.m_SocketNum, equip);
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active && null != dummy)
        {
            // Fashion display is switched off before the dummy is rebuilt from the hero's role,
            // sex, dress, weapon and wing data.
            FashionManager.m_bShowFashion = false;
            dummy.ClearData();
            dummy.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex, Hero.MyHero.DressingModels, Hero.MyHero.WeaponID, Hero.MyHero.WingModelID);
            ShowInsert(ItemBase.Slot.None);
        }
    }
}

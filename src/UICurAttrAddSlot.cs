/*
 * Arena buff slot at position m_Index. It is locked when m_Index exceeds the manager's opened slot
 * count m_CurrentBuffSlot. Unlocked, it shows the icon of the buff at that index in m_CurrentBuff,
 * or an empty cell if there is none. Clicking a locked slot requests opening a slot. Otherwise a
 * single click shows the buff's localized description and a double click requests deleting it. It
 * holds no item and refuses drops.
 */
using UnityEngine;

public class UICurAttrAddSlot : UIItemSlot
{
    public UISprite sp_icon;
    public UISprite sp_lock;
    public int m_Index;

    /// <summary>
    /// Overridden with an empty body, so the base slot's Start logic does not run for this slot.
    /// </summary>
    protected override void Start()
    { }

    void OnAtlasLoaded(UIAtlas atlas, string spriteName)
    {
        sp_icon.atlas = atlas;
        sp_icon.spriteName = spriteName;
    }

    protected override void UpdateItemSlot()
    {
        if (IsLock())
        {
            if (!sp_lock.enabled)
            {
                sp_lock.enabled = true;
            }
            if (sp_icon.enabled)
            {
                sp_icon.enabled = false;
            }
        }
        else
        {
            if (sp_lock.enabled)
            {
                sp_lock.enabled = false;
            }
            if (!sp_icon.enabled)
            {
                sp_icon.enabled = true;
            }
    
            // Indexes at or past the buff count are empty cells; e.g. with 2 buffs, slots 0 and 1
            // show icons and slot 2 shows nothing even when unlocked.
            if (m_Index >= ArenaManager.MyArenaManager.m_CurrentBuff.Count)
            {
                //空格点
                if (sp_icon.enabled)
                {
                    sp_icon.enabled = false;
                }
                return;
            }
            else
            {
                if (!sp_icon.enabled)
                {
                    sp_icon.enabled = true;
                }
            }
            int BuffID = ArenaManager.MyArenaManager.m_CurrentBuff[m_Index];
            string icon = ArenaManager.MyArenaManager.BuffIcon(BuffID);
            // spriteName is set at once so later refreshes skip the lookup; OnAtlasLoaded applies
            // the atlas when found.
            if (icon != sp_icon.spriteName)
            {
                sp_icon.spriteName = icon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(icon, OnAtlasLoaded);
            }
        }
    }

    public override int GetSlotType()
    {
        return (int)ENUM_CURATTRADDSLOT.ENUM_CURATTRADDSLOT;
    }

    protected override InvGameItem Replace(InvGameItem item, bool drag)
    {
        return null;
    }

    protected override InvGameItem observedItem
    {
        get { return null; }
    }

    public override bool IsCanDrop()
    {
        return false;
    }

    public override InvGameItem ObservedItem
    {
        get { return null; }
    }

    protected override void OnDoublecClick()
    {
        // Same test as IsLock.
        if (ArenaManager.MyArenaManager.m_CurrentBuffSlot < m_Index)
        {
            ArenaManager.MyArenaManager.ApplyOpenBuffSlot();
        }
        else
        {
            // Only filled cells can be removed; the index goes to the delete request as a byte.
            if (m_Index < ArenaManager.MyArenaManager.m_CurrentBuff.Count)
            {
                //点击减
                ArenaManager.MyArenaManager.ApplyDeleteBuff((byte)m_Index);
            }
        }
        // Runs after every double click, whether or not a request was sent.
        ToolTipManager.instance.HideTooltip();
    }

    protected override void OnSingleClick()
    {
        if (ArenaManager.MyArenaManager.m_CurrentBuffSlot < m_Index)
        {
            ArenaManager.MyArenaManager.ApplyOpenBuffSlot();
        }
        else
        {
            if (m_Index < ArenaManager.MyArenaManager.m_CurrentBuff.Count)
            {
                //点击减
                int BuffID = ArenaManager.MyArenaManager.m_CurrentBuff[m_Index];
                ToolTipManager.instance.ShowToolTip(m_pos, Localization.instance.Get(ArenaManager.MyArenaManager.BuffDesc(BuffID)),false);
            }
        }
    }

    public override bool IsLock()
    {
        // E.g. with m_CurrentBuffSlot 3, indexes 0 to 3 are open and 4 upward are locked.
        return m_Index > ArenaManager.MyArenaManager.m_CurrentBuffSlot;
    }
}

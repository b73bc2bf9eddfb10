/*
 * Abstract base for item slots that draw one item and let the player move it by long press, drag
 * and drop, and single or double clicks. Subclasses supply the item (observedItem), the exchange
 * (Replace), the lock state and whether a drop is accepted. The carried item and the slot it came
 * from are static, so every slot shares one drag. Update runs each frame in a fixed order:
 * long-press pickup, the click timer, then a redraw of icon, quality mask, count label, lock
 * sprite and color mask.
 */
using UnityEngine;

/// <summary>
/// Base class used for slots that can hold items.
/// </summary>

public abstract class UIItemSlot : MonoBehaviour
{
	/// <summary>
	/// Slot kind codes that subclasses return from GetSlotType; each kind has its own integer, 1 to
	/// 17.
	/// </summary>
	public const int TYPE_ITEMSLOT = 1;
	public const int TYPE_EQUIPMENTSLOT = 2;
	public const int TYPE_BACKPACKSLOT = 3;
    public const int TYPE_BACKDEPOSITORY = 4;
    public const int TYPE_AWARD = 5;
	public const int TYP_SOUL_SLOT = 6;
	public const int TYP_SOUL_BAG_SLOT = 7;
    public const int TYP_REFRESH_EQ_BAG_SLOT = 8;
    public const int TYP_REFRESH_EQ__SLOT = 9;
    public const int TYPE_STORE_SLOT = 10;
    public const int TYPE_TREASURE_SLOT = 11; 	//聚宝斋.
    public const int TYPE_OTHER_PETSKILL_SLOT = 12;	//其他英雄的宠物技能
    public const int TYPE_PETSKILL_SLOT = 13;	//装备宠物技能
    public const int TYPE_PETSKILL_BAG_SLOT = 14;	//宠物技能继承背包槽
    public const int TYPE_PETSKILL_UPDATE_SLOT = 15;  //宠物技能继承参考槽
    public const int TYPE_FASHION_ARMOIRE_SLOT = 16;  //时装衣柜槽
    public const int TYPE_FASHION_INTENSIFY_SLOT = 17;  //时装强化槽


    public bool hideBg = false;
	public UISprite icon;	
	public UIWidget background;	
	public UILabel label;
    public UISprite colorMask;
    public UISprite lockSprite;
    public UISprite qualityMask;
	public AudioClip grabSound;
	public AudioClip placeSound;
	public AudioClip errorSound;
	/// <summary>
	/// Applied to the icon's local position in OnLoaded once its atlas arrives; only z is moved, by
	/// -40.
	/// </summary>
	protected   Vector3 iconOffset = new Vector3(0.0f,0.0f,-40.0f);

	/// <summary>
	/// Seconds a press must be held before UpdatePress picks the item up.
	/// </summary>
	public float WaitTime = 1.0f;

	/// <summary>
	/// Item last drawn. UpdateItem compares it with observedItem by reference, and pickup only
	/// starts when it is not null.
	/// </summary>
	protected InvGameItem mItem;
	bool pressed = false;
	/// <summary>
	/// Time.time when the current press began, measured against WaitTime.
	/// </summary>
	float pressedTime = 0.0f;
    /// <summary>
    /// Set true when a press starts and false after a long-press pickup.
    /// </summary>
    protected bool dragEnable = true;
    /// <summary>
    /// Set by OnDrag and cleared on release or double click. While set, it blocks long-press pickup
    /// and turns a pending click into no click.
    /// </summary>
    protected bool isDragging = false;
    bool clicked = false;
    /// <summary>
    /// Seconds after a first click in which a second click counts as a double click.
    /// </summary>
    float clickedClearTime = 0.3f;
    float clickedTime = 0.0f;
    /// <summary>
    /// Screen position of the latest click, passed by subclasses as the tooltip position.
    /// </summary>
    protected Vector3 m_pos = Vector3.zero;

	/// <summary>
	/// Static, so at most one item is carried at a time across all slots.
	/// </summary>
	public static InvGameItem mDraggedItem;
	/// <summary>
	/// Slot the carried item was taken from; ReturnBackDraggedItem drops it back there.
	/// </summary>
	public static UIItemSlot mDraggedItemOldPosition;


	public abstract int GetSlotType();

	//锁定
	public abstract bool IsLock();


	/// <summary>
	/// Clears the visuals before the first UpdateItem. mItem starts null, so the redraw only
	/// rebuilds when the slot already observes an item.
	/// </summary>
	protected virtual void Start () {
        if(qualityMask != null)	qualityMask.enabled = false;
        if(label != null)	label.text = string.Empty;
        if(icon != null)	icon.atlas = null;
        if(label != null)	label.text = string.Empty;
		UpdateItem();
	}

	/// <summary>
	/// The base setter ignores the value.
	/// </summary>
	public virtual bool Locked {
        set {
        }
    }

	/// <summary>
	/// Determine the observed item. Should be overwritten...
	/// </summary>
	public virtual InvGameItem ObservedItem
	{
		get
		{
			return observedItem;
		}
	}

	/// <summary>
	/// Used for showing item names in the tooltip.
	/// Shared between item getter and drag event to give tooltips correct information
	/// </summary>

    protected abstract InvGameItem observedItem { get; }

	/// <summary>
	/// What happens when you drag this slot onto a blank area on the screen with the same active layer?
	/// </summary>

	protected virtual void OnDrag (Vector2 delta)
	{
        // Cancels a pending click so Update will not fire OnSingleClick for a press that became a
        // drag.
        clicked = false;
        isDragging = true;
	}

	/// <summary>
	/// Drops the carried item back on its origin slot by calling OnDrop(null). If the origin now
	/// refuses drops, the item stays carried.
	/// </summary>
	public static void ReturnBackDraggedItem()
	{
		if (mDraggedItemOldPosition != null && mDraggedItemOldPosition.IsCanDrop())
		{
			mDraggedItemOldPosition.OnDrop(null);
		}
	}


	/// <summary>
	/// Abstract function used to set the item, should be overwritten on a per-slot basis.
	/// </summary>

	protected abstract InvGameItem Replace (InvGameItem item, bool drag);

    public abstract bool IsCanDrop();

    protected virtual bool IsColorMask()
    {
        return false;
    }

	void OnTooltip (bool show)
	{
	}

	public virtual void DestoryItem ()
	{
	}

    /// <summary>
    /// What happens when the item gets clicked.
    /// </summary>
    protected virtual void OnClick()
    {
        m_pos = UICamera.currentTouch.pos;
        // A second click counts as a double click only while the flag from the first is still set.
        // Example: clicks at 1.0 s and 1.2 s give a double click; with the second at 1.35 s,
        // Update has already fired the single click at 1.3 s and this starts a new pending click.
        if (clicked)
        {
            OnDoublecClick();
            clicked = false;
            isDragging = false;
        }
        else
        {
            clicked = true;
            clickedTime = Time.time;
        }
    }

    /// <summary>
	/// What happens when you press the argument onto an item slot.
	/// </summary>
	protected virtual bool OnPress(bool bPress)
	{
		// Only changes of press state reset the timer; a repeated report of the same state is
		// ignored.
		if (bPress != pressed)
		{
			pressed = bPress;

			if (bPress)
			{
                dragEnable = true;
				pressedTime = Time.time;
			}

            if (!pressed)
            {
                isDragging = false;
            }
		}
		// A release over the same object that was pressed sends any carried item back to its
		// origin.
		if (!bPress && UICamera.currentTouch.pressed == UICamera.currentTouch.current)
		{
			ReturnBackDraggedItem();
		}
		// The base always returns false.
		return false;
	}

	/// <summary>
	/// Picks the item up at once, like a long press but with no wait, and leaves dragEnable
	/// unchanged.
	/// </summary>
	public virtual void SetCursor()
	{
		if (mDraggedItem == null && mItem != null)
		{
			// Replace(null, true) takes the item out of this slot and returns it.
			mDraggedItem = Replace(null, true);
			// The origin is recorded only when something actually came out.
			mDraggedItemOldPosition = mDraggedItem != null ? this : null;
			NGUITools.PlaySound(grabSound);
			UpdateCursor();
		}
	}
	/// <summary>
	/// What happens when the mouse button gets released over this slot.
	/// </summary>

	public virtual void OnDrop (GameObject go)
	{
		//locked就不可以拿起来.
		if (IsLock())return;

        // A refused drop returns the carried item to where it came from.
        if (!IsCanDrop())
        {
            ReturnBackDraggedItem();
            return;
        }

		// Swap the dragged item with this one
		InvGameItem item = Replace(mDraggedItem, false);

		// Replace returning the carried item itself means the swap was refused (error sound);
		// another item means one was picked up in exchange; null means it went into an empty slot.
		if (mDraggedItem == item) NGUITools.PlaySound(errorSound);
		else if (item != null) NGUITools.PlaySound(grabSound);
		else NGUITools.PlaySound(placeSound);//放空

		// Whatever Replace returned becomes the new carried item, now owned by this slot unless the
		// drop was refused; a null return ends the drag.
		if (mDraggedItem != item) mDraggedItemOldPosition = item != null ? this : null;
		mDraggedItem = item;
		UpdateCursor();
	}

	/// <summary>
	/// Update the cursor's icon.
	/// </summary>

	protected virtual void UpdateCursor ()
	{
		// Uses this slot's own icon atlas and sprite, which still show the item last drawn here;
		// after a pickup or swap, that is the item now carried.
		if (mDraggedItem != null && mDraggedItem.baseItem != null)
			UICursor.Set(icon.atlas, icon.spriteName);
		else
			UICursor.Clear();
	}
    
    /// <summary>
    /// Retrieves the quality mask name.
    /// </summary>
    public static string GetQualityMaskName(int quality)
    {
        // Maps quality to a mask sprite name: for example, 2 gives "Blue" and 5 gives "Yellow".
        switch (quality)
        {
            // Any value outside 0 to 6, such as -1 or 9, gives "Red", the same as 6.
            default:
                {
                    return "Red";
                }
            case (0):
                {
                    // An empty name makes UpdateItem hide the quality mask.
                    return string.Empty;
                }
            case (1):
                {
                    return "Green";
                }
            case (2):
                {
                    return "Blue";
                }
            case (3):
                {
                    return "Purple";
                }
            case (4):
                {
                    return "Orange";
                }
            case (5):
                {
                    return "Yellow";
                }
            case (6):
                {
                    return "Red";
                }
        }
    }

    /// <summary>
    /// Hook where subclasses can pick other mask names; the base uses the shared table.
    /// </summary>
    protected virtual string GetItemMaskName(int quality)
    {
        return GetQualityMaskName(quality);
    }

    /// <summary>
    /// Update the visible item.
    /// </summary>
    protected virtual void UpdateItem()
    {
        InvGameItem item = observedItem;
        // The icon and mask are rebuilt only when the observed item is a different object. The
        // count label below sits outside this block, so it is refreshed on every call.
        if (mItem != item)
        {
            mItem = item;

            if (mItem != null)
            {
                if (!icon.enabled)
                {
                    icon.enabled = true;
                }
            }
            else
            {
                if (icon.enabled)
                {
                    icon.enabled = false;
                }
            }

            ItemBase itemBase = (item == null) ? null : item.baseItem;

            //品质的遮罩
            if (qualityMask != null)
            {
                if (item != null)
                {
                    string qualityMaskName = GetItemMaskName(item.ItemQuality);
                    // With the base table, an empty name happens only for quality 0.
                    bool enabled = qualityMaskName != string.Empty;
                    if(enabled)
                    {
                        if (!qualityMask.enabled)
                        {
                            qualityMask.enabled = true;
                        }
                        if (qualityMask.spriteName != qualityMaskName)
                        {
                            qualityMask.spriteName = qualityMaskName;
                        }
                    }
                    else if (qualityMask.enabled)
                    {
                        qualityMask.enabled = false;
                    }
                }
                else if(qualityMask.enabled)
                {
                    qualityMask.enabled = false;
                }
            }

            //物品的图片
            if (icon != null)
            {
                // An item with no base item is drawn as an empty slot: icon hidden, background
                // shown.
                if (itemBase == null)
                {
                    if (icon.enabled)
                    {
                        icon.enabled = false;
                    }
                    if(background != null && background.enabled == false)
                    {
                        background.enabled = true;
                    }
                }
                else
                {
                    // The sprite name is set at once and the atlas arrives later through OnLoaded.
                    // Comparing names stops a second load request for the same icon.
                    if (icon.spriteName != itemBase.iconName)
                    {
                        icon.spriteName = itemBase.iconName;
                        GameConfig.Instance.IconSet.FindAtlasBySpriteName(itemBase.iconName, OnLoaded);
                    }
                    if (icon.enabled == false)
                    {
                        icon.enabled = true;
                    }
                    // The background is hidden only once an atlas has been set on the icon.
                    if (icon.atlas != null)
                    {
                        if (hideBg && background.enabled == true)
                        {
                            background.enabled = false;
                        }
                    }
                }
            }
        }

        //物品的数量
        if (mItem != null)
        {
            if (label != null)
            {
                // The count is shown only above one: a stack of 5 reads "5", and a single item
                // leaves the label empty.
                if (item != null && item.m_ItemNum > 1)
                {
                    string text = item.m_ItemNum.ToString();
                    if (text != label.text)
                    {
                        label.text = text;
                    }
                }
                else if (!string.IsNullOrEmpty(label.text))
                {
                    label.text = string.Empty;
                }
            }
        }
        //没有物品，就把显示数量的label情况
        else if(label != null)
        {
            if(!string.IsNullOrEmpty(label.text))
            {
                label.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Callback for the atlas lookup: sets the atlas and sprite, then moves the icon to iconOffset.
    /// </summary>
    void OnLoaded(UIAtlas atlas, string spriteName)
    {
        icon.atlas = atlas;
        icon.spriteName = spriteName;
        icon.transform.localPosition = iconOffset;
    }

	/// <summary>
	/// Hook to check whether the previous press event will result an item drag.
	/// </summary>
	protected virtual bool CanDrag { get { return true; } }

	/// <summary>
	/// Long-press pickup. Example: pressed at 2.0 s with WaitTime 1.0, the first frame at or after
	/// 3.0 s takes the item. Once it is carried, mDraggedItem is no longer null, so later frames do
	/// nothing.
	/// </summary>
	void UpdatePress ()
	{
		if (pressed && !isDragging && CanDrag && !IsLock())
		{
			if (Time.time - pressedTime >= WaitTime)
			{
				if (mDraggedItem == null && mItem != null)
				{
					mDraggedItem = Replace(null, true);
					mDraggedItemOldPosition = mDraggedItem != null ? this : null;
					NGUITools.PlaySound(grabSound);
					UpdateCursor();
                    dragEnable = false;
				}
			}
		}
	}

    /// <summary>
    /// Returning false stops all of Update: pickup, click timing and redraw.
    /// </summary>
    protected virtual bool IsUpdate()
    {
        return true;
    }

    protected virtual void LateUpdateitem()
    {

    }

    protected virtual void UpdateItemSlot()
    {
        // A locked slot shows the lock sprite and clears the mask and count. Its icon is left as
        // it is and UpdateItem is not called.
        if (IsLock())
        {
            if (lockSprite != null && lockSprite.enabled == false)
            {
                lockSprite.enabled = true;
            }
			if (qualityMask != null) {
				if(qualityMask.enabled == true)
				{
					qualityMask.enabled = false;
				}
			}
			if (label != null && label.text != string.Empty)
			{
				label.text = string.Empty;
			}
        }
        else
        {
            if (lockSprite != null && lockSprite.enabled == true)
            {
                lockSprite.enabled = false;
            }
            if (icon != null)
            {
                if (observedItem != null)
                {
                    if (icon.enabled == false)
                    {
                        icon.enabled = true;
                    }
                }
                else
                {
                    if (icon.enabled == true)
                    {
                        icon.enabled = false;
                    }
                }

                // The item is redrawn only when an icon is assigned.
                UpdateItem();
            }
        }

        // The color mask follows IsColorMask, which is false in the base.
        if (null != colorMask)
        {
            if (IsColorMask())
            {
                if (!colorMask.enabled)
                {
                    colorMask.enabled = true;
                }
            }
            else if (colorMask.enabled)
            {
                colorMask.enabled = false;
            }

        } 
        // Hook that runs after each redraw, locked or not.
        LateUpdateitem();
    }

	protected virtual void Update ()
	{
        if (!IsUpdate())
        {
            return;
        }
		UpdatePress();
        // Once 0.3 s passes with no second click, the pending click fires as a single click,
        // unless a drag happened meanwhile.
        if(clicked && ((Time.time - clickedTime) >= clickedClearTime))
        {
            if (!isDragging)
            {
                OnSingleClick();
            }
            clicked = false;
            clickedTime = 0.0f;
        }

        UpdateItemSlot();
	}

    protected virtual void OnSingleClick()
    {
    }

    protected virtual void OnDoublecClick()
    {
    }
}

/*
 * Handles one cell of the hero's soul pack, chosen by m_slot. The observed item is read from
 * HeroSoulPack on every access, and Replace moves items into and out of that index. UpdateItem
 * refreshes the name, count, mask and icon only when the item object changes. Single click shows a
 * tooltip with equip and sale actions, double click equips through SoulManager, and both do
 * nothing while the soul stone update frame is active.
 */
using UnityEngine;

public class UISoulStoneBagSlot : UISoulSlot
{
    public int m_slot;
	
	public UILocalize m_name;
	public UILabel m_level;

    [HideInInspector]
    public IFrame frame;

	protected override void Start()
	{
		m_name.Key = string.Empty;
		m_level.text = string.Empty;
		
		base.Start();
	}

	public override int GetSlotType()
	{
		return (int)CItemType.AXIT_SoulStoneBag;
	}

	public override bool IsLock()
	{
		return false;
	}

	public override bool Locked
	{
		set
		{
			// IsLock is always false here, so setting true calls LockSoul and setting false does
			// not. The frame is redrawn in either case.
			if (value != IsLock())
			{
				Hero.MyHero.HeroSoulPack.LockSoul(m_slot);
			}
            frame.Redraw();
		}
	}

	protected override InvGameItem Replace(InvGameItem item, bool drag)
	{
		if (item == null)
		{
			// A null item means pick up: the stone leaves the pack and is returned as the dragged
			// item.
			return	Hero.MyHero.HeroSoulPack.PickupItemByIndex(m_slot);
		}

		// The previous occupant is read before inserting, because observedItem reads the pack and
		// would reflect the insert afterwards.
		InvGameItem retItem = observedItem;
		bool bSucess = Hero.MyHero.HeroSoulPack.InsertItemByIndex(item, m_slot);

		// If the index cannot take the item, AddItem is tried next. Success on either path sends
		// the position change in network mode.
		if (!bSucess)
        {
            bSucess |= Hero.MyHero.HeroSoulPack.AddItem(item);
        }

		if (bSucess && Game.Instance.m_GameMode == GameMode.MODE_NET) // 网络版本消息灵光石位置修改
		{
			NetLogic.Instance.SoulStonePosChange(-1, item.ItemUID);
		}
		
		return retItem;
	}

	void OnLock()
	{
		if(observedItem != null)
		{
			Hero.MyHero.HeroSoulPack.LockSoul(m_slot);
		}
	}

	void OnSale()
	{
		if (observedItem == null)
		{
			return;
		}

		// Counts of 0 or 1 are priced as one item, so a stack of 3 at price 50 shows 150.
		int count = observedItem.m_ItemNum > 1 ? observedItem.m_ItemNum : 1;
		int price = (int)observedItem.baseItem.itemprice * count;
		MessageBox.Show("tip", "SaleItemTip", new string[] {"[" + observedItem.ItemColorHex + "]" + Localization.instance.Get(observedItem.name) + "[-]", price.ToString(), Localization.instance.Get(observedItem.ItemSellType)}, null, OnOksale);
	}

	void OnOksale(object[] arg)
	{
		Hero.MyHero.SellItem(observedItem);
	}

	void OnEquip()
	{
		SoulManager.MySoulManager.Replace(observedItem);
	}

	protected override void OnSingleClick()
	{
		// 看灵石详细信息
		SoulStoneUpdateFrame updateFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SOUL_STONE_UPDATE_FRAME) as SoulStoneUpdateFrame;
		if (updateFrame != null && updateFrame.bActive)
		{
			return;
		}

		if (this.observedItem != null)
		{
            // Stones whose type string is SoulStoneExpDes can only be sold; any other stone can be
            // equipped or sold.
            if ("SoulStoneExpDes" != observedItem.baseItem.TypeString)
            {
			    ToolTipManager.instance.ShowToolTip(m_pos, false, false, 
				    observedItem, 
				    new Callback[] {OnEquip, OnSale},
				    new string[] {"Equip", "Sale"});
            }
            else
            {
                if ("SoulStoneExpDes" == observedItem.baseItem.TypeString)
                {
                    ToolTipManager.instance.ShowToolTip(m_pos, false, false,
                        observedItem,
                        new Callback[] { OnSale },
                        new string[] { "Sale" });
                }
            }
		}
	}

	protected override void OnDoublecClick()
	{
		SoulStoneFrame soulstoneFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SOUL_STONE_FRAME) as SoulStoneFrame;
		SoulStoneUpdateFrame updateFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SOUL_STONE_UPDATE_FRAME) as SoulStoneUpdateFrame;
		if (updateFrame != null && updateFrame.bActive)
		{
			return;
		}

		// Equips only when the soul stone frame is open and the slot holds an item.
		if (soulstoneFrame != null && soulstoneFrame.bActive && this.observedItem != null && !IsLock())
		{
			SoulManager.MySoulManager.Replace(observedItem);
		}

	}

    protected override InvGameItem observedItem
	{
		get
		{
			return Hero.MyHero.HeroSoulPack.GetItemByIndex(m_slot);
		}
	}

	public override bool IsCanDrop()
	{
		return true;
	}

	protected override void UpdateItem()
	{
		InvGameItem selfItem = observedItem;
		if (selfItem != null && selfItem.baseItem != null)
		{
			UIEventListener evt = gameObject.GetComponent<UIEventListener>();
			if (null == evt)
				evt = gameObject.AddComponent<UIEventListener>();

			int baseUid = (int)selfItem.baseItem.uid;
			// For this base uid only, the FirstSoulStone hint is attached to this slot while the
			// soul stone frame is active, and removed otherwise.
			if (baseUid == 390006)
			{
				IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SOUL_STONE_FRAME);
				if (frame != null && frame.bActive)
				{
					UIHintManager.AddHintBtn("FirstSoulStone",evt);
				}
				else
				{
					UIHintManager.RemoveHintBtn("FirstSoulStone");
				}
			}
		}

		InvGameItem rightItem = observedItem;
		if (rightItem != null)
		{
			// The level label is checked on every call, so a level change on the same item object
			// still shows.
			string str = "Lv." + rightItem.mSoulStone.m_nLevel;
			if (str != m_level.text)
			{
				m_level.text = str;
			}
		}

		if (mItem != rightItem)
		{
			mItem = rightItem;
			
			ItemBase iBase = rightItem != null ? rightItem.baseItem : null;
			
			if (iBase != null)
			{
				m_name.Key = rightItem.baseItem.name;
				m_level.text = "Lv." + rightItem.mSoulStone.m_nLevel;
				
				m_name.gameObject.GetComponent<UILabel>().color = rightItem.mSoulStone.ItemColor;

			}
			else
			{
				
				m_name.Key = string.Empty;
				m_level.text = string.Empty;

			}

			// Item Num
			if (label != null)
			{
				// Counts of 1 or less show no number.
				if (rightItem != null && rightItem.m_ItemNum > 1)
				{
					label.text = rightItem.m_ItemNum.ToString();
				}
				else
				{
					label.text = string.Empty;
				}
			}
			
			if (qualityMask != null )
			{
				if(rightItem != null)
				{
					string itemNameStr = GetItemMaskName(rightItem.ItemQuality);
					
					if (itemNameStr != string.Empty)
					{
						qualityMask.enabled = true;
						qualityMask.spriteName = itemNameStr;
					}
					else
					{
						qualityMask.enabled = false;
					}
				}
				else
				{
					qualityMask.enabled = false;
				}
				
			}
			
			if (icon != null)
			{
				if(iBase == null)
				{
					if(icon.enabled !=false)
					{
						icon.enabled = false;
					}
					
					if (!background.enabled)
					{
						background.enabled = true;
					}
					
				}
				else
				{
					icon.enabled = true;
					
					// The atlas lookup runs only when the sprite name changes; OnLoaded then
					// applies the atlas and iconOffset.
					if (icon.spriteName != iBase.iconName)
					{
						icon.spriteName = iBase.iconName;
						
						
						GameConfig.Instance.IconSet.FindAtlasBySpriteName(iBase.iconName, OnLoaded);
						
					}
					
					icon.enabled = true;
					
					if (null != icon.atlas && hideBg)
					{
						background.enabled = true;
					}
					else if (!background.enabled)
					{
						background.enabled = true;
					}
				}
				
			}
        }
    }
	/// <summary>
	/// Sets the atlas before the sprite name so the name is resolved in the loaded atlas.
	/// </summary>
	private void OnLoaded(UIAtlas atlas, string spriteName)
	{
		icon.atlas = atlas;
		icon.spriteName = spriteName;
		icon.transform.localPosition = iconOffset;
	}
	
}

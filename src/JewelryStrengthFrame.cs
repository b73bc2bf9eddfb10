/*
 * Runs a jewelry upgrade panel with a strengthen slot for the item being upgraded and an optional
 * merge slot for a second item. RefreshUI reads itemStrengthen.dic, keyed by the item's base uid
 * and indexed by its current upgrade level, to fill the attribute bonuses, success chance,
 * material count and gold cost. UpdateMergeItem switches to the merge view, and ClearMergeInfo
 * switches back. ClearInfo empties both slots through their static m_item fields and disables the
 * buttons. SocketGemManager events clear the slots, and WingManager's result event picks the
 * success or fail effect.
 */
using UnityEngine;

public class JewelryStrengthFrame:IFrame {

	/// <summary>
	/// Set in Awake, so it holds the panel that woke most recently.
	/// </summary>
	public static JewelryStrengthFrame instance;
	public UIEventListener btn_Strength;
	public UIEventListener btn_Merge;
///按钮sprite
	public UISprite sp_btnStrength;
	public UISprite sp_btnMerge;
	public UILabel loc_Attr1;
	public UILabel loc_Attr2;
	public UIjewelryStrengthSlot mSlot;
	public UIJewelryMergeSlot nSlot;
	public UISprite daoju1;
	public GameObject sp_Gold;
	public UILabel daoju1Num;
	public UILabel lb_GoldNum;
	public UILabel loc_successRate;
	public GameObject useDaojuTitle;
	public Transform m_progressTr;
	public GameObject go_ProgressEffect;
	public GameObject go_Success;
    public GameObject go_Fail;
	/// <summary>
	/// Bounds for the random progress-bar duration given to ProgressFrame.SetCall; with the default
	/// (3,5), each strengthen picks a float from 3 to 5.
	/// </summary>
	public Vector2 progressTime = new Vector2(3,5);

	/// <summary>
	/// Each time the panel is shown, effects left over from an earlier attempt are hidden and both
	/// slots are emptied, so it opens blank with its buttons disabled.
	/// </summary>
	protected override void OnActive(bool active)
	{
		base.OnActive(active);
		if(active)
		{
			if(go_ProgressEffect.activeSelf)
			{
				go_ProgressEffect.SetActive(false);
			}
			if(go_Success.activeSelf)
			{
				go_Success.SetActive(false);
			}
			if(go_Fail.activeSelf)
			{
				go_Fail.SetActive(false);
			}
			ClearInfo();
		}
	}

	void Awake()
	{
		instance = this;
	}
	void Start()
	{
		btn_Strength.onClick += OnClickBtnStrength;
		btn_Merge.onClick += OnClickBtnMerge;
		// These are paired with the removals in OnDestroy, so the managers never call back into a
		// destroyed panel.
		SocketGemManager.MySocketGemManager.onUnEquipItem += ClearInfo;
		SocketGemManager.MySocketGemManager.OnUnEquipMergeSlot += ClearMergeInfo;
        WingManager.MyWingManager.onWingReturn += OnWingReturn;
	}

    void OnWingReturn(bool bSuccess)
    {
        // bSuccess picks which of the two effect objects is passed to NGUITools.ResetGameObject.
        NGUITools.ResetGameObject(bSuccess ? go_Success : go_Fail);
    }

	void OnDestroy()
	{
		SocketGemManager.MySocketGemManager.onUnEquipItem -= ClearInfo;
		SocketGemManager.MySocketGemManager.OnUnEquipMergeSlot -= ClearMergeInfo;
        WingManager.MyWingManager.onWingReturn -= OnWingReturn;
	}

	/// <summary>
	/// Hides the merge item and nulls UIJewelryMergeSlot.m_item, so the next strengthen click takes
	/// the material-and-gold path. It also shows the cost widgets again that UpdateMergeItem hid.
	/// </summary>
	void ClearMergeInfo()
	{
		if(nSlot!=null)
		{
			nSlot.icon.gameObject.SetActive(false);
			nSlot.qualityMask.gameObject.SetActive(false);
			UIJewelryMergeSlot.m_item = null;
		}
		// nChance is stored per 10000; dividing by 10000.0f and multiplying by 100 gives a
		// percent, so 7500 shows "75%" and 1250 shows "12.5%".
		loc_successRate.text = (itemStrengthen.dic[(int)mSlot.ObservedItem.baseItem.uid].nChance[mSlot.ObservedItem.m_nItemUpgradeLevel]/10000.0f*100).ToString() +"%";
		daoju1.gameObject.SetActive(true);
		daoju1Num.gameObject.SetActive(true);
		sp_Gold.SetActive(true);
		useDaojuTitle.SetActive(true);
		lb_GoldNum.gameObject.SetActive(true);
	}

	void OnClickBtnStrength(GameObject go)
	{
		int uid = (int)mSlot.ObservedItem.baseItem.uid;
		// The current level indexes the per-level arrays, so these are the costs of the step from
		// this level to the next.
		int strengLv = mSlot.ObservedItem.m_nItemUpgradeLevel;
		if(itemStrengthen.dic.ContainsKey(uid))
		{
			// With no merge item, three local checks run in order: material, then gold, then the
			// level cap. The first failure shows a floating message and nothing is sent. Only the
			// first entry of nItemID is checked as the material.
			if(UIJewelryMergeSlot.m_item == null)
			{
				if(itemStrengthen.dic[uid].nItemNum[strengLv] > Hero.MyHero.ItemNumInPack((int)itemStrengthen.dic[uid].nItemID[0]))
				{
					UIFontEffectManager.AddFontEffect("NotEnoughItem", null);
					return;
				}
				
				if(itemStrengthen.dic[uid].nGold[strengLv] > Hero.MyHero.Gold)
				{
					UIFontEffectManager.AddFontEffect("NotEnoughMoney", null);
					return;
				}
				
				// nlevel[0] acts as the cap: with nlevel[0] = 10, an item at level 10 is rejected
				// with "reachTop".
				if(mSlot.ObservedItem.m_nItemUpgradeLevel >= itemStrengthen.dic[uid].nlevel[0])
				{
					UIFontEffectManager.AddFontEffect("reachTop", null);
					return;
				}
				else
				{
					// This branch passes 0 as the second uid. The progress bar then runs at
					// m_progressTr's position and calls OnStrength when it ends, which only hides
					// the progress effect.
					NetLogic.Instance.Jewelry_qianghua(mSlot.ObservedItem.ItemUID,0);
					ProgressFrame.m_Pos = m_progressTr.position;
					ProgressFrame.SetCall(OnStrength,Random.Range(progressTime.x, progressTime.y),"Strengthing");
					NGUITools.ResetGameObject(go_ProgressEffect);
				}

			}else
			{
				// The merge branch sends nSlot's item uid with no local cost or cap check and no
				// progress bar.
				NetLogic.Instance.Jewelry_qianghua(mSlot.ObservedItem.ItemUID,nSlot.ObservedItem.ItemUID);			}
		}
	}
	
	void OnStrength(params object[] args)
	{
		go_ProgressEffect.SetActive(false);
	}
	
	void OnClickBtnMerge(GameObject go)
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_JEWELRY_MERGE_LIST_FRAME);
	}

	/// <summary>
	/// Attribute labels read index strengthLv+1, the bonus at the next level, while chance,
	/// material and gold read index strengthLv. At level 2, for example, type1num[3] is shown
	/// beside nGold[2]. The buttons are re-enabled even when the table has no row.
	/// </summary>
	public void RefreshUI()
	{
		if(mSlot != null)
		{
			mSlot.icon.gameObject.SetActive(true);
			mSlot.qualityMask.gameObject.SetActive(true);
		}
		if(nSlot != null)
		{
			nSlot.icon.gameObject.SetActive(false);
			nSlot.qualityMask.gameObject.SetActive(false);
		}

		daoju1.gameObject.SetActive(true);
		daoju1Num.gameObject.SetActive(true);
		sp_Gold.SetActive(true);
		useDaojuTitle.SetActive(true);
		lb_GoldNum.gameObject.SetActive(true);
		
		// With no observed item both values stay 0, so the labels are filled only if the table has
		// a row for uid 0.
		int strengthLv = 0;
		int previousUid = 0;

		if(mSlot.ObservedItem != null)
		{
			strengthLv = mSlot.ObservedItem.m_nItemUpgradeLevel;
			previousUid = (int)mSlot.ObservedItem.baseItem.uid;
		}

		if(itemStrengthen.dic.ContainsKey(previousUid))
		{
			loc_Attr1.text = Localization.Localize(EquipPropertyDefine.Instance.getEquipPropertyName(itemStrengthen.dic[previousUid].type1)) + "+" + itemStrengthen.dic[previousUid].type1num[strengthLv+1];
			// A type2 of -1 marks a row with a single attribute, so the second label is hidden.
			if(itemStrengthen.dic[previousUid].type2 !=-1)
			{
				loc_Attr2.gameObject.SetActive(true);
				loc_Attr2.text = Localization.Localize(EquipPropertyDefine.Instance.getEquipPropertyName(itemStrengthen.dic[previousUid].type2)) + "+" + itemStrengthen.dic[previousUid].type2num[strengthLv+1];
			}else
			{
				loc_Attr2.gameObject.SetActive(false);
			}
			loc_successRate.text = (itemStrengthen.dic[previousUid].nChance[strengthLv]/10000.0f*100).ToString() +"%";
			daoju1Num.text = itemStrengthen.dic[previousUid].nItemNum[strengthLv].ToString();
			lb_GoldNum.text = itemStrengthen.dic[previousUid].nGold[strengthLv].ToString();
			sp_Gold.SetActive(true);
			useDaojuTitle.SetActive(true);
			int itemID = (int)itemStrengthen.dic[previousUid].nItemID[0];

			// The icon is changed only when the material differs. The matching atlas is then
			// applied through OnAtlasLoaded.
			if (daoju1.spriteName != itemconfig.dic[itemID].iconName)
			{
				daoju1.spriteName = itemconfig.dic[itemID].iconName;
				GameConfig.Instance.IconSet.FindAtlasBySpriteName(itemconfig.dic[itemID].iconName,OnAtlasLoaded);
			}
		}
		btn_Strength.gameObject.GetComponent<BoxCollider2D>().enabled = true;
		btn_Merge.gameObject.GetComponent<BoxCollider2D>().enabled = true;
		Gray(sp_btnStrength,false);
		Gray(sp_btnMerge,false);
	}

	/// <summary>
	/// The merge view shows a fixed "100%" and hides every cost widget; RefreshUI or ClearMergeInfo
	/// shows them again.
	/// </summary>
	public void UpdateMergeItem()
	{
		loc_successRate.text = "100%";
		daoju1.gameObject.SetActive(false);
		daoju1Num.gameObject.SetActive(false);
		sp_Gold.SetActive(false);
		useDaojuTitle.SetActive(false);
		lb_GoldNum.gameObject.SetActive(false);

		if(nSlot!=null)
		{
			nSlot.icon.gameObject.SetActive(true);
			nSlot.qualityMask.gameObject.SetActive(true);
		}

	}
	void OnAtlasLoaded(UIAtlas atlas, string spriteName)
	{
		daoju1.atlas = atlas;
		daoju1.spriteName = spriteName;
	}

	/// <summary>
	/// m_item is static on both slot classes, so clearing it here affects every slot of that type.
	/// Colliders are turned off and the sprites dimmed, so no click reaches the handlers with empty
	/// slots.
	/// </summary>
	public void ClearInfo()
	{
		if(mSlot != null)
		{
			mSlot.icon.gameObject.SetActive(false);
			mSlot.qualityMask.gameObject.SetActive(false);
			UIjewelryStrengthSlot.m_item = null;
		}
		if(nSlot != null)
		{
			nSlot.icon.gameObject.SetActive(false);
			nSlot.qualityMask.gameObject.SetActive(false);
			UIJewelryMergeSlot.m_item = null;
		}
		loc_Attr1.text = string.Empty;
		loc_Attr2.text = string.Empty;
		lb_GoldNum.text = string.Empty;
		loc_successRate.text = string.Empty;
		daoju1Num.text = string.Empty;
		daoju1.gameObject.SetActive(false);
		sp_Gold.SetActive(false);
		useDaojuTitle.SetActive(true);		
		btn_Strength.gameObject.GetComponent<BoxCollider2D>().enabled = false;
		btn_Merge.gameObject.GetComponent<BoxCollider2D>().enabled = false;
		Gray(sp_btnStrength,true);
		Gray(sp_btnMerge,true);
	}

	/// <summary>
	/// Only alpha changes: 0.15 when dimmed and 1.0 otherwise, with the RGB kept.
	/// </summary>
	public static void Gray(UISprite sp,bool isGray)
	{
		Color c = sp.color;
		c.a = isGray?0.15f:1.0f;
		sp.color = c;
	}
}

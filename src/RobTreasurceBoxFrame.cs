/*
 * Drives a chest screen made of four parts: a scrolling menu of chests built from ChestManager, a
 * 3-, 4- or 5-piece splinter panel for the shown chest, four rob-target player slots, and buttons
 * that send requests through ChestManager. ChestManager events feed the screen. onOpenUI shows the
 * frame, onRefreshUI redraws the current chest and onRefreshPlayer refills the player slots. On
 * activation InitMenu rebuilds the menu entries and ShowMenu then shows the chest at nMenuIndex.
 * Update polls that chest's status each frame. m_curMenu (shown chest) and m_selectId (chest of
 * the selected splinter) are shared state, and -1 in either means nothing chosen.
 */
using UnityEngine;
using System.Collections.Generic;

public class RobTreasurceBoxFrame : IFrame
{
	public UIDyGridPannel menuPannel;

	public UIEventListener btn_directPick;
	public UIEventListener btn_freeWar;
	public UIEventListener btn_Obtain;
	public UIEventListener btn_Refresh;
	public UIEventListener btn_BuyNum;
    public UIRobBoxPlayerSlot[] pl_Slot;
	public GameObject go_Three;
	public GameObject go_four;
	public GameObject go_Five;
	public UISplinterSlot[] ss_Three;
	public UISplinterSlot[] ss_four;
	public UISplinterSlot[] ss_five;
	public UILocalize loc_Name;
	public UILocalize loc_Obtain;
	public UILocalize loc_CombingLeft;
	public UILocalize loc_FreeWarText;
	public UILocalize loc_WarLeft;
	public UISprite icon_Result;
	public UILocalize loc_Result;
	public UILabel lb_Result;
	public UIEventListener btn_Result;
	public UIEventListener btn_Left;
	public UIEventListener btn_Right;
	public UISprite sp_Quality_Result;
	/// <summary>
	/// Every widget under the obtain button, cached once so that Update can fade or restore them
	/// all together.
	/// </summary>
	private UIWidget[] ws_Obtain;

	protected override void Start()
	{
		ws_Obtain = btn_Obtain.gameObject.GetComponentsInChildren<UIWidget>();
		base.Start();
	}

	void OnDestroy()
	{
		// Removes the three handlers added in OnLoad. The new delegates wrap the same target and
		// method, so they compare equal and the removal matches. Without this the manager would
		// keep calling a destroyed frame.
		ChestManager.MyChestManager.onRefreshPlayer -= new ChestManager.voidDelgate(onRefreshPlayer);
		ChestManager.MyChestManager.onRefreshUI -= new ChestManager.voidDelgate(onRefreshUI);
		ChestManager.MyChestManager.onOpenUI -= new ChestManager.voidDelgate(onOpenUI);
	}

	/// <summary>
	/// The server's chest data has come (ChestManager.OpenUI asked for it): the screen opens on it.
	/// </summary>
	private void onOpenUI()
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ROB_TREASURE_BOX_FRAME);
	}

	private void onRefreshUI()
	{
		// Stays -1 until ShowMenu has run once, so there is nothing to redraw before that.
		if (m_curMenu >= 0) 
		{
			ShowMenu(m_curMenu);
		}
	}

	/// <summary>
	/// Turns icon_h on only for the slot equal to the static UISplinterSlot.s_Select, and only
	/// while the selected splinter belongs to the shown chest. Every other slot in all three
	/// layouts is turned off. Example: pick a splinter of chest 2, then switch to chest 5, and no
	/// slot is lit.
	/// </summary>
	public void UpdateSelect()
	{
		foreach(var ss in ss_Three)
		{
			if(m_curMenu == m_selectId && ss == UISplinterSlot.s_Select)
			{
				ss.icon_h.enabled = true;
			}
			else
			{
				ss.icon_h.enabled = false;
			}
		}

        foreach (var ss in ss_four)
        {
            if (m_curMenu == m_selectId && ss == UISplinterSlot.s_Select)
            {
                ss.icon_h.enabled = true;
            }
            else
            {
                ss.icon_h.enabled = false;
            }
        }

        foreach (var ss in ss_five)
        {
            if (m_curMenu == m_selectId && ss == UISplinterSlot.s_Select)
            {
                ss.icon_h.enabled = true;
            }
            else
            {
                ss.icon_h.enabled = false;
            }
        }
	}
	
	public override void OnLoad()
	{
        base.OnLoad();
		btn_freeWar.onClick += OnFreeWar;
		// Each subscription here is removed again in OnDestroy.
		ChestManager.MyChestManager.onRefreshPlayer += new ChestManager.voidDelgate(onRefreshPlayer);
		ChestManager.MyChestManager.onRefreshUI += new ChestManager.voidDelgate(onRefreshUI);
		ChestManager.MyChestManager.onOpenUI += new ChestManager.voidDelgate(onOpenUI);

		btn_Left.onClick += delegate(GameObject go)
		{
			// Pages the menu one step at a time. The right arrow moves only while curGridIndex is
			// below PageCount - 5, so with PageCount 8 it stops at index 3.
			if(menuPannel.curGridIndex > 0)
			{
				menuPannel.SpringTo(-1);
			}
		};

		btn_Right.onClick += delegate(GameObject go)
		{
			if(menuPannel.curGridIndex < (menuPannel.PageCount - 5))
			{
				menuPannel.SpringTo(1);
			}
		};

		btn_Result.onClick += delegate(GameObject go)
        {
			// Shows the chest's tooltip at the touch point. The Use action, which calls OnUseItem,
			// is offered only when the player holds at least one of this chest.
			if(m_curMenu >= 0)
			{
				InvGameItem ivn = ChestManager.MyChestManager.GetFirstChest(m_curMenu);
				int num = ChestManager.MyChestManager.GetChestHaveNum(m_curMenu);
				if(num > 0)
				{
					//使用
					ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, false, false,
					                                    ivn, new Callback[]{OnUseItem}, new string[] {"Use"}, false, false, false);
				}
				else
				{
					ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, false, false,
					                                    ivn, null, null, false, false, false);
				}
			}
        };

		btn_Obtain.onClick += delegate(GameObject go)
		{
			// Only a Chest_Normal chest that IsCanCombineChest allows sends ApplyGetChest. During
			// Chest_CoolDown this click does nothing, and btn_directPick is the action Update
			// shows instead.
			ChestStatus cs = ChestManager.MyChestManager.m_ChestStatus[m_curMenu];
			switch(cs)
			{
			case ChestStatus.Chest_CoolDown: break;
			case ChestStatus.Chest_Normal: 
				//合成提示
				if(ChestManager.MyChestManager.IsCanCombineChest(m_curMenu))
				{
					ChestManager.MyChestManager.ApplyGetChest(m_curMenu);
				}
				break;
			}
		};

		btn_directPick.onClick += delegate(GameObject go) 
		{
			// Update shows this button only while the shown chest is in Chest_CoolDown.
			ChestManager.MyChestManager.ApplyStopCooldown(m_curMenu);
		};

		btn_Refresh.onClick += delegate(GameObject go)
		{
			// Needs a selected splinter slot and sends that slot's chest id and piece index. The
			// onShaLou(true) call here is matched by onShaLou(false) in onRefreshPlayer when the
			// answer arrives. With no slot selected, the ChestRefreshPlayerFail text effect shows
			// instead. If IsCanRefreshPlayer is false, the click does nothing.
			if(null != UISplinterSlot.s_Select)
			{
				if(ChestManager.MyChestManager.IsCanRefreshPlayer)
				{
					if(GlobalTools.Instance.onShaLou != null)
					{
						GlobalTools.Instance.onShaLou(true);
					}
					ChestManager.MyChestManager.ApplyRefreshPlayerInfo(UISplinterSlot.s_Select.m_Id, UISplinterSlot.s_Select.index);
				}
			}
			else
			{
				UIFontEffectManager.AddFontEffect("ChestRefreshPlayerFail", null, true, 3f, 0.2f, 0f, 0.3f, 0.0f,
				                                  false, false, 0, 20f, 20f);
			}
		};

		btn_BuyNum.onClick += delegate(GameObject go)
		{
			ChestManager.MyChestManager.ApplyBuyRobTime(m_curMenu);
		};
	}

	private void OnUseItem()
	{
		ChestManager.MyChestManager.UseChest(m_curMenu);
	}

	/// <summary>
	/// Write-only. A slot copies its name key to loc_Name and its chest id to m_selectId. Null
	/// resets the id to -1 and the key to empty. Either way the highlights are then redrawn.
	/// </summary>
	public UISplinterSlot Slect
	{
		set
		{
			if(null != value)
			{
				loc_Name.Key = value.loc_Name.key;
				m_selectId = value.m_Id;
			}
			else
			{
				m_selectId = -1;
				loc_Name.Key = string.Empty;
			}
			UpdateSelect();
		}
	}

	/// <summary>
	/// Fills pl_Slot in list order and clears the rest up to index 3. With 2 players, slots 0-1 get
	/// data and slots 2-3 are emptied. Needs at least four slots and at most four players.
	/// </summary>
	private void onRefreshPlayer()
	{
		if(GlobalTools.Instance.onShaLou != null)
		{
			GlobalTools.Instance.onShaLou(false);
		}
		List<PKPlayerInfo> plist = ChestManager.MyChestManager.m_RobPlayer;
		for(int i = 0;i < plist.Count; i ++)
		{
			pl_Slot[i].Info = plist[i];
		}

		for(int i = plist.Count; i < 4; i ++)
		{
			pl_Slot[i].Info = null;
		}

	}
	
	void OnFreeWar(GameObject go)
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ROB_TREASURE_BOX_DES_FRAME, null);
	}

	protected override void OnActive(bool active)
	{
        base.OnActive(active);
		if(active)
		{
			// Clears both the frame's selection and the static s_Select so that no highlight
			// carries over from an earlier visit. InitMenu must run before ShowMenu, because
			// ShowMenu walks the menus list.
			Slect = null;
			UISplinterSlot.s_Select = null;
			InitMenu();
			// The chest at nMenuIndex is shown and the grid springs to it. m_ShowMenu is reset to
			// -1 by the next Update.
			int index = m_ShowMenu = ChestManager.MyChestManager.nMenuIndex;
			ShowMenu(m_ShowMenu);
			menuPannel.ResetPosition();
			menuPannel.SpringTo(index);

			// Same slot fill as onRefreshPlayer, using whatever players the manager already holds.
			List<PKPlayerInfo> plist = ChestManager.MyChestManager.m_RobPlayer;
			for(int i = 0;i < plist.Count; i ++)
			{
				pl_Slot[i].Info = plist[i];
			}
			
			for(int i = plist.Count; i < 4; i ++)
			{
				pl_Slot[i].Info = null;
			}
		}
	}

	protected override void Update ()
	{
        base.Update();

		// Rewritten every frame, so the left-rob count and the free-war label follow the manager
		// without events.
		loc_WarLeft.RepacleText = new string[] {ChestManager.MyChestManager.m_nLeftRobTime.ToString()};
		loc_WarLeft.Key = "RobLeftTime";

		if(m_ShowMenu >= 0)
		{
			m_ShowMenu = -1;
		}

		if(!ChestManager.MyChestManager.mbAvoidBattle)
		{
			loc_FreeWarText.Key = "FreeWar";
		}
		else
		{
			loc_FreeWarText.Key = "FreeWaring";
		}

		if(m_curMenu >= 0)
		{
			ChestStatus cs = ChestManager.MyChestManager.m_ChestStatus[m_curMenu];
			int num = ChestManager.MyChestManager.GetChestHaveNum(m_curMenu);
			lb_Result.text = num.ToString();
			switch(cs)
			{
			case ChestStatus.Chest_CoolDown: 

				// In cooldown the obtain button is faded to alpha 0.15, and the countdown and the
				// direct-pick button are shown.
				foreach(var widget in ws_Obtain)
				{
					Color col = widget.color;
					col.a = 0.15f;
					widget.color = col;
				}
				loc_CombingLeft.gameObject.SetActive(true);
				System.TimeSpan leftTime = ChestManager.MyChestManager.GetCombineLeftTime(m_curMenu);
				string res = string.Empty;
				// Under a day, the TimeSpan text is parsed back as a time of day and printed as
				// HH:mm:ss. From one day up, total hours lead and the parts are unpadded, so 1 day
				// 2 h 5 min 7 s gives "26:5:7". A remaining time of zero or less leaves res empty.
				if(leftTime.TotalMinutes > 0)
				{
					if(leftTime.Days > 0)
					{
						res = (leftTime.Days * 24 + leftTime.Hours).ToString() + ":" + leftTime.Minutes + ":" + leftTime.Seconds;
					}
					else
					{
                        res = System.Convert.ToDateTime(leftTime.ToString()).ToString("HH:mm:ss");
					}
				}
			    loc_CombingLeft.RepacleText = new string[]{res};
				loc_CombingLeft.Key = "TreasureBoxLeftTime";

				loc_Obtain.Key = "Compound";
				btn_directPick.gameObject.SetActive(true);


				break; //合成宝箱
			case ChestStatus.Chest_Normal: 
				
				// Full alpha only when the chest can be combined, otherwise the same 0.15 fade as
				// in cooldown.
				if(ChestManager.MyChestManager.IsCanCombineChest(m_curMenu))
				{
					foreach(var widget in ws_Obtain)
					{
						Color col = widget.color;
						col.a = 1.0f;
						widget.color = col;
					}
				}
				else
				{
					foreach(var widget in ws_Obtain)
					{
						Color col = widget.color;
						col.a = 0.15f;
						widget.color = col;
					}
				}
				loc_CombingLeft.gameObject.SetActive(false);
				loc_Obtain.Key = "Compound";
				btn_directPick.gameObject.SetActive(false);

				break;
			}
		}
	}

	/// <summary>
	/// Empties every slot. With bclean true it also clears the manager's shared m_RobPlayer, so
	/// later fills find no players until new data comes.
	/// </summary>
	public void ClearPlayerInfo(bool bclean)
	{
		foreach(var info in pl_Slot)
		{
			info.Info = null;
		}
		if(bclean)
		{
			ChestManager.MyChestManager.m_RobPlayer.Clear();
		}
	}

	private void OnChestResultIconLoaded(UIAtlas atlas, string spName)
	{
		icon_Result.atlas = atlas;
		icon_Result.spriteName = spName;
	}
	
	/// <summary>
	/// Hides all three layouts and then shows only the one matching the piece count. Any count
	/// other than 3, 4 or 5 leaves all three hidden. Each slot gets the chest id and its piece
	/// index and is refreshed. The slot at nChestIndex is clicked with clean false. If nChestIndex
	/// is past the layout, slot 0 is clicked on each pass, so a value of 4 with 3 pieces clicks it
	/// three times.
	/// </summary>
	public void ShowMenu(int index)
	{
		go_Three.SetActive(false);
		go_four.SetActive(false);
		go_Five.SetActive(false);

		string name = ChestManager.MyChestManager.GetChestIcon(index);
		// The icon is looked up only when the sprite name changes. OnChestResultIconLoaded sets
		// atlas and sprite when the lookup answers.
		if(icon_Result.spriteName != name)
		{
			GameConfig.Instance.IconSet.FindAtlasBySpriteName(name, OnChestResultIconLoaded);
		}
		
		loc_Result.Key = ChestManager.MyChestManager.GetChestNameKey(index);
		// Set before the mask loop and before GetFirstChest(m_curMenu) reads it.
		m_curMenu = index;
	    foreach(var menu in menus)
		{
	    	if(menu.Index != index)
	    	{
	    		menu.sp_Mask.enabled = false;
	    	}
	    	else
	    	{
	    		menu.sp_Mask.enabled = true;
	    	}
	    }
		int num = ChestManager.MyChestManager.GetChestPiecesNum(index);

		//SetChestQuality;
		InvGameItem one = ChestManager.MyChestManager.GetFirstChest(m_curMenu);
		sp_Quality_Result.spriteName = UIItemSlot.GetQualityMaskName(one.ItemQuality);
		switch(num)
		{
		case 3:
			go_Three.SetActive(true);
			for(int i = 0; i < 3; i ++)
			{
				ss_Three[i].m_Id = index;
				ss_Three[i].index = i;
				ss_Three[i].UpdateShow();
				if(i == ChestManager.MyChestManager.nChestIndex)
				{
					ss_Three[i].clean = false;
					ss_Three[i].OnClick();
				}
				else if(ChestManager.MyChestManager.nChestIndex >= 3)
				{
					ss_Three[0].OnClick();
				}
			}
			break;
		case 4:
			go_four.SetActive(true);
			for(int i = 0; i < 4; i ++)
			{
				ss_four[i].m_Id = index;
				ss_four[i].index = i;
				ss_four[i].UpdateShow();
				if(i == ChestManager.MyChestManager.nChestIndex)
				{
					ss_four[i].clean = false;
					ss_four[i].OnClick();
				}
				else if(ChestManager.MyChestManager.nChestIndex >= 4)
				{
					ss_four[0].OnClick();
				}
			}
			break;
		case 5:
			go_Five.SetActive(true);
			for(int i = 0; i < 5; i ++)
			{
				ss_five[i].m_Id = index;
				ss_five[i].index = i;
				ss_five[i].UpdateShow();
				if(i == ChestManager.MyChestManager.nChestIndex)
				{
					ss_five[i].clean = false;
					ss_five[i].OnClick();
				}
				else if(ChestManager.MyChestManager.nChestIndex >= 5)
				{
					ss_five[0].OnClick();
				}
			}
			break;
		}
		// Slot clicks above may change the selection, so the highlights are redrawn last.
		UpdateSelect();
	}

	/// <summary>
	/// Index of the shown chest, or -1 before the first ShowMenu.
	/// </summary>
	int m_curMenu = -1;
	int m_selectId = -1;
	/// <summary>
	/// Filled by InitMenu, where list position equals each entry's Index and the chest index.
	/// </summary>
	List<UIRobTreasuceMenu> menus = new List<UIRobTreasuceMenu>();
	int m_ShowMenu = -1;

	private void OnChangeMenu(GameObject go)
	{
		for(int i = 0; i < menus.Count; i ++)
		{
			if(go == menus[i].gameObject)
			{
				ShowMenu(i);
				break;
			}
		}
	}
	
	/// <summary>
	/// Asks the grid for one child per chest and binds each child. The handler is removed before it
	/// is added, so reused children do not collect duplicates across activations.
	/// </summary>
	private void InitMenu()
	{
		go_Three.SetActive(false);
		go_four.SetActive(false);
		go_Five.SetActive(false);

		menus.Clear();

		int num = ChestManager.MyChestManager.GetChestNum();
		menuPannel.Create(num);
		List<GameObject> goList = menuPannel.Childs;
		for(int i = 0; i < goList.Count; i ++)
		{
			GameObject item = goList[i];
			UIRobTreasuceMenu menu = item.GetComponent<UIRobTreasuceMenu>();
			menu.Index = i;
			menus.Add(menu);
			UIEventListener listener = item.GetComponent<UIEventListener>();
	    	listener.onClick -= new UIEventListener.VoidDelegate(OnChangeMenu);
            listener.onClick += OnChangeMenu;
   		}
	}
}

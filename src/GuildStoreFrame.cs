/*
 * Drives the guild store window. It pages through the items held by GuildStoreManage, shows a row
 * of page dots, and lets the player select an item to see its tooltip or a model preview on a
 * dummy. Start wires the buttons, subscribes to hero attribute changes and starts a
 * once-per-second countdown. ShowMenu rebuilds the dots, and ShowPage fills the slots for one
 * page. The selection lives only in each slot's sp_h.enabled flag, which OnClickItem sets and
 * OnPreview and OnDetail read back. DressModels, WeaponId and WindId are a working copy of the
 * hero's looks; they are refilled on activation and overwritten by each preview.
 */
using UnityEngine;
using System .Collections.Generic ;
public class GuildStoreFrame : IFrame
{
	/// <summary>
	/// Set in Awake so other code can reach the live frame; it holds whichever instance woke last.
	/// </summary>
	public static GuildStoreFrame Instance;
	public UIGuildStoreItemSlot[] slots;
	public UIEventListener pointTemplate;
	public UIEventListener btn_Preview;
	public UITooltip tooltip;//详情
	public InGameDummy dumyPreview;//预览模型
	public UIEventListener btn_Detail;//预览详细Tip
	/// <summary>
	/// Horizontal spacing, in local units, between neighbouring page dots placed by ShowMenu.
	/// </summary>
	private float PointDistance = 50f;
	public GameObject go_Des;//Tip
	public UILabel lab_GuildStoreLevel;
	public UILocalize lab_Countdown;
	public UIEventListener btn_StoreUpgrade;
	public UIEventListener btn_Donate;
	public UIEventListener btn_RefreshGuildStore;
	public UILabel lab_Gold;
	public UILabel lab_Gem;
	public UILabel lab_Cont;
	/// <summary>
	/// Highlight widgets of the page dots, parallel to m_Points by index; ShowPage toggles them so
	/// only the current page's dot is lit.
	/// </summary>
	private List<UIWidget> m_PointSps = new List<UIWidget>();
	private List<GameObject> m_Points = new List<GameObject>();

	/// <summary>
	/// Six dress slots indexed by EquipPart. OnActive fills them from the hero and OnPreview
	/// overwrites them per slot, so previewed pieces stay on the dummy until the frame is activated
	/// again.
	/// </summary>
	private int[] DressModels = new int[ 6 ];//模型数据
	private int WeaponId = -1;
	private int WindId = -1;
	
	/// <summary>
	/// Guards UpdateTime so the item list is requested once when the countdown runs out, not every
	/// second.
	/// </summary>
	bool isAutoRefresh = false ;
	
	void Awake ()
	{
		Instance = this;
	}
	
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if (active)
		{
			// Copies the hero's current dress models, weapon and wing into the preview state, so
			// each opening starts from what the hero wears.
			for (int i =0 ; i < 6 ; i ++)
			{
				RefreshGuildStoreLevel ();
				DressModels[i] = Hero.MyHero.DressingModels[i];
				WeaponId = Hero.MyHero.WeaponID ;
				WindId = Hero.MyHero.WingModelID;
			}
			ActivityManager.MyActivityManager.m_bGiftShine = false;
			RefreshGem ();
		}
	}

	/// <summary>
	/// Writes gem, gold and guild contribution to their labels. Any value above 10,000,000 is shown
	/// in thousands with a K suffix, so a contribution of 12,345,678 shows as 12345K, while exactly
	/// 10,000,000 is shown in full.
	/// </summary>
	public void  RefreshGem ()
	{
		string val = string.Empty ;
		if(Hero.MyHero.Gem > 10000000)
		{
			val = ( Hero.MyHero.Gem / 1000 ).ToString()+"K";
		}
		else
		{
			val = Hero.MyHero.Gem.ToString();
		}
		lab_Gem.text = val;
		
		string val1 = string.Empty ;
		if(Hero.MyHero.Gold > 10000000)
		{
			val1 = (Hero.MyHero.Gold / 1000).ToString()+"K";
		}
		else
		{
			val1 =Hero.MyHero.Gold.ToString();
		}
		lab_Gold.text = val1;
		
		string val2 = string.Empty ;
		int con = GuildManager.Instance.GetGuildContribution (Hero.MyHero.RoleId);
		if( con > 10000000)
		{
			val2 = (con / 1000).ToString()+"K";
		}
		else
		{
			val2 = con.ToString();
		}
		lab_Cont.text = val2;
	}
	
	/// <summary>
	/// Overload subscribed to Hero.onAttrDataChanged in Start; it updates only the gem label and
	/// does nothing until the hero's role data exists.
	/// </summary>
	void RefreshGem (Hero.E_ATTR_DATA type)
	{
		if (Hero.MyHero.myRoleData == null)
			return;
		string val = string.Empty ;
		if(Hero.MyHero.Gem > 10000000)
		{
			val = ( Hero.MyHero.Gem / 1000 ).ToString()+"K";
		}
		else
		{
			val = Hero.MyHero.Gem.ToString();
		}
		lab_Gem.text = val;
	}
	
	

	protected override void Start ()
	{
		base.Start ();
		btn_Donate.onClick += OnClickBtnDonate;
		btn_StoreUpgrade.onClick += OnClickBtnStoreUpgrade;
		RefreshGuildStoreLevel ();
		ShowMenu (0);
		
		// The refresh cost grows with each refresh: with RefreshCount 3 the box asks for 10 + 3*2
		// = 16 gems, and OK leads to onRefreshGuildStore.
		btn_RefreshGuildStore.onClick +=delegate(GameObject go) {   
                long num = 10 + GuildStoreManage.Instance.RefreshCount*2;
			    MessageBox.Show("RefreshGuildStoreItemTitle", "RefreshGuildStoreItemTip", new string[] { num.ToString() }, null, onRefreshGuildStore, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6);  
        };
		// Removed again in OnDestroy so the static event keeps no reference to a destroyed frame.
		Hero.onAttrDataChanged += RefreshGem;
		// UpdateTime runs immediately and then every second to drive the refresh countdown.
		InvokeRepeating ("UpdateTime",0,1f);
		RefreshGem ();
		
	}
	
	/// <summary>
	/// Recomputes the same cost as the prompt. The gem count must be strictly greater, so a player
	/// with exactly 16 gems facing a cost of 16 is sent to the gem-shortage flow instead.
	/// </summary>
	void  onRefreshGuildStore (object[] args)
	{
	   long num = 10 + GuildStoreManage.Instance.RefreshCount*2;
	   if(num <Hero.MyHero.Gem)
	   {
	    if(Game.Instance.NetWorkOk())
	    {
          NetLogic.Instance.RefreshGuildStoreItem ();
          if(GlobalTools.Instance .onShaLou != null)
          GlobalTools.Instance.onShaLou(true);
        }
       }
       else
      {  
		ExchangeManager .MyExchangeManager.OnGemLack();
	  }
	}
	
	public void RefreshGuildStoreLevel ()
	{
		lab_GuildStoreLevel.text = GuildManager.Instance .GetGuildStoreLevel().ToString();
	}
	
	/// <summary>
	/// Rebuilds the page dots for GuildStoreManage.m_nPageNum pages, clears any item selection,
	/// resets the info area to the description and shows the first page.
	/// </summary>
	public void ShowMenu (int i)
	{   
		RefreshGem ();
		GuildStoreManage.Instance.m_CurrentPage = i;
		go_Des.SetActive(true);
		tooltip.gameObject.SetActive (false);
		dumyPreview.gameObject.SetActive (false);
		// Old dots go back through the pool before the lists are cleared, so both lists describe
		// only the dots created below.
		foreach (GameObject go in m_Points)
		{
			ObjectPool.poolHandle.DestroyObject (go);
		}
		m_Points.Clear ();
		m_PointSps.Clear ();
		int pageNum = GuildStoreManage.Instance.m_nPageNum;
		for (int j = 0; j < pageNum; j++)
		{
			// Each dot is named by its page index; OnClickPage parses that name back to a page
			// number.
			GameObject go = (GameObject)ObjectPool.poolHandle.CreateObject (pointTemplate.gameObject, Vector3.zero, Quaternion.identity);
			go.name = j.ToString();
			m_Points.Add (go);
			UIEventListener obg = go.GetComponent<UIEventListener>();
			UIWegitSave um = go.GetComponent<UIWegitSave>();
			m_PointSps.Add(um.ws[0]);
			obg.onClick += OnClickPage;
			Transform tr = go.transform;
			tr.parent = pointTemplate.transform.parent;
			tr.localScale = Vector3.one;
			// Centres the row on the template's x: with 3 pages and a spacing of 50, the offsets
			// are -75, -25 and 25.
			tr.localPosition = new Vector3((j - pageNum / 2f) * PointDistance + pointTemplate.transform.localPosition.x, pointTemplate.transform.localPosition.y, pointTemplate.transform.localPosition.z);
		}
		//默认不选中物品
		foreach(UIGuildStoreItemSlot bt in slots)
		{
			bt.sp_h.enabled = false;
		}
		ShowPage(0);
	}
	
	public override void OnLoad ()
	{
		base.OnLoad ();
		// Hooks each slot's click to OnClickItem and points GuildStoreBuyOffsetControl at this
		// frame.
		foreach( UIGuildStoreItemSlot slot in slots )
		{
			slot.OnClickItem += OnClickItem;
			GuildStoreBuyOffsetControl.my.m_mf = this;
		}
		//按钮事件——模型预览
		btn_Preview.onClick += OnPreview;
		btn_Detail.onClick += OnDetail;
	}
	
	void OnDestroy()
	{
		Hero.onAttrDataChanged -= RefreshGem;
	}
	
	public void NextPage()
	{
		// Both step functions keep the page within 0 to m_nPageNum - 1 and ignore the request at
		// either end.
		if (GuildStoreManage.Instance.nItemPage < GuildStoreManage.Instance.m_nPageNum - 1)
			ShowPage (GuildStoreManage.Instance.nItemPage + 1);
	}

	public void LastPage()
	{
		if (GuildStoreManage.Instance.nItemPage > 0)
			ShowPage (GuildStoreManage.Instance.nItemPage - 1);
	}

	void OnPreview( GameObject go )
	{
		// Uses the first highlighted slot whose item is equipment, a mount or a single suit; with
		// no such selection nothing changes.
		InvGameItem item = null;
		foreach( UIGuildStoreItemSlot box in slots )
		{
			//获取选中物品
			if( box.m_GuildShowItem != null && box.sp_h.enabled == true )
			{
				//当是装备时
				if( box.m_GuildShowItem.IsEquipment () || box.m_GuildShowItem.baseItem.type == MyItems.SuitType.t_Mounts || box.m_GuildShowItem.baseItem.type == MyItems.SuitType.t_SingleSuit )
				{
					item = box.m_GuildShowItem;
					break;
				}
			}
		}
		//隐藏说明tip，显示模型
		if( item != null )
		{
			go_Des.SetActive (false);  
			//式样为装备时
			if( item.baseItem.type != MyItems.SuitType.t_Mounts && item.baseItem.type != MyItems.SuitType.t_SingleSuit )
			{
				dumyPreview.gameObject.SetActive (true);
				tooltip.gameObject.SetActive (false);
			 
				ItemBase.Slot slot = item.baseItem.slot;
				EquipPart equipPart = ItemBase.ConvertFromSlot (slot);
				//非武器时
				if( slot != ItemBase.Slot.Weapon )
				{
					DressModels[ (int)equipPart ] = (int)item.baseItem.eqpartID;
				}
				else
				{
					WeaponId = (int)item.baseItem.eqpartID;
				}
				
				// The dummy is cleared before the new appearance is applied.
				dumyPreview.ClearData ( );
				dumyPreview.SetRoleData( Hero.MyHero.RoleType, Hero.MyHero.Sex, DressModels, WeaponId, WindId );//显示模型
			}//套装
			else if( item.baseItem.type == MyItems.SuitType.t_SingleSuit )
			{
				dumyPreview.gameObject.SetActive (true);
				tooltip.gameObject.SetActive (false);
				// Single suit: each piece of the set is put on the dummy except weapon and belt
				// pieces, and the dummy is enlarged to 1.3.
				SingleSet setitems = item.GetSetBelongto;
				List<InvGameItem> itemlist = setitems.Equipments;
				foreach( InvGameItem itemequip in itemlist )
				{
					
					ItemBase.Slot slot = itemequip.baseItem.slot;
					EquipPart equipPart = ItemBase.ConvertFromSlot (slot);
					if( slot != ItemBase.Slot.Weapon && slot != ItemBase.Slot.Belt)
					{
						DressModels[ (int)equipPart ] = (int)itemequip.baseItem.eqpartID;
					}
				}
				dumyPreview.ClearData ( );
				dumyPreview.SetRoleData( Hero.MyHero.RoleType, Hero.MyHero.Sex, DressModels, WeaponId, WindId );//显示模型
				dumyPreview.mDummyPosition.transform.localScale = new Vector3( 1.3f, 1.3f, 1.3f );
			}//战宠坐骑
			else
			{
				dumyPreview.gameObject.SetActive (true);
				tooltip.gameObject.SetActive (false);
				
				// Mount: the item's EffectTime is the key into PetConfig.dic, and that entry's pet
				// prefab is shown at normal scale.
				int id = (int)item.baseItem.EffectTime;
				int id1 = PetConfig.dic [id].nPetPrefab;
				dumyPreview.SetPet (id1);
				dumyPreview.mDummyPosition.transform.localScale = new Vector3( 1f, 1f, 1f );
			}
		}
	}

	void OnDetail( GameObject go )
	{
		// Switches the info area to the tooltip for the first highlighted slot and shows the
		// preview button only if that item can be previewed.
		go_Des.SetActive (false);
		dumyPreview.gameObject.SetActive (false);
		tooltip.gameObject.SetActive (true);
		
		foreach( UIGuildStoreItemSlot box in slots )
		{
			if( box.sp_h.enabled == true )
			{
				tooltip.ShowToolTip (Vector3.zero, false, box.m_GuildShowItem);
				btn_Preview.gameObject.SetActive( box.m_GuildShowItem.IsEquipment () || box.m_GuildShowItem.baseItem.type == MyItems.SuitType.t_Mounts || box.m_GuildShowItem.baseItem.type == MyItems.SuitType.t_SingleSuit );
				break;
			}
		}
	}
	
	//点击物品时
	public void OnClickItem (int index)
	{
		// Highlights only the clicked slot; this flag is the selection that OnPreview and OnDetail
		// read.
		int i = 0;
		foreach (UIGuildStoreItemSlot bt in slots)
		{
			bt.sp_h.enabled = (index == i);
			i++;
		}

		//预览中时，更新模型
		if (slots[ index ].m_GuildShowItem.IsEquipment () 
			|| slots[ index ].m_GuildShowItem.baseItem.type == MyItems.SuitType.t_Mounts 
			|| slots[ index ].m_GuildShowItem.baseItem.type == MyItems.SuitType.t_SingleSuit)
		{
			// If the preview is already open and the new item can be previewed, the preview is
			// redrawn for it instead of switching to the tooltip.
			if (dumyPreview.gameObject.activeSelf)
			{
				OnPreview (null);
				return;
			}
		}
		go_Des.SetActive (false);
		dumyPreview.gameObject.SetActive (false);
		tooltip.gameObject.SetActive (true);
		tooltip.ShowToolTip (Vector3.zero, false, slots[ index ].m_GuildShowItem);
		//显示预览按钮
		btn_Preview.gameObject.SetActive (slots[ index ].m_GuildShowItem.IsEquipment () || slots[ index ].m_GuildShowItem.baseItem.type == MyItems.SuitType.t_Mounts || slots[ index ].m_GuildShowItem.baseItem.type == MyItems.SuitType.t_SingleSuit );
	}

	void OnClickPage (GameObject go)
	{
		// The page index comes from the dot's name set in ShowMenu.
		int index = System.Convert.ToInt32 (go.name);
		ShowPage (index);
	}

	void ShowPage (int page)
	{
		//设置页面点状态
		for (int i = 0; i < m_PointSps.Count; i++)
		{
			m_PointSps[i].enabled = i == page ? true : false;
		}
		//设置物品
		GuildStoreManage.Instance.SetPage(page);
		int j = 0;
		for (; j < GuildStoreManage.Instance.m_CurrentPageItems.Count; j++)
		{
			slots[j].gameObject.SetActive(true);
			slots[j].m_GuildShowItem = GuildStoreManage.Instance.m_CurrentPageItems[j];
			slots[j].m_mf = this;
			// The buy-button state is looked up in itemisbuy by the item's uid.
			slots[j].SetBuyBtnState(GuildStoreManage.Instance.itemisbuy[ (int)GuildStoreManage.Instance.m_CurrentPageItems[j].baseItem.uid]);
		}
		//物品不满一页，设置后面的格子为空
		for (int k = j; k < slots.Length; k++)
		{
			slots[k].gameObject.SetActive(false);
		}
	}
	
	void OnClickBtnStoreUpgrade( GameObject go )
	{
		// Only members whose post is not NORMAL may upgrade, and only while the guild level is
		// above the store level; otherwise a floating message names the failed check.
		if( GuildManager.Instance.GetMemberPost (Hero.MyHero.RoleId) != Guild.POST.NORMAL )
		{
			if( GuildManager.Instance.GetGuildLevel(GuildManager.Instance.GuildInfo .m_guildID) > GuildManager.Instance.GetGuildStoreLevel() )
			{
				if( GameDefine.dic.ContainsKey( 77 ) == true )
				{
					string[] name = new string[5];
					// Fills the prompt with the upgrade cost at the current level, the current
					// level, the item-count coefficient at level - 1, the next level and the
					// item-count coefficient at the current level.
					name[0]=SceneDefine.instance.DefineCoefficients( GameDefineNum.GameDefine_GuildStoreUpgrade,GuildManager.Instance .GetGuildStoreLevel()  ).ToString();
					name[1] = GuildManager.Instance .GetGuildStoreLevel().ToString();
					name[2] = SceneDefine.instance.DefineCoefficients( GameDefineNum.GameDefine_GuildStoreItemNum,GuildManager.Instance .GetGuildStoreLevel() -1 ).ToString();
					name[3] = (GuildManager.Instance .GetGuildStoreLevel()+1).ToString();
					name[4] = SceneDefine.instance.DefineCoefficients( GameDefineNum.GameDefine_GuildStoreItemNum,GuildManager.Instance .GetGuildStoreLevel() ).ToString();
					MessageBox.Show( "ShopUpgrade", "ShopUpgradeTip", name, null, OnClickOkCallBack, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6 );
				}
			}
			else
			{
				UIFontEffectManager.AddFontEffect( "NotEnoughGuildLevel", null, true, 3f, 0.2f, 0f, 0.3f, 0f );   
			}
		}
		else
		{
			UIFontEffectManager.AddFontEffect( "NotEnoughAuthority", null, true, 3f, 0.2f, 0f, 0.3f, 0f );
		}
	}

	void OnClickOkCallBack(object[]args)
	{
		// Sends the upgrade request only when the network check passes; otherwise nothing is
		// shown.
		if( Game.Instance.NetWorkOk() )
        {
            NetLogic.Instance.GuildStoreUpgrade ();
            if(GlobalTools.Instance .onShaLou != null)
            GlobalTools.Instance.onShaLou(true);
        }
	}
	
	void OnClickBtnDonate(GameObject go)
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GUILD_DONATE_FRAME, null);
	}
	
	void UpdateTime()
	{
		// RefrehsHour is a seconds counter lowered by one per call; 3661 becomes 3660 and shows as
		// 01:01:00.
		if(GuildStoreManage.Instance .RefrehsHour >= 0 )
		{
			isAutoRefresh = false ;
			GuildStoreManage.Instance .RefrehsHour --;
			string timeString = string.Empty ;
			int hour = GuildStoreManage.Instance .RefrehsHour/3600;
			int minute = GuildStoreManage.Instance.RefrehsHour%3600/60;
			int second = GuildStoreManage.Instance.RefrehsHour%3600%60;
			// When the counter steps from 0 to -1, the C# remainder gives -1 here; it is clamped
			// so the label reads 00:00:00.
			if( second < 0 )
			{
				second = 0 ;
			}
			timeString= ( hour <10 ? "0"+hour.ToString():hour.ToString() )  + ":" + ( minute<10 ? "0"+minute.ToString():minute.ToString()) + ":" +( second<10 ? "0"+second.ToString():second.ToString());
			
			lab_Countdown.Key = "GuildStoreNextRefreshTime" ;
			lab_Countdown.RepacleText = new string[]{timeString} ;
		}
		else
		{
			// Once the counter is below zero, the store list is requested a single time; the flag
			// stays set until the counter is non-negative again.
			if (isAutoRefresh == false )
			{
				isAutoRefresh = true ;
				if( Game.Instance.NetWorkOk() )
                {
                	NetLogic.Instance.GetGuildStoreItemList();
                    if(GlobalTools.Instance .onShaLou != null)
                    GlobalTools.Instance.onShaLou(true);
                }
			}
		}
	}
	
	public void RefreshItem(int itemID)
	{
		// Marks each slot holding the given uid as bought by setting its buy-button state to 1.
		for(int i = 0; i < slots.Length; i++)
		{
			if(slots[i].m_GuildShowItem != null && (int)slots[i].m_GuildShowItem.baseItem.uid == itemID)
			{
				slots[i].SetBuyBtnState(1); 
			}
		}
	}

}

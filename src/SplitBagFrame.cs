/*
 * Runs a paged disenchant bag. Start wires the sort and package buttons, subscribes RefreshItems
 * to a global refresh event and binds each child slot to this frame, a panel and its index.
 * Activation asks the server for item data when the network is up and otherwise refreshes locally,
 * then sets a flag so LateUpdate rebuilds the hint once. Hero.onBagChanged also triggers that
 * rebuild. Press and Drag together turn one press into at most one page turn.
 */
using UnityEngine;

public class SplitBagFrame : IFrame 
{
	private UISplitBagSlot[] m_slots;
	public UIEventListener btn_package;
	public UIEventListener btn_sort;
	/// <summary>
	/// Press sets this flag and Drag clears it, so a single press can turn at most one page.
	/// </summary>
	bool m_bPress = false;
	public UIDragableAnchorPanel dyPannel;

	protected override void Start ()
	{
		GlobalTools.Instance.OnRefreshDistantUI += RefreshItems;
		if(null != btn_sort)
		{
			btn_sort.onClick += OnSort;
		}
		if(null != btn_package)
		{
			btn_package.onClick += OnShowPackage;
		}
		init();
		base.Start ();
	}

	void OnShowPackage(GameObject go)
	{			
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ROLE_FRAME, OnActiveRoleCallBack, false);
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null,false);
		CommonUIManager.Instance.Recheck = 0;
	}

	void OnActiveRoleCallBack()
	{		
		RoleFrame RoleFrame1 = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME) as RoleFrame;
		RoleFrame1.btn_Package.gameObject.SetActive(false);
		RoleFrame1.btn_Detail.gameObject.SetActive(true);
		
		IFrame PackageFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PACKAGE_FRAME);
		if(null != PackageFrame)
		{
			// The global:: qualifier is needed because the local variable named PackageFrame hides
			// the type name.
			global::PackageFrame pf = PackageFrame as global::PackageFrame;
			pf.RefreshHint();
		}		
	}

	void OnSort(GameObject go)
	{
		RefreshManager.MyRefreshManager.m_HeroDisenchantPack.SortItems();
	}
	void init()
	{
		m_slots = GetComponentsInChildren<UISplitBagSlot>();
		// This local shares its name with the dyPannel field. The slots get the panel found here,
		// while Press and Drag use the field.
		UIDragableAnchorPanel dyPannel = GetComponentInChildren<UIDragableAnchorPanel>();
		for(int i = 0; i < m_slots.Length; ++i)
		{
			m_slots[i].bagFrame = this;
			m_slots[i].pannel = dyPannel;	
			m_slots[i].slot = i;			
		}
	}	

	
	public void Press(bool bPress)
	{
		m_bPress = bPress;
		dyPannel.Press(bPress);
	}
	
	public void Drag(Vector2 delta)
	{
		if(!m_bPress)
			return;
		
		// No paging happens while an item is being dragged.
		if(UIItemSlot.mDraggedItem != null)
			return;
		
		m_bPress = false;
		// Dragging left (negative x) moves one page forward unless the panel is on the last page,
		// and dragging right moves one page back unless it is on the first. An x of 0 uses up the
		// press without paging.
		if(delta.x < 0)
		{
			if(dyPannel.curGridIndex < dyPannel.PageCount - 1)
				dyPannel.SpringTo(1);
		}
		else if(delta.x > 0)
		{
			if(dyPannel.curGridIndex > 0)
				dyPannel.SpringTo(-1);
		}
	}

	void RefreshItems()
	{
		RefreshManager.MyRefreshManager.UpdateDisEnchantItems();
	}
	
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if(active)
		{		
			if(Game.Instance.NetWorkOk())
			{
				Game.Instance.GetItemData();	
			}
			else
			{
				RefreshItems();		
			}
			// The hint is rebuilt in the next LateUpdate instead of right away, and RefreshHint
			// clears the flag, so it runs once.
			mbRefreshHint = true;
		}
	}
	
	private bool mbRefreshHint = false;
	void LateUpdate()
	{
		if(mbRefreshHint)
			RefreshHint();
	}
	
	public override void OnLoad ()
	{
		base.OnLoad ();
		Hero.onBagChanged += RefreshHint;
	}
	
	void OnDestroy()
	{
		Hero.onBagChanged -= RefreshHint;
	}
	
	void RefreshHint()
	{
		mbRefreshHint = false;
		// The old hint is removed first so a rebuild does not leave a stale one; each matching
		// slot is then added through AddHintBtn.
		UIHintManager.RemoveHintBtn("DisenchantEquip");
		if(m_slots != null)
		{
			foreach(UISplitBagSlot slot in m_slots)
			{
				if(slot.ObservedItem != null)
				{
					int nItemID = (int)slot.ObservedItem.baseItem.uid;
					if(nItemID == 150112)
					{
						IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SPLIT_FRAME);
						if(null != frame && frame.bActive)
						{
							UIEventListener el = slot.gameObject.GetComponent<UIEventListener>();
							if(null == el)
							{
								// A listener is added when the slot has none, so the hint always
								// has a target.
								el = slot.gameObject.AddComponent<UIEventListener>();
							}
							UIHintManager.AddHintBtn("DisenchantEquip", el);
						}
					}
				}
			}
		}
	}
}

/*
 * Drives the backpack view: a paged grid of storage slots, swipe paging, sorting, buttons that
 * open other frames, and one-time tutorial hints on slots holding particular items. Start collects
 * and numbers the slots. OnLoad wires the buttons and subscribes RefreshHint to Hero.onBagChanged,
 * and OnDestroy removes it. Activation sets mbRefreshHint so that the next LateUpdate runs
 * RefreshHint, which may store a target page in PageNum; that same LateUpdate then scrolls to it.
 * Press and Drag are public and turn one swipe per press into a one-page move.
 */
using UnityEngine;
using UnityEngine;
 
public class PackageFrame : IFrame {
	public UIEventListener sort_btn;
	public UIStorageSlot[] slots;
    public UIDragableAnchorPanel dyPannel;
    public UIEventListener btn_Split;

    public GameObject go_Refresh;
    public GameObject go_Default;
    public UIEventListener btn_BackToRefresh;

    public UIEventListener btn_Store;

    /// <summary>
    /// Set by Press and cleared by the first Drag that gets past the dragged-item check, so one
    /// press moves at most one page.
    /// </summary>
    private bool m_bPress = false;
    
    /// <summary>
    /// Page requested by RefreshHint; -1 means no request.
    /// </summary>
    private int PageNum = -1;

    /// <summary>
    /// Asks the next LateUpdate to run RefreshHint.
    /// </summary>
    private bool mbRefreshHint = false;

    protected override void Start() {
        if (null != sort_btn) {
		    sort_btn.onClick += OnSort;
        }

        // Slots are numbered in the order GetComponentsInChildren returns them, and that number
        // decides the page, at 16 slots to a page.
        slots = gameObject.GetComponentsInChildren<UIStorageSlot>();
        int slot = 0;
        foreach (UIStorageSlot us in slots) { 
            us.bagFrame = this;
            us.slot = slot;
            slot++;
        }

        base.Start();
	}
	public void Press( bool bPress )
	{
		m_bPress = bPress;
		dyPannel.Press( bPress );
	}

	public void Drag( Vector2 delta )
	{
		// While an item is being dragged, the press flag is kept, so the swipe can still page
		// later in the same press.
		if( !m_bPress )
			return;
		//在拖动Item,禁止滑动
		if( null != UIItemSlot.mDraggedItem )
			return;
		
		// The flag is cleared before the direction test, so a zero x delta also uses up the press.
		m_bPress = false;
		//往左滑动
		if( delta.x < 0 )
		{
			// A negative x moves one page forward unless on the last page, and a positive x moves
			// one page back unless on the first. SpringTo takes an offset from the current page.
			if( dyPannel.curGridIndex < ( dyPannel.PageCount - 1 ) )
				dyPannel.SpringTo( 1 );
		}
		//往右滑动
		else if( delta.x > 0 )
		{
			if( dyPannel.curGridIndex > 0 )
				dyPannel.SpringTo( -1 );
		}
	}

	void OnSort(GameObject go) {
        Hero.MyHero.HeroBackpack.SortItems();
	}

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active){
            mbRefreshHint = true;

            RefreshAvatarFrame refreshFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_REFRESH_AVATAR_FRAME) as RefreshAvatarFrame;
            StoreFrame storeFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STORE_FRAME) as StoreFrame;
            // The refresh button group shows when either the refresh-avatar frame or the store
            // frame is active; otherwise the default group shows.
            if ((null != refreshFrame && refreshFrame.bActive)
                    || (null != storeFrame && storeFrame.bActive)) { 
                go_Refresh.SetActive(true);
                go_Default.SetActive(false);
            } else {
                go_Refresh.SetActive(false);
                go_Default.SetActive(true);
            }
        }
    }

    void LateUpdate() {
        if (mbRefreshHint) {
            RefreshHint();
        }

        // PageNum is an absolute page, so it is turned into an offset. For example, a hint on slot
        // 37 gives page 2, and from page 0 that springs by 2.
        if (PageNum >= 0) {
            dyPannel.SpringTo(PageNum - dyPannel.curGridIndex);
            PageNum = -1;
        }
    }

	public override void OnLoad() {
        base.OnLoad();
        Hero.onBagChanged += RefreshHint;
        btn_Split.onClick += OnShowSplit;
        btn_BackToRefresh.onClick += OnBackToRefresh;
        btn_Store.onClick += OnToTournamentStore;
	}

    /// <summary>
    /// Opens the avatar refresh frame, then the equipment refresh frame.
    /// </summary>
    void OnBackToRefresh(GameObject go) { 
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_REFRESH_AVATAR_FRAME);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_REFRESH_EQ_FRAME);
    }

    void OnToTournamentStore(GameObject go) { 
    }

    /// <summary>
    /// Opens the split frame and the split-bag frame together.
    /// </summary>
    void OnShowSplit(GameObject go) {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SPLIT_FRAME);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SPLIT_BAG_FRAME);
    }

	void OnDestroy() {	
        Hero.onBagChanged -= RefreshHint;
	}

	/// <summary>
	/// Clears every one-time hint button, then re-adds hints for slots whose item matches an open
	/// frame, so hints follow items as they move. Where a hint is showing, PageNum takes that
	/// slot's page, and the last matching slot in slot order wins.
	/// </summary>
	public void RefreshHint() {
		mbRefreshHint = false;

        //移除一次性的新手新用提示按钮
        UIHintManager.RemoveHintBtn("FirstEquip");
        UIHintManager.RemoveHintBtn("FirstEquip10");
        UIHintManager.RemoveHintBtn("EquipHead10");
        UIHintManager.RemoveHintBtn("EquipBody10");
        UIHintManager.RemoveHintBtn("EquipBody20");
        UIHintManager.RemoveHintBtn("EquipBlueprint");
        UIHintManager.RemoveHintBtn("FirstGift");
        UIHintManager.RemoveHintBtn("Gift10");
        UIHintManager.RemoveHintBtn("Gift15");
        UIHintManager.RemoveHintBtn("Gift20");
        UIHintManager.RemoveHintBtn("Gift20");
        UIHintManager.RemoveHintBtn("Design");
        UIHintManager.RemoveHintBtn("DesignHat");
        UIHintManager.RemoveHintBtn("PetEgg");
        UIHintManager.RemoveHintBtn("FirstGem");
        UIHintManager.RemoveHintBtn("RefreshEquip");

        //移除一次性的新手新用提示按钮   -- end --
		
		foreach (UIStorageSlot us in slots) {
			if ( null != us.ObservedItem ) {
				// The checks below compare this uid, cast to int, against fixed item IDs.
				int itemID = ( int )us.ObservedItem.baseItem.uid ;
				int roleID = Hero.MyHero.RoleType;
                IFrame roleFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROLE_FRAME);
                // Role-frame hints. Most IDs come in groups of three, where only the first counts
                // for role 1, the second for role 2 and the third for role 3.
                if (null != roleFrame && roleFrame.bActive) {
					// A UIEventListener is added to the slot when missing, so the hint has a
					// listener to attach to.
					UIEventListener ued = us.gameObject.GetComponent<UIEventListener>();
					if( null == ued ) {
						ued = us.gameObject.AddComponent<UIEventListener>();
					}
					switch ( itemID ) {
					case 101112:
					case 101212:
					case 101312:
						if ( ( 101112 == itemID && roleID == 1) || ( 101212 == itemID && roleID == 2) || ( 101312 == itemID && roleID == 3) ) {
							UIHintManager.AddHintBtn("FirstEquip", ued);
                            if (UIHintManager.IsBtnShow("FirstEquip")) {
                                PageNum = us.slot / 16;
                            }
						}
						break;
					case 110113:
					case 110213:
					case 110313:
						if ( ( 110113 == itemID && roleID == 1) || ( 110213 == itemID && roleID == 2) || ( 110313 == itemID && roleID == 3) ) {
							UIHintManager.AddHintBtn("FirstEquip10", ued);
                            if (UIHintManager.IsBtnShow("FirstEquip10")) {
                                PageNum = us.slot / 16;
                            }
						}
						break;
					case 110123:
					case 110223:
					case 110323:
						if ( ( 110123 == itemID && roleID == 1) || ( 110223 == itemID && roleID == 2) || ( 110323 == itemID && roleID == 3) ) {
							UIHintManager.AddHintBtn("EquipHead10", ued);
                            if (UIHintManager.IsBtnShow("EquipHead10")) {
                                PageNum = us.slot / 16;
                            }
						}
						break;
					case 110133:
					case 110233:
					case 110333:
						if ( ( 110133 == itemID && roleID == 1) || ( 110233 == itemID && roleID == 2) || ( 110333 == itemID && roleID == 3) ) {
							UIHintManager.AddHintBtn("EquipBody10", ued);
                            if (UIHintManager.IsBtnShow("EquipBody10")) {
                                PageNum = us.slot / 16;
                            }
						}
						break;
					case 120133:
					case 120233:
					case 120333:
						if ( ( 120133 == itemID && roleID == 1) || ( 120233 == itemID && roleID == 2) || ( 120333 == itemID && roleID == 3) ) {
							UIHintManager.AddHintBtn("EquipBody20", ued);
                            if (UIHintManager.IsBtnShow("EquipBody20")) {
                                PageNum = us.slot / 16;
                            }
						}
						break;
					case 501302:
					case 502302:
					case 503302:
						if ( ( 501302 == itemID && roleID == 1) || ( 502302 == itemID && roleID == 2) || ( 503302 == itemID && roleID == 3) ) {
							UIHintManager.AddHintBtn("EquipBlueprint", ued);
                            if (UIHintManager.IsBtnShow("EquipBlueprint")) {
                                PageNum = us.slot / 16;
                            }
						}
						break;
					// These gift groups have no role test, so any of the three IDs gets the hint
					// for any role.
					case 330001:
					case 330002:
					case 330003:
						UIHintManager.AddHintBtn("FirstGift", ued);
                        if (UIHintManager.IsBtnShow("FirstGift")) {
                            PageNum = us.slot / 16;
                        }
						break;
					case 330101:
					case 330102:
					case 330103:
						UIHintManager.AddHintBtn("Gift10", ued);
                        if (UIHintManager.IsBtnShow("Gift10")) {
                            PageNum = us.slot / 16;
                        }
						break;
					case 330151:
					case 330152:
					case 330153:
						UIHintManager.AddHintBtn("Gift15", ued);
                        if (UIHintManager.IsBtnShow("Gift15")) {
                            PageNum = us.slot / 16;
                        }
						break;
					case 330201:
					case 330202:
					case 330203:
						UIHintManager.AddHintBtn("Gift20", ued);
                        if (UIHintManager.IsBtnShow("Gift20")) {
                            PageNum = us.slot / 16;
                        }
						break;
					case 501301:
					case 502301:
					case 503301:
						if ( ( 501301 == itemID && roleID == 1) || ( 502301 == itemID && roleID == 2) || ( 503301 == itemID && roleID == 3) ) {
							UIHintManager.AddHintBtn("Design", ued);
                            if (UIHintManager.IsBtnShow("Design")) {
                                PageNum = us.slot / 16;
                            }
						}
						break;
					case 501201:
					case 502201:
					case 503201:
						if ( ( 501201 == itemID && roleID == 1)  || ( 502201 == itemID && roleID == 2) || ( 503201 == itemID && roleID == 3) ) {
							UIHintManager.AddHintBtn("DesignHat", ued);
                            if (UIHintManager.IsBtnShow("DesignHat")) {
                                PageNum = us.slot / 16;
                            }
						}
						break;
					// A single ID with no role test.
					case 660101:
						UIHintManager.AddHintBtn("PetEgg", ued);
                        if (UIHintManager.IsBtnShow("PetEgg")) {
                            PageNum = us.slot / 16;
                        }
						break;
					}
				}

                // The gem hint applies only while the insert frame is active.
                IFrame insertFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_INSERT_FRAME);
                if (null != insertFrame && insertFrame.bActive) {
					UIEventListener ued = us.gameObject.GetComponent<UIEventListener>();
					if( null == ued ) {
						ued = us.gameObject.AddComponent<UIEventListener>();
					}
					if ( 401001 == itemID ) {
						UIHintManager.AddHintBtn("FirstGem", ued);
                        if (UIHintManager.IsBtnShow("FirstGem")) {
                            PageNum = us.slot / 16;
                        }
					}
				}

                // This frame is only checked for existence, not for being active. The hint itself
                // is added while the role frame is active and removed otherwise.
                IFrame refreshFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_REFRESH_EQ_FRAME);
				if( null != refreshFrame ) {
					UIEventListener ued = us.gameObject.GetComponent<UIEventListener>();
					if( null == ued ) {
						ued = us.gameObject.AddComponent<UIEventListener>();
					}
					if ( 120152 == itemID || 120252 == itemID || 120352 == itemID ) {
                        if (null != roleFrame && roleFrame.bActive) {
							UIHintManager.AddHintBtn("RefreshEquip", ued);
						} else {
							UIHintManager.RemoveHintBtn("RefreshEquip");
						}
                        if (UIHintManager.IsBtnShow("RefreshEquip")) {
                            PageNum = us.slot / 16;
                        }
					}
				}
			}			
		}
	}
}

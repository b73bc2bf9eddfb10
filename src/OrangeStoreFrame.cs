/*
 * Lists store goods filtered by the hero's role and level, and keeps the gold, gem and crystal
 * labels in step with the hero. Start fills the labels once and wires the toggle button. OnLoad
 * subscribes OnAttrUpdate to Hero.onAttrDataChanged and wires the level-up and inherit buttons,
 * and OnDestroy removes that subscription. UpdateItems takes the goods list, remembers it with the
 * mode, relabels the toggle, filters the goods and fills one panel row per kept item. OnAll reruns
 * UpdateItems on the remembered list with the other mode, so it does nothing until a non-null list
 * has been given.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class OrangeStoreFrame : IFrame {
	public UIEventListener btn_levelUp;
    public UIEventListener btn_Inherite;

    public UIDynamicListDragPannel dyPannel;

    public UIEventListener btn_All;

    public UILabel lb_Courage;
    public UILabel lb_Gold;
    public UILabel lb_Dimand;
    public UILocalize lb_btn_key;

    private List<SellItem> mSellItems;
    /// <summary>
    /// Starts as MY_LEVEL, the enum's first value, until UpdateItems sets it.
    /// </summary>
    private STORE_TYPE mCurType;

	protected override void Start() {
        base.Start();
        OnAttrUpdate(Hero.E_ATTR_DATA.GOLD);

        btn_All.onClick += OnAll;
	}

	public override void OnLoad() {
        Hero.onAttrDataChanged += OnAttrUpdate;
        btn_levelUp.onClick += (go) => {
		    // The level-up frame opens only at hero level 30 or above; below that, a font effect
		    // keyed "open50level" is shown instead.
		    if (30 <= Hero.MyHero.Level) {
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ORANGE_LEVELUP_FRAME);
            } else {
                UIFontEffectManager.AddFontEffect("open50level");
            }
        };

        btn_Inherite.onClick += (go) => {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_INHERIT_FRAME);
        };
		base.OnLoad();
	}

	void OnDestroy() {
        Hero.onAttrDataChanged -= OnAttrUpdate;
	}

    /// <summary>
    /// The type argument is ignored, so every change rebuilds all three labels, and each label is
    /// written only when its text differs.
    /// </summary>
    void OnAttrUpdate(Hero.E_ATTR_DATA type) {
        if (Hero.MyHero == null) {
            return;
        }
        
        string gold = string.Empty;
        // Values strictly above 10,000,000 are shown divided by 1000 with a K suffix, so exactly
        // 10,000,000 still prints in full.
        if (Hero.MyHero.Gold > 10000000) {
            gold = (Hero.MyHero.Gold / 1000) + "K";
        } else {
            gold = Hero.MyHero.Gold + "";
        }

        if (gold != lb_Gold.text) {
            lb_Gold.text = gold;
        }

        string gem = string.Empty;
        if (Hero.MyHero.Gem > 10000000) {
            gem = (Hero.MyHero.Gem / 1000) + "K";
        } else {
            gem = Hero.MyHero.Gem + "";
        }

        if (gem != lb_Dimand.text) {
            lb_Dimand.text = gem;
        }

        string courage = Hero.MyHero.InheritCrystal + "";
        if (courage != lb_Courage.text) {
            lb_Courage.text = courage;
        }
    }

    public enum STORE_TYPE {
        MY_LEVEL,   //我的等级
        ALL_LEVEL,  //全部
    }

    /// <summary>
    /// Flips between the two modes using the stored list; npc is not passed, so after a toggle
    /// every row's NpcID is 0.
    /// </summary>
    void OnAll(GameObject go) {
        switch (mCurType) {
            case STORE_TYPE.ALL_LEVEL:
                UpdateItems(mSellItems, STORE_TYPE.MY_LEVEL);
                break;
            case STORE_TYPE.MY_LEVEL:
                UpdateItems(mSellItems, STORE_TYPE.ALL_LEVEL);
                break;
        }
    }

    /// <summary>
    /// The key set here is the one for the opposite mode, which is the mode OnAll switches to next.
    /// </summary>
    void UpdateBtn() {
        switch (mCurType) {
            case STORE_TYPE.ALL_LEVEL:
                lb_btn_key.Key = "btn_CurrentLevel";
                break;
            case STORE_TYPE.MY_LEVEL:
                lb_btn_key.Key = "btn_AllItem";
                break;
        }
    }

    public void UpdateItems(List<SellItem> items, STORE_TYPE type, int npc = 0) {
        if (null == items) {
            return;
        }
        
        // Mode and list are stored before filtering so that OnAll can replay them.
        mCurType = type;
        mSellItems = items;
        UpdateBtn();

        // news holds the kept items in their original order.
        List<SellItem> news = new List<SellItem>();
        foreach (SellItem item in mSellItems) {
            itemconfig iconfig = itemconfig.dic[item.ItemID];
            // Items of any type other than equipment, rider skill or function pass in both modes
            // without role or level checks.
            if (iconfig.type != E_ItemType.ETIT_EQ
                    && iconfig.type != E_ItemType.ETIT_RiderSkill
                    && iconfig.type != E_ItemType.ETIT_FUNCTION
                    ) {
                news.Add(item);
                continue;
            }

            // Equipment and function items whose limitrole lacks the bit for the hero's role are
            // dropped; RoleType 2 tests bit 1, value 2.
            if ((iconfig.type == E_ItemType.ETIT_EQ || iconfig.type == E_ItemType.ETIT_FUNCTION) && (iconfig.limitrole & (1 << (Hero.MyHero.RoleType - 1))) == 0) {
                continue;
            }

            // slotMultiple is how far the MY_LEVEL window reaches above the hero's ten-level band:
            // 5 for ring, neck and medal slots, and 10 otherwise.
            int slotMultiple = 0;
            switch ((ItemBase.Slot)(int)iconfig.EQslot) { 
                case ItemBase.Slot.Ring:
		        case ItemBase.Slot.Neck:
		        case ItemBase.Slot.Medal:
                    slotMultiple = 5;
                    break;
                default:
                    slotMultiple = 10;
			        break;
            }

            switch (mCurType) {
                case STORE_TYPE.ALL_LEVEL:
                    // ALL_LEVEL keeps the item only if its limit level does not exceed the
                    // configured maximum level.
                    if (iconfig.limitlevel <= SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_MaxLv, 0)) {
                        news.Add(item);
                    }
                    break;
                case STORE_TYPE.MY_LEVEL:
                    if (iconfig.type == E_ItemType.ETIT_EQ || iconfig.type == E_ItemType.ETIT_FUNCTION) { 
                        // mlv rounds the level down to a multiple of ten. At level 37, mlv is 30
                        // and the window is 30 to 40, or 30 to 35 for a ring. At level 5, mlv is 0
                        // and the upper end is raised to 10, or to 20 for orange quality, before
                        // the range test.
                        int mlv = (int)Hero.MyHero.Level / 10;
                        mlv *= 10;
                        int backlimitlevel = mlv + slotMultiple;

                        if (EQuailtyType.EQT_ORANGE == (EQuailtyType)(int)iconfig.quality) {
                            if (backlimitlevel < 20) {
                                backlimitlevel = 20;
                            }
                        } else {
                            if (backlimitlevel < 10) {
                                backlimitlevel = 10;
                            }
                        }

                        if (iconfig.limitlevel <= backlimitlevel 
                                && iconfig.limitlevel >= mlv
                                && iconfig.limitlevel <= SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_MaxLv, 0)
                                ) {
                            news.Add(item);
                        }
                    } else {
                        // Only rider skills reach this branch. Their bar is the hero's level but
                        // never below 25, so at level 12 skills up to limit level 25 are kept.
                        int limitlevel = (int)Hero.MyHero.Level;
                        if (E_ItemType.ETIT_RiderSkill == iconfig.type && limitlevel < 25) {
                            limitlevel = 25;
                        }

                        if (iconfig.limitlevel <= limitlevel
                                && iconfig.limitlevel <= SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_MaxLv, 0)
                                ) {
                            news.Add(item);
                        }
                    }
                    break;
            }
        }

        // Rows are created for the filtered count, then Childs is walked with the same index so
        // that row i shows news[i]; each child needs a UIStore component.
        dyPannel.Create(news.Count);
        
		List<GameObject> childs = dyPannel.Childs;
		for (int i = 0; i < childs.Count; i++) {
			GameObject child = childs[i];
			UIStore store = child.GetComponent<UIStore>();
            store.SellItem = news[i];
            store.NpcID = npc;
		}

        dyPannel.ResetPosition();
    }
}

/*
 * Drives a Unity panel for six guard-pet slots, identified by the PetEquipType values PetEQ_MHP,
 * PetEQ_Def, PetEQ_Dod, PetEQ_Atk, PetEQ_Cri and PetEQ_Res, where each slot may be locked or may
 * hold one pet from PetManager.MyPetManager. Start selects PetEQ_MHP, subscribes RefrushPetUI to
 * the manager's onRefreshPetGuardUI event and wires the buttons; that refresh runs RefreshUI and
 * then ifOpenPetGuardSlot. A slot click goes through OnClickStars, which gates the select and
 * cancel buttons on GuardSlotOpened and, for an opened slot, stores it in the static petEquipType
 * before calling RefrushDetailInfo. OnClickSelect, OnClickCancel and RefreshUI all act on that
 * stored slot; being static, it is shared by every instance of this component.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Expects every public UI reference to be assigned in the scene; Start and the click handlers
/// dereference them without null checks, apart from the guard at the top of RefreshUI.
/// </summary>
public class PetGuardFrame : MonoBehaviour
{
    //点击按钮
    public UIEventListener btn_Blood;
    public UIEventListener btn_Against;
    public UIEventListener btn_Shan;
    public UIEventListener btn_Attack;
    public UIEventListener btn_Bao;
    public UIEventListener btn_Kang;
    /// <summary>
    /// Opens the list of candidate pets for the selected slot (OnClickSelect); it is disabled and
    /// grayed while a locked slot is shown.
    /// </summary>
    public UIEventListener btn_select;
    /// <summary>
    /// Unequips whatever pet sits in the selected slot (OnClickCancel); it is gated together with
    /// btn_select.
    /// </summary>
    public UIEventListener btn_Cancel;

    //高亮按钮
    public GameObject sp_Bloodbtn;
    /// <summary>
    /// Each highlight object is turned on for its own slot and off for the other five in
    /// OnClickStars, so exactly one shows after a recognised click.
    /// </summary>
    public GameObject sp_fangbtn;
    public GameObject sp_shanbtn;
    public GameObject sp_gongbtn;
    public GameObject sp_baobtn;
    public GameObject sp_kangbtn;

    //未开启按钮
    public GameObject sp_petLock;//未开启容器
    /// <summary>
    /// Each info object is shown only while its slot has an equipped pet, and it frames the
    /// matching petInfo label.
    /// </summary>
    public GameObject info_Blood;
    public GameObject info_Fang;
    public GameObject info_shan;
    public GameObject info_Gong;
    public GameObject info_Bao;
    public GameObject info_Kang;
    /// <summary>
    /// showTips and showInfo are always set opposite to each other: tips while locked, the info
    /// area otherwise.
    /// </summary>
    public GameObject showTips;
    public GameObject showInfo;
    /// <summary>
    /// Its Key is set to the same localization key that is flashed through UIFontEffectManager when
    /// a locked slot is clicked.
    /// </summary>
    public UILocalize notOpenTips;
	//选择宠物栏 
	public GameObject petList;
	//选择的宠物的图片和星级
	public UISprite petInfo_icon;
	/// <summary>
	/// Set from Localization keys such as "BloodStar"; it keeps the previous slot's title when a
	/// locked slot is clicked, because those branches return first.
	/// </summary>
	public UILabel lb_name;
	public UILabel lb_petName;
    public UILabel lb_petLevel;
	/// <summary>
	/// Indexed by slot rather than by button order: 0 PetEQ_Def, 1 PetEQ_MHP, 2 PetEQ_Atk, 3
	/// PetEQ_Res, 4 PetEQ_Dod, 5 PetEQ_Cri, so it needs at least six labels.
	/// </summary>
	public UILabel[] petInfo;
	public UILabel[] playerInfo;
	/// <summary>
	/// RefreshUI returns at once if this array is null, so it must be assigned even though its
	/// contents are never read there.
	/// </summary>
	public UISprite[] sp_starPets;
	
	/// <summary>
	/// Rebuilt by UpdatePerList each time the pet list opens; one child element per entry in
	/// PetCanEquip.
	/// </summary>
	public UIDynamicListDragPannel dyContentPanel;
	
	private SinglePet singlePet = new SinglePet();
	
	//当前选择的宠物栏
	public static PetEquipType petEquipType;

    //未开启按钮
    public GameObject sp_BloodLock;
    /// <summary>
    /// One lock overlay per slot other than PetEQ_MHP, each switched by ifOpenPetGuardSlot from
    /// GuardSlotOpened for its own slot.
    /// </summary>
    public GameObject sp_AgainstLock;
    public GameObject sp_ShanLock;
    public GameObject sp_AttackLock;
    public GameObject sp_BaoLock;
    public GameObject sp_KangLock;

    #region Use OnAtlasLoaded
    /// <summary>
    /// Callback for GameConfig.Instance.IconSet.FindAtlasBySpriteName; it binds the resolved atlas
    /// and sprite name to the slot icon, so the icon may draw with the old atlas until this runs.
    /// </summary>
    private void OnAtlasLoaded(UIAtlas atlas, string spriteName)
    {
        petInfo_icon.atlas = atlas;
        petInfo_icon.spriteName = spriteName;
    }
    private void OnAtlasLoaded01(UIAtlas atlas, string spriteName)
    {
        sp_starPets[0].atlas = atlas;
        sp_starPets[0].spriteName = spriteName;
    }

    private void OnAtlasLoaded02(UIAtlas atlas, string spriteName)
    {
        sp_starPets[1].atlas = atlas;
        sp_starPets[1].spriteName = spriteName;
    }
    private void OnAtlasLoaded03(UIAtlas atlas, string spriteName)
    {
        sp_starPets[2].atlas = atlas;
        sp_starPets[2].spriteName = spriteName;
    }

    private void OnAtlasLoaded04(UIAtlas atlas, string spriteName)
    {
        sp_starPets[3].atlas = atlas;
        sp_starPets[3].spriteName = spriteName;
    }
    private void OnAtlasLoaded05(UIAtlas atlas, string spriteName)
    {
        sp_starPets[4].atlas = atlas;
        sp_starPets[4].spriteName = spriteName;
    }
    private void OnAtlasLoaded06(UIAtlas atlas, string spriteName)
    {
        sp_starPets[5].atlas = atlas;
        sp_starPets[5].spriteName = spriteName;
    }
    #endregion



    void Start()
    {
		// Subscribed before the first refresh so that later manager refreshes reach this panel;
		// OnDestroy removes the same handler.
		PetManager.MyPetManager.onRefreshPetGuardUI += RefrushPetUI;
		
		//当前选择的宠物为生命
		petEquipType = PetEquipType.PetEQ_MHP;
		// Runs before the buttons are wired, so the first paint uses the PetEQ_MHP selection set
		// just above.
		RefrushPetUI();
        lb_name.text = Localization.instance.Get("BloodStar");
        #region Click Button
        btn_Blood.onClick += OnClickStars;
        btn_Against.onClick += OnClickStars;
        btn_Shan.onClick += OnClickStars;
        btn_Attack.onClick += OnClickStars;
        btn_Bao.onClick += OnClickStars;
        btn_Kang.onClick += OnClickStars;
        btn_select.onClick += OnClickSelect;
        btn_Cancel.onClick += OnClickCancel;
        #endregion


        // RefreshUI only ever shows the icon and never hides it, so an empty PetEQ_MHP slot needs
        // this explicit hide and name clear at start-up.
        if (PetManager.MyPetManager.EquippedGuardPet(PetEquipType.PetEQ_MHP) == null)
        {
            petInfo_icon.gameObject.SetActive(false);
            lb_petName.text = string.Empty;
        }
    }

    /// <summary>
    /// Unsubscribing here keeps the manager's event from calling RefrushPetUI on a destroyed
    /// component.
    /// </summary>
    void OnDestroy()
    {
        PetManager.MyPetManager.onRefreshPetGuardUI -= RefrushPetUI;
    }
	
	/// <summary>
	/// Event handler for manager-driven refreshes, also called once from Start.
	/// </summary>
	void RefrushPetUI()
    {
        // Refresh events that arrive while the panel is inactive are dropped rather than queued.
        if (null == this.gameObject || !this.gameObject.activeSelf)
        {
            return;
        }
		
        // Order matters: RefreshUI fills the icon, name and per-slot values first, then
        // ifOpenPetGuardSlot applies the lock overlays and the tip/info visibility on top.
        RefreshUI();
        ifOpenPetGuardSlot();
    }

    /// <summary>
    /// 卸下
    /// </summary>
    void OnClickCancel(GameObject go)
    {
        // The name is cleared and the icon hidden before the unequip call, and the equipped pet is
        // looked up a second time to pass its m_nPetUID; an empty slot does nothing.
        if (null != PetManager.MyPetManager.EquippedGuardPet(petEquipType))
        {
            petInfo_icon.gameObject.SetActive(false);
            lb_petName.text = string.Empty;

            // Any later repaint relies on the manager, for example through onRefreshPetGuardUI,
            // since nothing else here is refreshed after unequipping.
            PetManager.MyPetManager.UnEquipGuardPet(PetManager.MyPetManager.EquippedGuardPet(petEquipType).m_nPetUID);
        }
    }
	
	//判断宠物栏是否开启
    void ifOpenPetGuardSlot()
    {
		// The tip/info visibility and the shared sp_petLock follow the PetEQ_MHP slot alone,
		// whatever slot is currently selected; while that slot is locked the whole detail area
		// shows the tip.
		if (!PetManager.MyPetManager.GuardSlotOpened(PetEquipType.PetEQ_MHP))
        {
            showTips.SetActive(true);
            showInfo.SetActive(false);
            sp_petLock.SetActive(true);
        }
        else
        {
            // Only the PetEQ_MHP highlight is set here, on when it is the selected slot; the other
            // five highlights are left as OnClickStars last set them.
            if (petEquipType == PetEquipType.PetEQ_MHP)
                sp_Bloodbtn.SetActive(true);
            else
                sp_Bloodbtn.SetActive(false);


            showInfo.SetActive(true);
            showTips.SetActive(false);
            sp_petLock.SetActive(false);
        }
		
		
		// The remaining five checks are independent: each slot's own overlay is hidden when
		// GuardSlotOpened returns true and shown otherwise.
		if (PetManager.MyPetManager.GuardSlotOpened(PetEquipType.PetEQ_Def))
        {
            sp_AgainstLock.SetActive(false);
        }
        else
        {
            sp_AgainstLock.SetActive(true);
        }
		
		
		if (PetManager.MyPetManager.GuardSlotOpened(PetEquipType.PetEQ_Dod))
        {
            sp_ShanLock.SetActive(false);
        }
        else
        {
            sp_ShanLock.SetActive(true);
        }
		
		
		if (PetManager.MyPetManager.GuardSlotOpened(PetEquipType.PetEQ_Atk))
        {
            sp_AttackLock.SetActive(false);
        }
        else
        {
            sp_AttackLock.SetActive(true);
        }
		
		
		if (PetManager.MyPetManager.GuardSlotOpened(PetEquipType.PetEQ_Cri))
        {
            sp_BaoLock.SetActive(false);
        }
        else
        {
            sp_BaoLock.SetActive(true);
        }
		
		
		if (PetManager.MyPetManager.GuardSlotOpened(PetEquipType.PetEQ_Res))
        {
            sp_KangLock.SetActive(false);
        }
        else
        {
            sp_KangLock.SetActive(true);
        }
    }
	/// <summary>
	/// 点击星
	/// </summary>
	/// <param name="go"></param>
    #region
    void OnClickStars(GameObject go)
    {
        // Switched before the name test, so even an unrecognised button name leaves the info area
        // showing and the tip hidden.
        showTips.SetActive(false);
        showInfo.SetActive(true);
        // Mapping of button names to slots: btn1_name PetEQ_MHP, btn2_name PetEQ_Def, btn5_name
        // PetEQ_Dod, btn3_name PetEQ_Atk, btn0_name PetEQ_Cri, btn4_name PetEQ_Res. Every case
        // follows the same steps, so a change to one usually belongs in all six.
        switch (go.name)
        {
            // Each case highlights its slot first, then either shows the locked state and returns,
            // or unlocks the controls, sets the title, stores the slot and fills the details.
            case "btn1_name":
                sp_Bloodbtn.SetActive(true);
                sp_fangbtn.SetActive(false);
                sp_shanbtn.SetActive(false);
                sp_baobtn.SetActive(false);
                sp_gongbtn.SetActive(false);
                sp_kangbtn.SetActive(false);
                // The locked branch returns before petEquipType is assigned, so the stored slot
                // changes only when the clicked slot is opened.
                if (!PetManager.MyPetManager.GuardSlotOpened(PetEquipType.PetEQ_MHP))
                {
                    // Locked-slot message keys by slot, matching OnClickSelect: PetEQ_MHP
                    // "PetClassAchieve30", PetEQ_Dod 35, PetEQ_Def 40, PetEQ_Cri 45, PetEQ_Atk 50,
                    // PetEQ_Res 55.
                    UIFontEffectManager.AddFontEffect("PetClassAchieve30");
                    sp_petLock.SetActive(true);
                    notOpenTips.gameObject.SetActive(true);
                    lb_petName.gameObject.SetActive(false);
                    petInfo_icon.gameObject.SetActive(false);
                    notOpenTips.Key = "PetClassAchieve30";
                    
					// Turning off the BoxCollider2D is what stops NGUI from delivering clicks to
					// the button; the gray call that follows changes its look, and the opened
					// branch below reverses both.
					btn_select.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    btn_Cancel.gameObject.GetComponent<BoxCollider2D>().enabled = false;
					NGUITools.GrayGameObject(btn_select.gameObject,true);
					NGUITools.GrayGameObject(btn_Cancel.gameObject,true);
                    return;
                }
                else
                {
                    // Undoes every change the locked branch may have made on an earlier click, so
                    // the panel's state does not depend on which slot was viewed before.
                    sp_petLock.SetActive(false);
                    notOpenTips.gameObject.SetActive(false);
                    lb_petName.gameObject.SetActive(true);
                    petInfo_icon.gameObject.SetActive(true);
                    petInfo_icon.gameObject.SetActive(true);
					btn_select.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    btn_Cancel.gameObject.GetComponent<BoxCollider2D>().enabled = true;
					NGUITools.GrayGameObject(btn_select.gameObject,false);
					NGUITools.GrayGameObject(btn_Cancel.gameObject,false);
                }

                // The title, the stored slot and the detail refresh are reached only for an opened
                // slot.
                lb_name.text = Localization.instance.Get("BloodStar");
				petEquipType = PetEquipType.PetEQ_MHP;

                // RefrushDetailInfo repaints just this slot's icon, name and value rather than
                // running the full RefreshUI pass.
                RefrushDetailInfo(PetEquipType.PetEQ_MHP);
                break;
            // Defense slot: the same steps as the PetEQ_MHP case, with key "PetClassAchieve40" and
            // title "FangStar".
            case "btn2_name":
                sp_Bloodbtn.SetActive(false);
                sp_fangbtn.SetActive(true);
                sp_shanbtn.SetActive(false);
                sp_baobtn.SetActive(false);
                sp_gongbtn.SetActive(false);
                sp_kangbtn.SetActive(false);
                if (!PetManager.MyPetManager.GuardSlotOpened(PetEquipType.PetEQ_Def))
                {
                    UIFontEffectManager.AddFontEffect("PetClassAchieve40");
                    sp_petLock.SetActive(true);
                    notOpenTips.gameObject.SetActive(true);
                    lb_petName.gameObject.SetActive(false);
                    petInfo_icon.gameObject.SetActive(false);
                    notOpenTips.Key = "PetClassAchieve40";
                    btn_select.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    btn_Cancel.gameObject.GetComponent<BoxCollider2D>().enabled = false;
					NGUITools.GrayGameObject(btn_select.gameObject,true);
					NGUITools.GrayGameObject(btn_Cancel.gameObject,true);
                    return;
                }
                else
                {
                    sp_petLock.SetActive(false);
                    notOpenTips.gameObject.SetActive(false);
                    lb_petName.gameObject.SetActive(true);
                    petInfo_icon.gameObject.SetActive(true);
                    btn_select.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    btn_Cancel.gameObject.GetComponent<BoxCollider2D>().enabled = true;
					NGUITools.GrayGameObject(btn_select.gameObject,false);
					NGUITools.GrayGameObject(btn_Cancel.gameObject,false);
                }

                lb_name.text = Localization.instance.Get("FangStar");
				petEquipType = PetEquipType.PetEQ_Def;

                RefrushDetailInfo(PetEquipType.PetEQ_Def);
                break;
            // The btn5_name object maps to PetEQ_Dod, with key "PetClassAchieve35" and title
            // "ShanStar"; the digit in a button's name does not follow the slot order.
            case "btn5_name":
                sp_Bloodbtn.SetActive(false);
                sp_fangbtn.SetActive(false);
                sp_shanbtn.SetActive(true);
                sp_baobtn.SetActive(false);
                sp_gongbtn.SetActive(false);
                sp_kangbtn.SetActive(false);
                if (!PetManager.MyPetManager.GuardSlotOpened(PetEquipType.PetEQ_Dod))
                {
                    UIFontEffectManager.AddFontEffect("PetClassAchieve35");
                    sp_petLock.SetActive(true);
                    notOpenTips.gameObject.SetActive(true);
                    lb_petName.gameObject.SetActive(false);
                    petInfo_icon.gameObject.SetActive(false);
                    notOpenTips.Key = "PetClassAchieve35";
                    btn_select.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    btn_Cancel.gameObject.GetComponent<BoxCollider2D>().enabled = false;
					NGUITools.GrayGameObject(btn_select.gameObject,true);
					NGUITools.GrayGameObject(btn_Cancel.gameObject,true);
                    return;
                }
                else
                {
                    sp_petLock.SetActive(false);
                    notOpenTips.gameObject.SetActive(false);
                    lb_petName.gameObject.SetActive(true);
                    petInfo_icon.gameObject.SetActive(true);
                    btn_select.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    btn_Cancel.gameObject.GetComponent<BoxCollider2D>().enabled = true;
					NGUITools.GrayGameObject(btn_select.gameObject,false);
					NGUITools.GrayGameObject(btn_Cancel.gameObject,false);
                }
                lb_name.text = Localization.instance.Get("ShanStar");
				petEquipType = PetEquipType.PetEQ_Dod;

                RefrushDetailInfo(PetEquipType.PetEQ_Dod);
                break;
            // btn3_name maps to PetEQ_Atk, with key "PetClassAchieve50" and title "GongStar".
            case "btn3_name":
                sp_gongbtn.SetActive(true);
                sp_Bloodbtn.SetActive(false);
                sp_fangbtn.SetActive(false);
                sp_shanbtn.SetActive(false);
                sp_baobtn.SetActive(false);
                sp_kangbtn.SetActive(false);
                if (!PetManager.MyPetManager.GuardSlotOpened(PetEquipType.PetEQ_Atk))
                {
                    UIFontEffectManager.AddFontEffect("PetClassAchieve50");
                    sp_petLock.SetActive(true);
                    notOpenTips.gameObject.SetActive(true);
                    lb_petName.gameObject.SetActive(false);
                    petInfo_icon.gameObject.SetActive(false);
                    notOpenTips.Key = "PetClassAchieve50";
                    btn_select.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    btn_Cancel.gameObject.GetComponent<BoxCollider2D>().enabled = false;
					NGUITools.GrayGameObject(btn_select.gameObject,true);
					NGUITools.GrayGameObject(btn_Cancel.gameObject,true);
                    return;
                }
                else
                {
                    sp_petLock.SetActive(false);
                    notOpenTips.gameObject.SetActive(false);
                    lb_petName.gameObject.SetActive(true);
                    petInfo_icon.gameObject.SetActive(true);
                    btn_select.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    btn_Cancel.gameObject.GetComponent<BoxCollider2D>().enabled = true;
					NGUITools.GrayGameObject(btn_select.gameObject,false);
					NGUITools.GrayGameObject(btn_Cancel.gameObject,false);
                }
                lb_name.text = Localization.instance.Get("GongStar");
				petEquipType = PetEquipType.PetEQ_Atk;

                RefrushDetailInfo(PetEquipType.PetEQ_Atk);
                break;
            // btn0_name maps to PetEQ_Cri, with key "PetClassAchieve45" and title "BaoStar".
            case "btn0_name":
                sp_Bloodbtn.SetActive(false);
                sp_fangbtn.SetActive(false);
                sp_shanbtn.SetActive(false);
                sp_baobtn.SetActive(true);
                sp_gongbtn.SetActive(false);
                sp_kangbtn.SetActive(false);
                if (!PetManager.MyPetManager.GuardSlotOpened(PetEquipType.PetEQ_Cri))
                {
                    UIFontEffectManager.AddFontEffect("PetClassAchieve45");
                    sp_petLock.SetActive(true);
                    notOpenTips.gameObject.SetActive(true);
                    lb_petName.gameObject.SetActive(false);
                    petInfo_icon.gameObject.SetActive(false);
                    notOpenTips.Key = "PetClassAchieve45";
                    btn_select.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    btn_Cancel.gameObject.GetComponent<BoxCollider2D>().enabled = false;
					NGUITools.GrayGameObject(btn_select.gameObject,true);
					NGUITools.GrayGameObject(btn_Cancel.gameObject,true);
                    return;
                }
                else
                {
                    sp_petLock.SetActive(false);
                    notOpenTips.gameObject.SetActive(false);
                    lb_petName.gameObject.SetActive(true);
                    petInfo_icon.gameObject.SetActive(true);
                    btn_select.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    btn_Cancel.gameObject.GetComponent<BoxCollider2D>().enabled = true;
					NGUITools.GrayGameObject(btn_select.gameObject,false);
					NGUITools.GrayGameObject(btn_Cancel.gameObject,false);
                }
                lb_name.text = Localization.instance.Get("BaoStar");
				petEquipType = PetEquipType.PetEQ_Cri;

                RefrushDetailInfo(PetEquipType.PetEQ_Cri);
                break;
            // btn4_name maps to PetEQ_Res, with key "PetClassAchieve55" and title "KangStar".
            case "btn4_name":
                sp_Bloodbtn.SetActive(false);
                sp_fangbtn.SetActive(false);
                sp_shanbtn.SetActive(false);
                sp_baobtn.SetActive(false);
                sp_gongbtn.SetActive(false);
                sp_kangbtn.SetActive(true);
                if (!PetManager.MyPetManager.GuardSlotOpened(PetEquipType.PetEQ_Res))
                {
                    UIFontEffectManager.AddFontEffect("PetClassAchieve55");
                    sp_petLock.SetActive(true);
                    notOpenTips.gameObject.SetActive(true);
                    lb_petName.gameObject.SetActive(false);
                    petInfo_icon.gameObject.SetActive(false);
                    notOpenTips.Key = "PetClassAchieve55";
                    btn_select.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    btn_Cancel.gameObject.GetComponent<BoxCollider2D>().enabled = false;
					NGUITools.GrayGameObject(btn_select.gameObject,true);
					NGUITools.GrayGameObject(btn_Cancel.gameObject,true);
                    return;
                }
                else
                {
                    sp_petLock.SetActive(false);
                    notOpenTips.gameObject.SetActive(false);
                    lb_petName.gameObject.SetActive(true);
                    petInfo_icon.gameObject.SetActive(true);
                    btn_select.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    btn_Cancel.gameObject.GetComponent<BoxCollider2D>().enabled = true;
					NGUITools.GrayGameObject(btn_select.gameObject,false);
					NGUITools.GrayGameObject(btn_Cancel.gameObject,false);
                }
                lb_name.text = Localization.instance.Get("KangStar");
				petEquipType = PetEquipType.PetEQ_Res;

                RefrushDetailInfo(PetEquipType.PetEQ_Res);
                break;
            // An unknown name changes nothing beyond the tip/info switch made before the name
            // test.
            default:
                break;
        }
    }
	#endregion
	/// <summary>
	/// 点击选择按钮
	/// </summary>
	/// <param name="go"></param>
    void OnClickSelect(GameObject go)
	{
		
		// Checks the stored slot, which holds the last opened slot clicked (PetEQ_MHP at start),
		// and flashes that slot's message; any other enum value shows nothing and still returns.
		if(!PetManager.MyPetManager.GuardSlotOpened(petEquipType))
		{
			switch (petEquipType)
            {
                case  PetEquipType.PetEQ_MHP:
                    UIFontEffectManager.AddFontEffect("PetClassAchieve30");
                    break;
                case  PetEquipType.PetEQ_Dod:
                    UIFontEffectManager.AddFontEffect("PetClassAchieve35");
                    break;
                case  PetEquipType.PetEQ_Def:
                    UIFontEffectManager.AddFontEffect("PetClassAchieve40");
                    break;
                case  PetEquipType.PetEQ_Cri:
                    UIFontEffectManager.AddFontEffect("PetClassAchieve45");
                    break;
                case  PetEquipType.PetEQ_Atk:
                    UIFontEffectManager.AddFontEffect("PetClassAchieve50");
                    break;
                case  PetEquipType.PetEQ_Res:
                    UIFontEffectManager.AddFontEffect("PetClassAchieve55");
                    break;
            }
            return;
		}
		
		// With no candidate pets the list never opens; the user sees "PetClassNotEnough" instead.
		if(PetManager.MyPetManager.PetCanEquip.Count <= 0)
		{
            UIFontEffectManager.AddFontEffect("PetClassNotEnough");
			return;
		}
		
		// The list is activated before it is filled, and the content position is reset after
		// filling, so each opening starts at the same scroll offset.
		petList.SetActive(true);
        UpdatePerList();
		// Fixed local position for the scroll content, reapplied on every opening whatever offset
		// the list was left at.
		dyContentPanel.gameObject.transform.localPosition = new Vector3(-344, 180, -100);
	}
	
    /// <summary>
    /// 刷新界面
    /// </summary>
	void RefreshUI()
    {
        // This local shadows the field of the same name and is reused for every slot lookup below.
        SinglePet singlePet = null;
		if (null == petInfo_icon || null == sp_starPets)
            return;

        //当前选中的宠物
        singlePet = PetManager.MyPetManager.EquippedGuardPet(petEquipType);
        // Shows the icon and name of the pet in the selected slot, coloured by its quality; an
        // empty selected slot leaves the previous icon and name untouched here.
        if (null != singlePet)
        {
            petInfo_icon.gameObject.SetActive(true);
            lb_petName.text = singlePet.m_Name + "LV" + singlePet.Level.ToString();
            lb_petName.color = InvGameItem.GetItemColorByQuality(singlePet.m_Info.m_nQuality);
        }
        // The atlas lookup is skipped when the icon already shows this sprite name; the name is
        // assigned first, and the callback then binds the atlas.
        if (singlePet != null && petInfo_icon.spriteName != singlePet.PetIcon)
        {
            petInfo_icon.spriteName = singlePet.PetIcon;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(singlePet.PetIcon, OnAtlasLoaded);
        }
        #region 图标

		// Second pass over all six slots to fill the per-slot values and their info frames; this
		// covers every slot whatever is selected.
		singlePet = PetManager.MyPetManager.EquippedGuardPet(PetEquipType.PetEQ_Atk);
		
			
		if(null != singlePet)
		{
			info_Gong.SetActive(true);
			// The PetEQ_Atk pet's icon and name are applied to the shared icon when PetEQ_Atk or
			// PetEQ_None is selected; for PetEQ_Atk this repeats the work done above.
			if(petEquipType == PetEquipType.PetEQ_Atk || petEquipType == PetEquipType.PetEQ_None)
			{
				petInfo_icon.spriteName = singlePet.PetIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(singlePet.PetIcon, OnAtlasLoaded);
                lb_petName.text = singlePet.m_Name + "LV" + singlePet.Level.ToString();
                lb_petName.color = InvGameItem.GetItemColorByQuality(singlePet.m_Info.m_nQuality);
			}
			// The value label reads "+" followed by PetAddGuardAttr, so a value of 120 shows as
			// "+120"; petInfo index 2 belongs to PetEQ_Atk.
			petInfo[2].text ="+"+singlePet.PetAddGuardAttr.ToString();           
		}
		else
			info_Gong.SetActive(false);

		// Index 0 is PetEQ_Def; the same show-or-hide pattern repeats for the other slots with
		// indices 1, 3, 4 and 5.
		singlePet = PetManager.MyPetManager.EquippedGuardPet(PetEquipType.PetEQ_Def);
		if(null != singlePet)
		{
			info_Fang.SetActive(true);
			petInfo[0].text ="+"+singlePet.PetAddGuardAttr.ToString();
		}
		else
			info_Fang.SetActive(false);

		// Index 1 is PetEQ_MHP, even though it is the first button.
		singlePet = PetManager.MyPetManager.EquippedGuardPet(PetEquipType.PetEQ_MHP);
		if(null != singlePet)
		{
			info_Blood.SetActive(true);
			petInfo[1].text ="+"+singlePet.PetAddGuardAttr.ToString();
		}
		else
			info_Blood.SetActive(false);

		singlePet = PetManager.MyPetManager.EquippedGuardPet(PetEquipType.PetEQ_Res);
		if(null != singlePet)
		{
            info_Kang.SetActive(true);
			petInfo[3].text ="+"+singlePet.PetAddGuardAttr.ToString();
		}
		else
			info_Kang.SetActive(false);

		singlePet = PetManager.MyPetManager.EquippedGuardPet(PetEquipType.PetEQ_Dod);
		if(null != singlePet)
		{
			info_shan.SetActive(true);
			petInfo[4].text ="+"+singlePet.PetAddGuardAttr.ToString();
		}
		else
			info_shan.SetActive(false);

		singlePet = PetManager.MyPetManager.EquippedGuardPet(PetEquipType.PetEQ_Cri);
		if(null != singlePet)
		{
			info_Bao.SetActive(true);
			petInfo[5].text ="+"+singlePet.PetAddGuardAttr.ToString();
		}
		else
			info_Bao.SetActive(false);

        #endregion
    }

    /// <summary>
    /// 刷新详细信息
    /// </summary>
	/// <param name="type"></param>
    void RefrushDetailInfo(PetEquipType type)
    {
        // Forces the info area visible even when ifOpenPetGuardSlot has shown the tip because the
        // PetEQ_MHP slot is locked.
        showTips.SetActive(false);
        showInfo.SetActive(true);
		// The pet is fetched once here, yet each branch below fetches it again to read PetIcon;
		// both lookups are expected to return the same pet.
		SinglePet singlePet = PetManager.MyPetManager.EquippedGuardPet(type);
		
		// The type values are distinct, so at most one branch below runs; PetEQ_None or any other
		// value only makes sure the icon is active.
		if(null != singlePet)
		{
			if(!petInfo_icon.gameObject.activeSelf)
				petInfo_icon.gameObject.SetActive(true);
			
			// Each branch shows its info frame, sets the sprite name and asks for the atlas, and
			// writes the name with "LV" and the level and no space (name "Cat", Level 12 gives
			// "CatLV12"), then writes the "+value" label at that slot's petInfo index.
			if(type == PetEquipType.PetEQ_Atk)
			{
				info_Gong.SetActive(true);
				petInfo_icon.spriteName = PetManager.MyPetManager.EquippedGuardPet(type).PetIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(PetManager.MyPetManager.EquippedGuardPet(type).PetIcon, OnAtlasLoaded);
                lb_petName.text = singlePet.m_Name + "LV" + singlePet.Level.ToString();
                lb_petName.color = InvGameItem.GetItemColorByQuality(singlePet.m_Info.m_nQuality);
				
				petInfo[2].text ="+"+singlePet.PetAddGuardAttr.ToString();
			}
			
            if (type == PetEquipType.PetEQ_Def)
			{
				info_Fang.SetActive(true);
				petInfo_icon.spriteName = PetManager.MyPetManager.EquippedGuardPet(type).PetIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(PetManager.MyPetManager.EquippedGuardPet(type).PetIcon, OnAtlasLoaded);
                lb_petName.text = singlePet.m_Name + "LV" + singlePet.Level.ToString();
                lb_petName.color = InvGameItem.GetItemColorByQuality(singlePet.m_Info.m_nQuality);
				
				petInfo[0].text ="+"+singlePet.PetAddGuardAttr.ToString();
			}
            if (type == PetEquipType.PetEQ_MHP)
			{
				info_Blood.SetActive(true);
				petInfo_icon.spriteName = PetManager.MyPetManager.EquippedGuardPet(type).PetIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(PetManager.MyPetManager.EquippedGuardPet(type).PetIcon, OnAtlasLoaded);
                lb_petName.text = singlePet.m_Name + "LV" + singlePet.Level.ToString();
                lb_petName.color = InvGameItem.GetItemColorByQuality(singlePet.m_Info.m_nQuality);
				
				petInfo[1].text ="+"+singlePet.PetAddGuardAttr.ToString();
			}
            if (type == PetEquipType.PetEQ_Res)
			{
				info_Kang.SetActive(true);
				petInfo_icon.spriteName = PetManager.MyPetManager.EquippedGuardPet(type).PetIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(PetManager.MyPetManager.EquippedGuardPet(type).PetIcon, OnAtlasLoaded);
                lb_petName.text = singlePet.m_Name + "LV" + singlePet.Level.ToString();
                lb_petName.color = InvGameItem.GetItemColorByQuality(singlePet.m_Info.m_nQuality);
				
				petInfo[3].text ="+"+singlePet.PetAddGuardAttr.ToString();
			}
            if (type == PetEquipType.PetEQ_Dod)
			{
				info_shan.SetActive(true);
				petInfo_icon.spriteName = PetManager.MyPetManager.EquippedGuardPet(type).PetIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(PetManager.MyPetManager.EquippedGuardPet(type).PetIcon, OnAtlasLoaded);
                lb_petName.text = singlePet.m_Name + "LV" + singlePet.Level.ToString();
                lb_petName.color = InvGameItem.GetItemColorByQuality(singlePet.m_Info.m_nQuality);
				
				petInfo[4].text ="+"+singlePet.PetAddGuardAttr.ToString();
			}
            if (type == PetEquipType.PetEQ_Cri)
			{
				info_Bao.SetActive(true);
				petInfo_icon.spriteName = PetManager.MyPetManager.EquippedGuardPet(type).PetIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(PetManager.MyPetManager.EquippedGuardPet(type).PetIcon, OnAtlasLoaded);
                lb_petName.text = singlePet.m_Name + "LV" + singlePet.Level.ToString();
                lb_petName.color = InvGameItem.GetItemColorByQuality(singlePet.m_Info.m_nQuality);
				
				petInfo[5].text ="+"+singlePet.PetAddGuardAttr.ToString();
			}
			
		}
		else
        {
			// An empty slot hides the icon and clears the name, but leaves that slot's info frame
			// and value label as they were.
			petInfo_icon.gameObject.SetActive(false);
            lb_petName.text = string.Empty;
        }
    }

    /// <summary>
    /// Rebuilds the scrollable candidate list from PetManager.MyPetManager.PetCanEquip; called by
    /// OnClickSelect after the list is shown.
    /// </summary>
    void UpdatePerList()
    {
        List<SinglePet> petCanEquip = PetManager.MyPetManager.PetCanEquip;

        // A null or empty list returns before RemoveAll, so any children from an earlier opening
        // stay in the panel.
        if (null == petCanEquip || petCanEquip.Count == 0)
            return;

        // Cleared and recreated with exactly one child per candidate, so the child count matches
        // PetCanEquip.Count.
        dyContentPanel.RemoveAll();
        dyContentPanel.Create(petCanEquip.Count);

        // Children are matched to candidates by position, so Childs must hold at least
        // PetCanEquip.Count objects, in creation order.
        List<GameObject> childs = dyContentPanel.Childs;

        for (int i = 0; i < petCanEquip.Count; ++i)
        {
            //赋值

            GameObject go = (childs[i]);
            PetGuardListElement item = go.GetComponent<PetGuardListElement>();

            // Each element receives only its position i in PetCanEquip; no pet data is passed from
            // here.
            item.m_nIndex = i;

        }
    }
}

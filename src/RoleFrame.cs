/*
 * Character screen that reads Hero each frame while active to show name, fight power (in
 * lv_label), experience bar and crystal count, and redresses a model dummy from Hero data. The
 * Detail and Package buttons open their frames and swap visibility, so only one of the two shows.
 * ItemProduceManager's equipment-refresh event redresses the dummy. ShowEffect replays a single
 * effect object created in Start.
 */
using UnityEngine;

public class RoleFrame : IFrame
{
	public UILabel name_label;
	public UILabel lv_label;
	public UISlider expSlider;
	public UILabel exp_Label;
	public UIEventListener btn_Title;
	public UIEventListener btn_Detail;
	public UIEventListener btn_Package;
	public InvEquipment equip;
	public GameObject FxGo;
	/// <summary>
	/// One instance of FxGo, created inactive in Start and reused by every ShowEffect call.
	/// </summary>
	GameObject fxInstance;

	public InGameDummy dummy;
	public UILabel lb_ShuiJingNum;
	public UIEventListener btn_JewelryDetil;
	public UIEventListener btn_fashion;
	
	protected override void Start ()
	{
		if(null != btn_Detail)
        {
			btn_Detail.onClick += OnShowDetial;
		}
		if(null != btn_Package)
        {
			btn_Package.onClick += OnShowPackage;
		}

		// Every child UIEquipmentSlot gets this frame as its equipFrame.
		UIEquipmentSlot[] slots = GetComponentsInChildren<UIEquipmentSlot>();
		foreach(var slot in slots)
		{
			slot.equipFrame = this;
		}

		fxInstance = NGUITools.CreateGameObject(FxGo, this.transform);
		fxInstance.SetActive(false);
		// Subscribed here and removed in OnDestroy.
		ItemProduceManager.MyItemProduceManager.onRefreshPlayerEquit += new ItemProduceManager.voidDelgate(RefreshPlayer);

        if (btn_JewelryDetil != null)
        {
            btn_JewelryDetil.onClick += OnClickBtnJewelry;
        }

		base.Start ();
	}
	
	void OnDestroy()
	{
		btn_Detail.onClick -= OnShowDetial;
		btn_Package.onClick -= OnShowPackage;
        ItemProduceManager.MyItemProduceManager.onRefreshPlayerEquit -= new ItemProduceManager.voidDelgate(RefreshPlayer);
	}

    public override void ShowEffect(Vector3 pos)
    {
        // AutoHide is added on first use and reset on each call.
        AutoHide autoHide = fxInstance.GetComponent<AutoHide>();
        if (null == autoHide)
        {
            autoHide = fxInstance.AddComponent<AutoHide>();
        }
        autoHide.Reset();
        fxInstance.transform.localScale = Vector3.one;
        // Moves to the world position pos, then forces local z to -500 while keeping x and y.
        fxInstance.transform.position = pos;
        Vector3 ff = fxInstance.transform.localPosition;
        ff.z = -500;
        fxInstance.transform.localPosition = ff;
        NGUITools.ReSetGo(fxInstance);
    }

    void OnClickBtnJewelry(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_JEWELRY_STRENGTH_DETIL_FRAME, null);
    }

	void OnShowDetial(GameObject go)
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_DETIAL_FRAME, null);
		btn_Detail.gameObject.SetActive(false);
		btn_Package.gameObject.SetActive(true);
	}
	
	void OnShowPackage(GameObject go)
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null);
		btn_Detail.gameObject.SetActive(true);
		btn_Package.gameObject.SetActive(false);
	}
	
	protected override void Update ()
	{
		base.Update();
		
		if(bActive)
		{
			// Peerage data is set up lazily the first time the active screen finds it missing.
			// Nothing is drawn while role data is null.
			if(PeeragesManager.MyPeeragesManager.m_Peerages == null)
			{
				PeeragesManager.MyPeeragesManager.Init();
			}
			if(Hero.MyHero.myRoleData == null)
			{
				return;
			}
			
			// Each label is written only when its text differs.
			if(name_label.text != Hero.MyHero.myRoleData.RoleName)
			{
				name_label.text = Hero.MyHero.myRoleData.RoleName;
			}

			string lv = Hero.MyHero.mFightPower.ToString();
			if(lv_label.text != lv)
			{
				lv_label.text = lv;
			}

			// Stays 1.0 when the level-up value is zero or less, which avoids dividing by it.
			// Otherwise 300 of 1200 gives 0.25.
			float exp = 1.0f;
			if(Hero.MyHero.GetUpLevelExp() > 0)
			{
				exp = (float)Hero.MyHero.Exp / Hero.MyHero.GetUpLevelExp();
			}
			if(expSlider.sliderValue != exp)
			{
				expSlider.sliderValue = exp;
			}
			
			string expText = Hero.MyHero.Exp.ToString() + '/' + Hero.MyHero.GetUpLevelExp().ToString();
			if(expText != exp_Label.text)
			{
				exp_Label.text = expText;
			}

			if(lb_ShuiJingNum.text != Hero.MyHero.InheritCrystal.ToString())
			{
				lb_ShuiJingNum.text = Hero.MyHero.InheritCrystal.ToString();
			}
		}
	}

	protected override void OnActive(bool active)
	{
        base.OnActive(active);

		if(active)
		{
			CommonUIManager.Instance.HideTop();

			if(null != dummy)
			{
				dummy.ClearData();
                dummy.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex, 
                                  Hero.MyHero.DressingModels, Hero.MyHero.WeaponID, Hero.MyHero.WingModelID);
			}

            // The fashion button appears only from hero level 26.
            if (Hero.mInstance.Level >= 26)
            {
                btn_fashion.gameObject.SetActive(true);
            }
            else
            {
                btn_fashion.gameObject.SetActive(false);
            }
		}
	}

	void RefreshPlayer()
	{
		if(null != dummy)
		{
			// Data is cleared before the new role data is set, the same as on activation.
			dummy.ClearData();
            dummy.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex,
                              Hero.MyHero.DressingModels, Hero.MyHero.WeaponID, Hero.MyHero.WingModelID);
		}
	}

	void OnShowFashionArmoire()
	{
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FASHION_AVATAR_FRAME, null);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FASHION_ARMOIRE_FRAME, null);
        CommonUIManager.Instance.Recheck = 25;
	}
}

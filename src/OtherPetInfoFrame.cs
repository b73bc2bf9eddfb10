/*
 * Shows another player's pet from the static singlePet: attributes, rates, experience, level,
 * name, quality, talent icon, fight power and a 3D model. UpdatePetInfos redraws everything when
 * the frame becomes active and whenever PetManager raises onOtherPetInfo, which Start subscribes
 * and OnDestroy removes. singlePet and singlePetFP are public statics that this file only reads,
 * and nothing is drawn while singlePet is null. The model GameObjects are static too, so each
 * redraw destroys the model shown by the previous one.
 */
using UnityEngine;

public class OtherPetInfoFrame : IFrame 
{
	public UIEventListener	btn_close;

    /// <summary>
    /// Twelve labels in pairs: each even index holds a final stat and the next index its
    /// qualification, for health, attack, armor, resistance, dodge and critical.
    /// </summary>
    public UILabel[] lb_FinalAttrs;

    /// <summary>
    /// Four labels, in order: dodge percent, critical percent, proximity level and proximity class
    /// percent.
    /// </summary>
    public UILabel[] lb_VariousRates;

    public UILabel lb_Exp;
    public UISlider sld_Exp;

    public UILabel lb_PetLevel;
    public UILabel lb_MidPetName;

    public UILocalize loc_Bit;
    public UILocalize loc_Quality;

    public UISprite sp_TalentIcon;

    public Transform petParentPosition;

	public static SinglePet  singlePet            = null;
    public static  int    singlePetFP          = 0;

    /// <summary>
    /// ShowPetModel writes each new instance here, while go_IndexCurrentPet tracks the one on
    /// display, which the next call destroys.
    /// </summary>
    private static GameObject go_IndexPet = null;               //轮廓模型
    private static GameObject go_IndexCurrentPet = null;        //轮廓宠物
	public static InvGameItem[]	PetSkills = new InvGameItem[10];          //宠物技能栏

    public UIEventListener btn_TalentIcon;
    public UILabel lb_FightPower;

    public Vector3 vc_PetScale = new Vector3(120, 120, 120);

	#region override

    public override void OnLoad()
    {
        base.OnLoad();

        btn_close.onClick += OnClose;
        btn_TalentIcon.onClick += OnShowTalentDesc;
    }

    void OnShowTalentDesc(GameObject go)
    {
        if (singlePet != null)
        {
            // The key ends with characters 3 and 4 of the prefab ID, so PrefabID 123456 looks up
            // PetTalentDesc34; an ID shorter than four characters makes Substring throw.
            ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get("PetTalentDesc" + singlePet.PrefabID.ToString().Substring(2,2)), true);
        }
    }

    void OnClose(GameObject go)
    {
        CommonUIManager.Instance.HideTop();
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
		if ( active )
		{
			UpdatePetInfos();
		}
    }

	protected override void Start() {
        base.Start();
        PetManager.MyPetManager.onOtherPetInfo += UpdatePetInfos;
	}

	void OnDestroy() {	
		PetManager.MyPetManager.onOtherPetInfo -= UpdatePetInfos;
	}
	#endregion override

    private void UpdatePetInfos()
    {
        if (singlePet != null)
        {       
            lb_FinalAttrs[0].text = singlePet.m_nFinalMaxHealth.ToString();
            lb_FinalAttrs[1].text = singlePet.FinalQualification(PetQualiType.MaxHealth).ToString();
            lb_FinalAttrs[2].text = singlePet.m_nFinalAttack.ToString();
            lb_FinalAttrs[3].text = singlePet.FinalQualification(PetQualiType.Attack).ToString();
            lb_FinalAttrs[4].text = singlePet.m_nFinalArmorClass.ToString();
            lb_FinalAttrs[5].text = singlePet.FinalQualification(PetQualiType.ArmorClass).ToString();
            lb_FinalAttrs[6].text = singlePet.m_nFinalResistance.ToString();
            lb_FinalAttrs[7].text = singlePet.FinalQualification(PetQualiType.Resistance).ToString();
            lb_FinalAttrs[8].text = singlePet.m_nFinalDodgeClass.ToString();
            lb_FinalAttrs[9].text = singlePet.FinalQualification(PetQualiType.DodgeClass).ToString();
            lb_FinalAttrs[10].text = singlePet.m_nFinalCriticalClass.ToString();
            lb_FinalAttrs[11].text = singlePet.FinalQualification(PetQualiType.CriticalClass).ToString();

            lb_VariousRates[0].text = singlePet.DodgePercent + "%";
            lb_VariousRates[1].text = singlePet.CriticalPercent + "%";
            lb_VariousRates[2].text = "Lv." + singlePet.m_nProximity;
            lb_VariousRates[3].text = singlePet.m_fProxiClass.ToString() + "%";

            lb_Exp.text = singlePet.m_Info.m_nExp + "/" + singlePet.m_Info.m_nMaxExp;
            // This is float division, so a zero maximum gives infinity or NaN rather than an
            // exception.
            sld_Exp.sliderValue = (float)singlePet.m_Info.m_nExp / (float)singlePet.m_Info.m_nMaxExp;

            lb_PetLevel.text = "Lv." + singlePet.m_Info.m_nLevel;
            lb_PetLevel.color = InvGameItem.GetItemColorByQuality(singlePet.m_Info.m_nQuality);
			lb_MidPetName.text = singlePet.m_Name;
			lb_MidPetName.color = InvGameItem.GetItemColorByQuality( singlePet.m_Info.m_nQuality );
            loc_Bit.RepacleText = new string[] { singlePet.m_Info.m_nPetClass.ToString(), singlePet.m_Info.m_nMaxClass.ToString() };
            loc_Bit.Key = "ExponentBit";
            loc_Quality.Key = "Quality" + singlePet.m_Info.m_nQuality;
            // Shown power is the pet's own power plus the static singlePetFP.
            lb_FightPower.text = (singlePet.PetFightPower + singlePetFP).ToString();

            // The sprite name is set at once and the atlas is looked up by that name;
            // OnAtlasLoaded1 then sets both. The name check avoids repeating this for the icon
            // already shown.
            if (singlePet.TalentIcon != null && sp_TalentIcon.spriteName != singlePet.TalentIcon)
            {
                sp_TalentIcon.spriteName = singlePet.TalentIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(singlePet.TalentIcon, OnAtlasLoaded1);
            }
			ShowPetModel( ref go_IndexPet, ref go_IndexCurrentPet, petParentPosition, singlePet.PrefabName );
        }
    }
    
    void OnAtlasLoaded1(UIAtlas atlas, string spriteName)
    {
        sp_TalentIcon.atlas = atlas;
        sp_TalentIcon.spriteName = spriteName;
    }

	private void ShowPetModel( ref GameObject go_Pet, ref GameObject go_currentPet, Transform parentPosition, string prefabName )
	{
        // If the prefab is missing under Resources/Pet, the method returns and the previous model
        // stays.
        Object _object = Resources.Load("Pet/" + prefabName);
        if (null == _object)
        {
            return;
        }
		go_Pet = Object.Instantiate(_object) as GameObject;
		// The old model is destroyed only after the new one exists, and the ref field then points
		// at the new one.
		if( null == go_currentPet )
		{
			go_currentPet = go_Pet;
		}
		else
		{
			Object.Destroy( go_currentPet );
			go_currentPet = go_Pet;
		}

        // Disabling the first NavMeshAgent found keeps it from acting on the display model.
        NavMeshAgent agent = go_currentPet.GetComponentInChildren<NavMeshAgent>();
        if (null != agent)
        {
            agent.enabled = false;
        }
        // Only the root and its direct children move to the UI layer; deeper descendants keep
        // their layers.
        go_currentPet.layer = IntDefine.LAYER_UI;
        int lCount = go_currentPet.transform.childCount;
        for (int i = 0; i < lCount; i++)
        {
            go_currentPet.transform.GetChild(i).gameObject.layer = IntDefine.LAYER_UI;
        }
		go_currentPet.transform.parent = parentPosition;
		go_currentPet.transform.localScale = vc_PetScale;
		go_currentPet.transform.localRotation = new Quaternion( 0, 180, 0, 0 );
		go_currentPet.transform.localPosition = Vector3.zero;
        // This searches the frame's own hierarchy through base, and the first Animation found is
        // set to loop.
        Animation ani = base.GetComponentInChildren<Animation>();
        if (null != ani)
        {
            ani.wrapMode = WrapMode.Loop;
        }

		go_currentPet.transform.localPosition = Vector3.zero;
	}
}

/*
 * Drives the pet training screen, which shows the selected pet's stats, qualifications, class and
 * proximity, previews its 3D model and switches between sub-panels. Every display method reads the
 * pet at Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex] and does nothing for that pet when the
 * slot is null. Button clicks send requests through the pet objects or PetManager. PetManager then
 * raises callbacks (class, qualification, proximity, name) that this frame subscribes to in Start,
 * and those callbacks redraw the labels. Preview models are held in static fields so OnActive and
 * ShowPetModel can destroy the previous model before showing a new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetTrainFrame : IFrame {
	public UILabel lb_PetLevel;
	public UILabel lb_PetName;
	public UILocalize loc_Quality;
	public UILabel[] lb_Attrs;
	public UILabel[] lb_GettedAttrs;
	public UILocalize loc_QualityRange;
	public UILabel lb_TransformLV;
	public UISlider slider_exp;
	public UILabel lb_exp;
	public UILabel[] lb_TransformRate;
	/// <summary>
	/// Local scale applied to the instantiated preview model, 120 on every axis unless changed in
	/// the inspector.
	/// </summary>
	public Vector3 vc_PetScale = new Vector3(120.0f, 120.0f, 120.0f);
	public UILabel loc_Bit;
	public UILabel loc_jw;
	public UILabel[] lb_increQuaAndProxi;
	public UILabel lb_SuccessRate;
	
	public UIEventListener btn_Replace;
	public UIEventListener btn_WashBone;
	public UIEventListener btn_Train;
	public UIEventListener btn_UpClass;
	public UIEventListener btn_EditName;
	public UIEventListener btn_ShowRules;
	/// <summary>
	/// Static, so OnActive can destroy a model left from an earlier activation along with
	/// go_IndexPet.
	/// </summary>
	public static GameObject go_currentPet = null;
	public Transform petParentPosition;
	public GameObject go_Fx_TrainBJ;
	public GameObject go_Fx_CloseLucky;
	public static GameObject go_IndexPet;
	/// <summary>
	/// Passed by ref into ShowPetModel, which destroys the model it points to and then stores the
	/// new one here.
	/// </summary>
	private static GameObject go_IndexCurrentPet;

	public GameObject go_FlowerIcon;
	public Transform trf_DestinationPoint;
	public Transform trf_AddedDestinationPoint;
	public GameObject go_NumToTween;


	private UISlicedSprite sp_FlowerIcon;

	/// <summary>
	/// Slot in m_Pets that all display and request methods use. It is static, and OnActive resets
	/// it to 0 each time the frame opens.
	/// </summary>
	public static int CurrentPetIndex = 0;



	private int lastProximityExp;

	private int AddedProximityExp;

	/// <summary>
	/// On activation, clears all preview models, including those owned by UIPetListElement, and
	/// redraws the labels by firing the manager's refresh callbacks. It then shows the model for
	/// slot 0, hides every effect and pending overlay, and returns to the first tab: btn_UIs[0] is
	/// shown and the btn_peiYang checkbox is ticked.
	/// </summary>
	protected override void OnActive(bool active) {
		base.OnActive(active);
		if(active) {
			CurrentPetIndex = 0;
			if(go_IndexPet != null ||go_currentPet != null) {
				Destroy (go_IndexPet);
				Destroy (go_currentPet);
			}
			if(UIPetListElement.go_IndexPet != null || UIPetListElement.go_IndexCurrentPet != null) {
				Destroy (UIPetListElement.go_IndexCurrentPet);
				Destroy (UIPetListElement.go_IndexPet);
			}
			// These call UpdateQuality, OnUpdateClass and OnUpdateProxi once Start has subscribed
			// them; the null checks skip any callback that has no subscribers yet.
			if(null != PetManager.MyPetManager.onRefreshPetClass) {
				PetManager.MyPetManager.onRefreshPetClass();
			}
			if(null != PetManager.MyPetManager.onRefreshPetQualifications) {
				PetManager.MyPetManager.onRefreshPetQualifications();
			}
			if(null != PetManager.MyPetManager.onRefreshPetProx) {
				PetManager.MyPetManager.onRefreshPetProx();
			}
			if(Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex] != null) {
				ShowPetModel(ref go_IndexPet, ref go_IndexCurrentPet, petParentPosition, Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex].PrefabName);
			}

			if(null != go_Fx_TrainBJ && go_Fx_TrainBJ.activeSelf) {
				go_Fx_TrainBJ.SetActive(false);
			}
			if(null != go_Fx_CloseLucky && go_Fx_CloseLucky.activeSelf) {
				go_Fx_CloseLucky.SetActive(false);
			}
			if(null != go_tx) {
				go_tx.SetActive(false);
			}
			if(null != go_feedLuck) {
				go_feedLuck.SetActive(false);
			}
			// Hide every tab panel first so only btn_UIs[0] is visible after the next lines.
			foreach(GameObject go in btn_UIs) {
				go.SetActive(false);
			}
			petList.SetActive(false);
			btn_peiYang.isChecked = true;
			btn_UIs[0].SetActive(true);
		}
	}

	// Use this for initialization
	protected override void Start() {
		base.Start();
		UpdateQuality();
		OnUpdateClass();
		OnUpdateProxi();
		OnChangedPetName();
		if(Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex] != null)
		{
			ShowPetModel(ref go_IndexPet, ref go_IndexCurrentPet, petParentPosition, Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex].PrefabName);
		}
		sp_FlowerIcon = go_FlowerIcon.GetComponent<UISlicedSprite>();
		
		btn_Replace.onClick += OnReplace;
		btn_WashBone.onClick += OnWashBone;
		btn_Train.onClick += OnTrain;
		btn_UpClass.onClick += OnUpClass;
		btn_EditName.onClick += OnEditName;
		btn_ShowRules.onClick += OnShowRules;
		// The four tab buttons share OnClickBtns, which picks the panel by the clicked button's
		// position in btns.
		btn_peiyang.onClick += OnClickBtns;
		btn_suipian.onClick += OnClickPieceBtn;
		btn_tuqian.onClick += OnClickBtns;
		btn_xianji.onClick += OnClickBtns;
		btn_chuancheng.onClick += OnClickBtns;
		btn_shouhu.onClick += OnClickPetGuardBtn;
		btn_yangcheng.onClick += OnClickYangChengBtn;
		btn_selectPet.onClick += OnClickPetList;
		btn_feeding.onClick += OnClickPetFeeding;

		PetManager.MyPetManager.onRefreshPetQualifications += UpdateQuality;
		PetManager.MyPetManager.onCoverPetQualifications += UpdateQuality;
		PetManager.MyPetManager.onRefreshPetClass += OnUpdateClass;
		PetManager.MyPetManager.onRefreshPetProx += OnUpdateProxi;
		PetManager.MyPetManager.onRefreshPetName += OnChangedPetName;
		PetManager.MyPetManager.onPetProxCri += OnPetProxCri;

		PetManager.MyPetManager.onOpenPetGuardUI += OnOpenPetGuardUI;
	}

	/// <summary>
	/// The pet screen opens once the server has sent the pets (PetManager.onOpenPetUI).
	/// </summary>
	public override void OnLoad() {
		PetManager.MyPetManager.onOpenPetUI += OnOpenPetUI;
	}

	void OnOpenPetUI() {
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PET_TRAIN_FRAME);
	}

	/// <summary>
	/// Updates only the name label; the other labels are left as they are.
	/// </summary>
	void OnChangedPetName() {
		SinglePet MySinglePet = Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex];
		if(MySinglePet != null) {
			lb_PetName.text = MySinglePet.m_Name;
		}
	}

	void OnDestroy() {
		PetManager.MyPetManager.onRefreshPetQualifications -= UpdateQuality;
		PetManager.MyPetManager.onCoverPetQualifications -= UpdateQuality;
		PetManager.MyPetManager.onRefreshPetClass -= OnUpdateClass;
		PetManager.MyPetManager.onRefreshPetProx -= OnUpdateProxi;
		PetManager.MyPetManager.onRefreshPetName -= OnChangedPetName;

		PetManager.MyPetManager.onOpenPetGuardUI -= OnOpenPetGuardUI;
		PetManager.MyPetManager.onOpenPetUI -= OnOpenPetUI;
	}

	/// <summary>
	/// Asks the pet to accept its pending (washed) qualifications. The labels redraw when
	/// onCoverPetQualifications fires, because UpdateQuality is subscribed to it.
	/// </summary>
	private void OnReplace(GameObject go) {
		if(Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex] != null) {
			Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex].ApplyCoverQualification();
		}
	}

	private void OnWashBone(GameObject go) {
		if(Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex] != null) {
			Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex].ApplyRefreshQualification();
		}
	}

	/// <summary>
	/// Exits early with a floating "PetProxiMax" message when proximity is at its cap. When the
	/// flower sprite is set and the pack holds enough proximity items, a copy of the flower flies
	/// to trf_DestinationPoint as decoration. The proximity request is sent either way, without
	/// waiting for the animation.
	/// </summary>
	private void OnTrain(GameObject go) {
		if(Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex] == null) {
			return;
		}
		if(Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex].m_bMaxProx) {
			UIFontEffectManager.AddFontEffect("PetProxiMax", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0,20,20);
			return;
		}
		if(!string.IsNullOrEmpty(sp_FlowerIcon.spriteName) && PetManager.MyPetManager.ProximityItemNumInPack >= Hero.MyHero.myRoleData.m_Pets[0].m_nProximityNeedItemNum) {
			// Both tweens last 0.4 s, moving the clone while shrinking it to zero scale. Destroy
			// after 1 s leaves time for the tween to finish and trigger BeginNumTween.
			GameObject flower = (GameObject)Instantiate(go_FlowerIcon, go_FlowerIcon.transform.position, go_FlowerIcon.transform.rotation);
			flower.transform.parent = go_FlowerIcon.transform.parent;
			flower.transform.localScale = new Vector3(65,65,1);
			
			// Reparents the target under the flower's parent so its localPosition is in the same
			// space the clone is tweened in.
			trf_DestinationPoint.transform.parent = go_FlowerIcon.transform.parent;
			TweenPosition.Begin(flower, 0.4f, trf_DestinationPoint.transform.localPosition);
			TweenScale.Begin(flower, 0.4f, new Vector3(0,0,0));
			
			TweenPosition TP = flower.GetComponent<TweenPosition>();
			TP.eventReceiver = this.gameObject;
			// NGUI calls the method named here on eventReceiver when the move finishes.
			// BeginNumTween must keep this exact name, because it is only reached through this
			// string.
			TP.callWhenFinished = "BeginNumTween";

			Destroy(flower, 1f);
		}
		if(Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex] != null) {
			Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex].ApplyAddProximity();
		}
	}

	/// <summary>
	/// Spawns a green "+N Exp" label, where N is the pet's m_nAddedProximityExp at the moment the
	/// flower tween ends. Over 0.5 s the label grows from zero scale to 17 while moving to
	/// trf_AddedDestinationPoint, and it is destroyed at 0.7 s.
	/// </summary>
	private void BeginNumTween() {
		GameObject tweenNumLb = (GameObject)Instantiate(go_NumToTween, go_NumToTween.transform.position, go_NumToTween.transform.rotation);
		UILabel lb = tweenNumLb.GetComponent<UILabel>();
		lb.text = "[00ff00]" + "+" + Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex].m_nAddedProximityExp + "Exp";
		tweenNumLb.transform.parent = go_NumToTween.transform.parent;
		tweenNumLb.transform.localScale = new Vector3(0,0,0);
		
		trf_AddedDestinationPoint.transform.parent = go_NumToTween.transform.parent;
		
		TweenPosition.Begin(tweenNumLb, 0.5f, trf_AddedDestinationPoint.transform.localPosition);
		TweenScale.Begin(tweenNumLb, 0.5f, new Vector3(17,17,1));
		
		Destroy(tweenNumLb, 0.7f);
	}

	private void OnUpClass(GameObject go) {
		if(Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex] != null) {
			Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex].ApplyClassLvUp();
		}
	}

	private void OnEditName(GameObject go) {
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_EDIT_NAME_FRAME, null);
	}

	private void OnShowRules(GameObject go) {
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PET_TRAIN_DESC_FRAME, null);
	}

	/// <summary>
	/// Restarts the two proximity effect objects with NGUITools.ResetGameObject; the other screens
	/// hide them again through the SetActive(false) calls below.
	/// </summary>
	private void OnPetProxCri() {
		if(null != go_Fx_TrainBJ) {

			NGUITools.ResetGameObject(go_Fx_TrainBJ);
		}

		if(null != go_Fx_CloseLucky) {
			NGUITools.ResetGameObject(go_Fx_CloseLucky);
		}
	}

	/// <summary>
	/// Fills lb_Attrs in groups of three per stat, in the order MaxHealth, Attack, ArmorClass,
	/// Resistance, DodgeClass, CriticalClass. Each group holds the final stat, the current
	/// qualification and the pending washed qualification. The pending label is blank when its
	/// value is 0. It uses quality-1 colour when the pending value beats the current one and
	/// quality-6 colour otherwise. Example: current 80, pending 95 gives "95" in quality-1 colour;
	/// pending 0 gives an empty label.
	/// </summary>
	private void UpdateQuality() {
		SinglePet MySinglePet = Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex];
		if(MySinglePet != null) {
			btn_EditName.gameObject.SetActive(true);
			// Level and name both take the item colour for the pet's quality grade, and the
			// quality label's localization key is "Quality" followed by that grade.
			lb_PetLevel.text = "Lv." + MySinglePet.m_Info.m_nLevel.ToString();
			lb_PetLevel.color = InvGameItem.GetItemColorByQuality(MySinglePet.m_Info.m_nQuality);
			lb_PetName.text = MySinglePet.m_Name;
			lb_PetName.color = InvGameItem.GetItemColorByQuality(MySinglePet.m_Info.m_nQuality); 
			loc_Quality.Key = "Quality" + MySinglePet.m_Info.m_nQuality;
			loc_jw.text = MySinglePet.m_Info.m_nPetClass.ToString() + "/" + MySinglePet.m_Info.m_nMaxClass.ToString();

			lb_Attrs[0].text = MySinglePet.m_nFinalMaxHealth.ToString();
			lb_Attrs[1].text = MySinglePet.FinalQualification(PetQualiType.MaxHealth).ToString();
			lb_Attrs[2].text = MySinglePet.FinalTempQualification(PetQualiType.MaxHealth) == 0 ? string.Empty : MySinglePet.FinalTempQualification(PetQualiType.MaxHealth).ToString();
			if(MySinglePet.FinalTempQualification(PetQualiType.MaxHealth) > MySinglePet.FinalQualification(PetQualiType.MaxHealth)) {
				lb_Attrs[2].color = InvGameItem.GetItemColorByQuality(1);
			}
			else {
				lb_Attrs[2].color = InvGameItem.GetItemColorByQuality(6);
			}
			
			lb_Attrs[3].text = MySinglePet.m_nFinalAttack.ToString();
			lb_Attrs[4].text = MySinglePet.FinalQualification(PetQualiType.Attack).ToString();
			lb_Attrs[5].text = MySinglePet.FinalTempQualification(PetQualiType.Attack) == 0 ? string.Empty : MySinglePet.FinalTempQualification(PetQualiType.Attack).ToString();
			if(MySinglePet.FinalTempQualification(PetQualiType.Attack) > MySinglePet.FinalQualification(PetQualiType.Attack)) {
				lb_Attrs[5].color = InvGameItem.GetItemColorByQuality(1);
			}
			else {
				lb_Attrs[5].color = InvGameItem.GetItemColorByQuality(6);
			}
			
			lb_Attrs[6].text = MySinglePet.m_nFinalArmorClass.ToString();
			lb_Attrs[7].text = MySinglePet.FinalQualification(PetQualiType.ArmorClass).ToString();
			lb_Attrs[8].text = MySinglePet.FinalTempQualification(PetQualiType.ArmorClass) == 0 ? string.Empty : MySinglePet.FinalTempQualification(PetQualiType.ArmorClass).ToString();
			if(MySinglePet.FinalTempQualification(PetQualiType.ArmorClass) > MySinglePet.FinalQualification(PetQualiType.ArmorClass)) {
				lb_Attrs[8].color = InvGameItem.GetItemColorByQuality(1);
			}
			else {
				lb_Attrs[8].color = InvGameItem.GetItemColorByQuality(6);
			}
			
			lb_Attrs[9].text = MySinglePet.m_nFinalResistance.ToString();
			lb_Attrs[10].text = MySinglePet.FinalQualification(PetQualiType.Resistance).ToString();
			lb_Attrs[11].text = MySinglePet.FinalTempQualification(PetQualiType.Resistance) == 0 ? string.Empty : MySinglePet.FinalTempQualification(PetQualiType.Resistance).ToString();
			if(MySinglePet.FinalTempQualification(PetQualiType.Resistance) > MySinglePet.FinalQualification(PetQualiType.Resistance)) {
				lb_Attrs[11].color = InvGameItem.GetItemColorByQuality(1);
			}
			else {
				lb_Attrs[11].color = InvGameItem.GetItemColorByQuality(6);
			}
			
			lb_Attrs[12].text = MySinglePet.m_nFinalDodgeClass.ToString();
			lb_Attrs[13].text = MySinglePet.FinalQualification(PetQualiType.DodgeClass).ToString();
			lb_Attrs[14].text = MySinglePet.FinalTempQualification(PetQualiType.DodgeClass) == 0 ? string.Empty : MySinglePet.FinalTempQualification(PetQualiType.DodgeClass).ToString();
			if(MySinglePet.FinalTempQualification(PetQualiType.DodgeClass) > MySinglePet.FinalQualification(PetQualiType.DodgeClass)) {
				lb_Attrs[14].color = InvGameItem.GetItemColorByQuality(1);
			}
			else {
				lb_Attrs[14].color = InvGameItem.GetItemColorByQuality(6);
			}
			
			lb_Attrs[15].text = MySinglePet.m_nFinalCriticalClass.ToString();
			lb_Attrs[16].text = MySinglePet.FinalQualification(PetQualiType.CriticalClass).ToString();
			lb_Attrs[17].text = MySinglePet.FinalTempQualification(PetQualiType.CriticalClass) == 0 ? string.Empty : MySinglePet.FinalTempQualification(PetQualiType.CriticalClass).ToString();
			if(MySinglePet.FinalTempQualification(PetQualiType.CriticalClass) > MySinglePet.FinalQualification(PetQualiType.CriticalClass)) {
				lb_Attrs[17].color = InvGameItem.GetItemColorByQuality(1);
			}
			else {
				lb_Attrs[17].color = InvGameItem.GetItemColorByQuality(6);
			}
			// The two replacement values are the pet's low and high qualification bounds, filled
			// into the "PetTrainTip" text.
			loc_QualityRange.RepacleText = new string[]{MySinglePet.QualificationLow.ToString(),MySinglePet.QualificationHigh.ToString()};
			loc_QualityRange.Key = "PetTrainTip";
		}
		else {
			// With no pet in the slot, renaming is hidden and the range hint switches to the
			// "PetTrainTip2" text.
			btn_EditName.gameObject.SetActive(false);
			loc_QualityRange.Key = "PetTrainTip2";
		}
	}

	private void UpdateClass() {
		SinglePet MySinglePet = Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex];
		if(MySinglePet != null) {
			loc_Bit.text = MySinglePet.m_Info.m_nPetClass.ToString() + "/" + MySinglePet.m_Info.m_nMaxClass.ToString();
			
			lb_increQuaAndProxi[0].text = "+" + MySinglePet.CurrentClassQua.ToString();
			lb_increQuaAndProxi[1].text = "+" + MySinglePet.CurrentClassPromixity.ToString();
			
			if(MySinglePet.NextClassQua == -1)
			{
				lb_increQuaAndProxi[2].text = "MAX";
				lb_increQuaAndProxi[2].color = InvGameItem.GetItemColorByQuality(6);
			}
			else
				lb_increQuaAndProxi[2].text = "+" + MySinglePet.NextClassQua.ToString();
			
			if(MySinglePet.NextClassPromixity == -1)
			{
				lb_increQuaAndProxi[3].text = "MAX";
				lb_increQuaAndProxi[3].color = InvGameItem.GetItemColorByQuality(6);
			}
			else
				lb_increQuaAndProxi[3].text = "+" + MySinglePet.NextClassPromixity.ToString();
			
			lb_SuccessRate.text = MySinglePet.PetClassLvUpChance + "%";
		}
	}

	/// <summary>
	/// Shows class progress as "current/max", the bonuses at the current class, the bonuses at the
	/// next class and the upgrade success chance. A next-class value of -1 is shown as "MAX".
	/// UpdateQuality runs afterwards even when the slot is null, so the stat panel stays in step
	/// with a class change.
	/// </summary>
	private void OnUpdateClass() {
		SinglePet MySinglePet = Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex];
		if(MySinglePet != null) {
			loc_Bit.text = MySinglePet.m_Info.m_nPetClass.ToString() + "/" + MySinglePet.m_Info.m_nMaxClass.ToString();
			
			lb_increQuaAndProxi[0].text = "+" + MySinglePet.CurrentClassQua.ToString();
			lb_increQuaAndProxi[1].text = "+" + MySinglePet.CurrentClassPromixity.ToString();
			// petZiZhi shows the same low/high qualification range as loc_QualityRange, but under
			// the "PetTip" key.
			petZiZhi.RepacleText = new string[]{ MySinglePet.QualificationLow.ToString(), MySinglePet.QualificationHigh.ToString() };
			petZiZhi.Key = "PetTip";
			if(MySinglePet.NextClassQua == -1)
			{
				lb_increQuaAndProxi[2].text = "MAX";
				lb_increQuaAndProxi[2].color = InvGameItem.GetItemColorByQuality(6);
			}
			else
				lb_increQuaAndProxi[2].text = "+" + MySinglePet.NextClassQua.ToString();

			if(MySinglePet.NextClassPromixity == -1)
			{
				lb_increQuaAndProxi[3].text = "MAX";
				lb_increQuaAndProxi[3].color = InvGameItem.GetItemColorByQuality(6);
			}
			else
				lb_increQuaAndProxi[3].text = "+" + MySinglePet.NextClassPromixity.ToString();
			
			lb_SuccessRate.text = MySinglePet.PetClassLvUpChance + "%";
		}
		UpdateQuality();
	}

	/// <summary>
	/// Redraws the proximity panel and then the stat panel. Note that lb_GettedAttrs uses the order
	/// ArmorClass, MaxHealth, Attack, Resistance, DodgeClass, CriticalClass, which differs from
	/// lb_Attrs. lb_TransformRate[0] is the current rate and lb_TransformRate[1] is the next rate,
	/// which reads "Max" once proximity is capped.
	/// </summary>
	private void OnUpdateProxi() {
		SinglePet MySinglePet = Hero.MyHero.myRoleData.m_Pets[CurrentPetIndex];
		if(MySinglePet != null) {
			if(MySinglePet.m_bMaxProx) {
				lb_GettedAttrs[0].text = "+" + MySinglePet.GetHeroAddData(PetQualiType.ArmorClass).ToString();
				lb_GettedAttrs[1].text = "+" + MySinglePet.GetHeroAddData(PetQualiType.MaxHealth).ToString();;
				lb_GettedAttrs[2].text = "+" + MySinglePet.GetHeroAddData(PetQualiType.Attack).ToString();;
				lb_GettedAttrs[3].text = "+" + MySinglePet.GetHeroAddData(PetQualiType.Resistance).ToString();;
				lb_GettedAttrs[4].text = "+" + MySinglePet.GetHeroAddData(PetQualiType.DodgeClass).ToString();;
				lb_GettedAttrs[5].text = "+" + MySinglePet.GetHeroAddData(PetQualiType.CriticalClass).ToString();;

				lb_TransformRate[1].text = "Max";
				lb_TransformRate[1].color = InvGameItem.GetItemColorByQuality(6);
			}
			else {
				lb_GettedAttrs[0].text = "+" + MySinglePet.GetHeroAddData(PetQualiType.ArmorClass).ToString();
				lb_GettedAttrs[1].text = "+" + MySinglePet.GetHeroAddData(PetQualiType.MaxHealth).ToString();;
				lb_GettedAttrs[2].text = "+" + MySinglePet.GetHeroAddData(PetQualiType.Attack).ToString();;
				lb_GettedAttrs[3].text = "+" + MySinglePet.GetHeroAddData(PetQualiType.Resistance).ToString();;
				lb_GettedAttrs[4].text = "+" + MySinglePet.GetHeroAddData(PetQualiType.DodgeClass).ToString();;
				lb_GettedAttrs[5].text = "+" + MySinglePet.GetHeroAddData(PetQualiType.CriticalClass).ToString();;
				
				lb_TransformRate[1].text = MySinglePet.m_fNextProxiClass + "%";
			}
			lb_TransformLV.text = "Lv." + MySinglePet.m_nProximity;
			// The percentage is rounded to a whole number. Example: exp 30 of 120 gives "25%" and
			// a slider value of 0.25. A max of 0 shows "0%" and an empty slider instead of
			// dividing by zero.
			lb_exp.text = (MySinglePet.m_nProximityMaxExp != 0 ? (float)MySinglePet.m_nProximityExp / MySinglePet.m_nProximityMaxExp * 100 : 0f).ToString("f0") + "%";
			if(MySinglePet.m_nProximityMaxExp != 0) {
				slider_exp.sliderValue = (float)MySinglePet.m_nProximityExp / MySinglePet.m_nProximityMaxExp;
			}
			else {
				slider_exp.sliderValue = 0;
			}
			lb_TransformRate[0].text = MySinglePet.m_fProxiClass + "%";
			UpdateQuality();
		}
	}
	
	#region Event

	/// <summary>
	/// Must be index-aligned with btn_UIs: clicking btns[i] in OnClickBtns shows btn_UIs[i].
	/// </summary>
	public UIEventListener[] btns;
	
	/// <summary>
	/// Tab panels. Other handlers show fixed indexes: 0 on activation, 5 for guard, 6 for yangcheng
	/// and 7 for feeding.
	/// </summary>
	public GameObject[] btn_UIs;

	public GameObject petList;

	public UIEventListener btn_peiyang;
	public UIEventListener btn_suipian;
	public UIEventListener btn_xianji;
	public UIEventListener btn_tuqian;
	public UIEventListener btn_chuancheng;
	public UIEventListener btn_shouhu;
	public UIEventListener btn_yangcheng;
	public UIEventListener btn_feeding;
	public UIEventListener btn_selectPet;

	public UICheckbox btn_peiYang;

	public UIEventListener btn_TunShi;

	public GameObject go_tx;
	public GameObject go_feedLuck;

	/// <summary>
	/// Hides effects and overlays, then drops any pet chosen for sacrifice: the TunShi button is
	/// greyed, its collider disabled and the sacrifice UI told to refresh. Then it closes the pet
	/// list and shows the panel whose index matches the clicked button in btns. If the button is
	/// not in btns, the panels are left unchanged.
	/// </summary>
	private void OnClickBtns(GameObject go) {
		if(go_tx.activeSelf) {
			go_tx.SetActive(false);
		}
		if(go_feedLuck.activeSelf) {
			go_feedLuck.SetActive(false);
		}
		if(null != go_Fx_TrainBJ && go_Fx_TrainBJ.activeSelf) {
			go_Fx_TrainBJ.SetActive(false);
		}
		if(null != go_Fx_CloseLucky && go_Fx_CloseLucky.activeSelf) {
			go_Fx_CloseLucky.SetActive(false);
		}
		if(PetManager.MyPetManager.m_PetBeAscrificed != null) {
			PetManager.MyPetManager.m_PetBeAscrificed = null;
			NGUITools.GrayGameObject(btn_TunShi.gameObject, true);
			btn_TunShi.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			if(PetManager.MyPetManager.onRefreshPetSacrificeUI != null) {
				PetManager.MyPetManager.onRefreshPetSacrificeUI();
			}
		}
		petList.SetActive(false);
		for(int i = 0; i < btns.Length; i++) {
			if(btns[i].gameObject == go) {
				foreach(GameObject btn_UI in btn_UIs) {
					btn_UI.SetActive(false);
				}
				btn_UIs[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Only hides the effects and overlays; the piece screen is opened by PetManager.
	/// </summary>
	private void OnClickPieceBtn(GameObject go) {
		if(go_tx.activeSelf) {
			go_tx.SetActive(false);
		}
		if(go_feedLuck.activeSelf) {
			go_feedLuck.SetActive(false);
		}
		if(null != go_Fx_TrainBJ && go_Fx_TrainBJ.activeSelf) {
			go_Fx_TrainBJ.SetActive(false);
		}
		if(null != go_Fx_CloseLucky && go_Fx_CloseLucky.activeSelf) {
			go_Fx_CloseLucky.SetActive(false);
		}
		PetManager.MyPetManager.ApplyOpenPetPieceUI();
	}

	/// <summary>
	/// Does not switch panels itself. PetManager.OpenPetGuardUI is expected to raise
	/// onOpenPetGuardUI, which OnOpenPetGuardUI handles by showing panel 5.
	/// </summary>
	private void OnClickPetGuardBtn(GameObject go) {
		if(go_tx.activeSelf) {
			go_tx.SetActive(false);
		}
		if(go_feedLuck.activeSelf) {
			go_feedLuck.SetActive(false);
		}
		if(null != go_Fx_TrainBJ && go_Fx_TrainBJ.activeSelf) {
			go_Fx_TrainBJ.SetActive(false);
		}
		if(null != go_Fx_CloseLucky && go_Fx_CloseLucky.activeSelf) {
			go_Fx_CloseLucky.SetActive(false);
		}
		PetManager.MyPetManager.OpenPetGuardUI();
	}

	/// <summary>
	/// Shows the guard panel (btn_UIs[5]) alone, then asks the guard UI to refresh if it has a
	/// listener.
	/// </summary>
	private void OnOpenPetGuardUI() {
		petList.SetActive(false);
		foreach(GameObject btn_UI in btn_UIs) {
			btn_UI.SetActive(false);
		}
		btn_UIs[5].SetActive(true);
		if(PetManager.MyPetManager.onRefreshPetGuardUI != null) {
			PetManager.MyPetManager.onRefreshPetGuardUI();
		}
	}

	private void OnClickYangChengBtn(GameObject go) {
		if(go_tx.activeSelf) {
			go_tx.SetActive(false);
		}
		if(go_feedLuck.activeSelf) {
			go_feedLuck.SetActive(false);
		}
		if(null != go_Fx_TrainBJ && go_Fx_TrainBJ.activeSelf) {
			go_Fx_TrainBJ.SetActive(false);
		}
		if(null != go_Fx_CloseLucky && go_Fx_CloseLucky.activeSelf) {
			go_Fx_CloseLucky.SetActive(false);
		}
		petList.SetActive(false);
		foreach(GameObject btn_UI in btn_UIs) {
			btn_UI.SetActive(false);
		}
		btn_UIs[6].SetActive(true);
	}

	/// <summary>
	/// Does nothing when m_Pets has no slots. Otherwise it opens the list, unticks row checkboxes
	/// and rebuilds the rows from the current slots.
	/// </summary>
	private void OnClickPetList(GameObject go) {
		if(Hero.MyHero.myRoleData.m_Pets.Length <= 0) return;
		petList.SetActive(true);
		UpdateBK();
		UpdatePerList();
	}

	/// <summary>
	/// Shows the feeding panel (btn_UIs[7]). It then points the feeding frame at slot 0 through its
	/// static index and redraws it, whatever CurrentPetIndex is here.
	/// </summary>
	private void OnClickPetFeeding(GameObject go) {
		petList.SetActive(false);
		foreach(GameObject btn_UI in btn_UIs) {
			btn_UI.SetActive(false);
		}
		btn_UIs[7].SetActive(true);

		PetFeedingFrame.curPetIndex = 0;
		PetFeedingFrame.myPetFeedingFrame.UpdateQuality();
	}

	public UIDynamicListDragPannel dyContentPanel;

	/// <summary>
	/// Builds one list row per non-null slot; each row gets the index of the slot it shows. With
	/// no pets, nothing is created and the panel is not moved.
	/// </summary>
	void UpdatePerList() {
		int _petCount = 0;
		SinglePet[] pets = Hero.MyHero.myRoleData.m_Pets;
		if(pets != null) {
			// Counts only filled slots, so empty slots get no row.
			for(int i = 0; i < pets.Length; i ++) {
				if(pets[i] != null) {
					_petCount ++;
				}
			} 
			if(_petCount == 0) {
				return;
			}
			dyContentPanel.Create(_petCount);

			List<GameObject> ChildList = dyContentPanel.Childs;
			int slot = 0;
			// The while loop skips empty slots, and slot++ moves past the one just assigned.
			// Example: pets [A, null, B] makes two rows, with indexes 0 and 2.
			for(int i = 0; i < ChildList.Count; i ++) {
				while(pets[slot] == null) slot ++;
				GameObject newEle = ChildList[i];
				UIPetListElement ele = newEle.GetComponent<UIPetListElement>();
				ele.m_nIndex = slot ++;
 			}

			if(ChildList.Count != 0) {
				// Springs the list content back to a fixed position with strength 13, so a rebuilt
				// list starts from the same place.
				SpringPanel.Begin(dyContentPanel.gameObject, new Vector3(-344.9033f, 182f, -20f), 13);
			}
		}
	}

	/// <summary>
	/// Unticks the checkbox on every row except the first one (index 0), which keeps its state.
	/// </summary>
	void UpdateBK() {
		List<GameObject> ChildList = dyContentPanel.Childs;
		if(ChildList.Count != 0) {
			for(int i = 1; i < ChildList.Count; i ++) {
				GameObject newEle = ChildList[i];
				UICheckbox ele = newEle.GetComponent<UICheckbox>();
				if(ele.isChecked) {
					ele.isChecked = false;
				}
			}
		}
	}

	#endregion
	public UILocalize petZiZhi;

	/// <summary>
	/// Loads "Pet/" + prefabName from Resources. If the prefab is missing, it returns and leaves
	/// the current model in place. Otherwise it instantiates the prefab, destroys the model that
	/// go_currentPet (the ref argument, not the static field) pointed to, and configures the new
	/// one as a UI preview. Both ref arguments end up referring to the new instance.
	/// </summary>
	void ShowPetModel(ref GameObject go_Pet, ref GameObject go_currentPet, Transform parentPosition, string prefabName) {
		Object prefab = Resources.Load("Pet/" + prefabName);
		if(prefab == null) {
			return;
		}
		
		go_Pet = Instantiate(prefab) as GameObject;
		
		if(null == go_currentPet) {
			go_currentPet = go_Pet;
		} 
		else {
			Destroy(go_currentPet);
			
			go_currentPet = go_Pet;
		}
		// Disables the NavMeshAgent so it cannot move the model away from the spot under
		// parentPosition.
		NavMeshAgent navAgent = go_currentPet.GetComponentInChildren<NavMeshAgent>();
		if(null != navAgent) {
			navAgent.enabled = false;
		}	
		
		// Layer 10 is set on the root and its direct children only; deeper descendants keep their
		// own layers.
		go_currentPet.layer = 10;
		int count = go_currentPet.transform.childCount;
		for(int i = 0;i < count;i++) {
			go_currentPet.transform.GetChild(i).gameObject.layer = 10;
		}
		go_currentPet.transform.parent = parentPosition;
		
		go_currentPet.transform.localScale = vc_PetScale;
		go_currentPet.transform.localRotation = new Quaternion(0.0f, 180.0f, 0.0f, 0.0f);
		go_currentPet.transform.localPosition=Vector3.zero;
		
		// Searches under this frame, not the pet, and loops the first Animation found. Since the
		// pet is now parented inside the frame, that can be the pet's own animation.
		Animation petAnim = this.GetComponentInChildren<Animation>();
		if(null != petAnim) {
			petAnim.wrapMode = WrapMode.Loop;
		}
		go_currentPet.transform.localPosition = Vector3.zero;
	}
}

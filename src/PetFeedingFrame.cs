/*
 * Drives a pet qualification panel with two modes, picked by the ck_quality and ck_feeding
 * checkboxes; every handler works on the pet at slot curPetIndex in Hero.MyHero.myRoleData.m_Pets.
 * Button clicks send refresh, save or feeding requests to that pet. UpdateQuality fills the labels
 * with current and pending values and spawns a model of the pet. UpdateAttr shows feeding gains
 * and stages a timed highlight, which OnAddQualification polls every 0.033 seconds from Awake.
 * Across both views, lb_Attrs holds six stats in three rows: 0–5 final stats, 6–11 qualification
 * values, 12–17 pending or gained values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PetFeedingFrame : MonoBehaviour {

    #region Var
    public GameObject petList;
    /// <summary>
    /// UpdatePerList sizes this list to the number of non-null pets and numbers its children.
    /// </summary>
    public UIDynamicListDragPannel dyContentPanel;
    public UIEventListener btn_use;
    public UIEventListener btn_save;
    public UICheckbox ck_quality;
    public UICheckbox ck_feeding;
    public UISprite sp_qualitity;
    public UISprite sp_feeding;
    public UIEventListener btn_selectPet;
    /// <summary>
    /// Static, so every instance and any outside code share one selected slot; nothing in this
    /// class checks it against the length of m_Pets.
    /// </summary>
    public static int curPetIndex = 0;
    public UILocalize petZiZhi;
    public UILocalize petQualitityPotionNum;
    public UILocalize petfeedingPotionNum;
    public UILabel lb_PetLevel;
    public UILabel lb_Petname;
    public UILocalize loc_Quality;
    public UILocalize loc_jw;
    public Transform petParentPosition;
    /// <summary>
    /// Both are passed by ref to ShowPetModel; go_IndexCurrentPet holds the model currently on
    /// display and is destroyed when a new one replaces it.
    /// </summary>
    public static GameObject go_IndexPet;
    public static GameObject go_IndexCurrentPet;
    /// <summary>
    /// Must hold at least 18 labels, with stats in this order: MaxHealth, Attack, ArmorClass,
    /// Resistance, DodgeClass, CriticalClass. Label i is the final stat, i+6 its qualification and
    /// i+12 its pending or gained value.
    /// </summary>
    public UILabel[] lb_Attrs;

    /// <summary>
    /// AllStarActive counts the active entries here and resets them when exactly six are active.
    /// </summary>
    public GameObject[] stars;
    public GameObject go_Fx_CloseLucky;
    /// <summary>
    /// Local scale given to each pet model that ShowPetModel spawns.
    /// </summary>
    public Vector3 vc_PetScale = new Vector3(120, 120, 120);
    #endregion


    #region Unity env

    /// <summary>
    /// Set in Awake, so it points to the most recently awakened frame.
    /// </summary>
    public static PetFeedingFrame myPetFeedingFrame = null;

    void Awake()
    {
        PetFeedingFrame.myPetFeedingFrame = this;
        // Polls by method name from time 0 with a 0.033 second period, about 30 calls a second.
        // Each call returns at once unless UpdateAttr has staged a gain.
        InvokeRepeating("OnAddQualification", 0f, 0.033f);
    }

    // Use this for initialization
    void Start () {
        // Handlers are added with +=. They call the pet's request methods and leave label refresh
        // to UpdateQuality or UpdateAttr.
        btn_use.onClick += OnClickUse;
        btn_save.onClick += OnClickSave;
        btn_selectPet.onClick += OnClickPetList;
    }
    #endregion

    /// <summary>
    /// 使用按钮监听事件
    /// </summary>
    /// <param name="go"></param>
    void OnClickUse(GameObject go)
    {
        // The quality checkbox is tested first, so it wins if both checkboxes are checked; if
        // neither is checked the click does nothing.
        if (ck_quality.isChecked)
        {
            if (Hero.MyHero.myRoleData.m_Pets[curPetIndex] != null)
            {
                Hero.MyHero.myRoleData.m_Pets[curPetIndex].ApplyRefreshQualification();
            }     
        }
        else if (ck_feeding.isChecked)
        {
            // In feeding mode the request is blocked once all six qualification values reach
            // QualificationHigh. With High 100 and values 100,100,100,100,100,99 the check fails
            // and ApplyAddQualification is still sent.
            SinglePet pet = Hero.MyHero.myRoleData.m_Pets[curPetIndex] as SinglePet;
            if (pet != null
                && pet.FinalQualification(PetQualiType.MaxHealth) >= pet.QualificationHigh
                && pet.FinalQualification(PetQualiType.ArmorClass) >= pet.QualificationHigh
                && pet.FinalQualification(PetQualiType.Attack) >= pet.QualificationHigh
                && pet.FinalQualification(PetQualiType.Resistance) >= pet.QualificationHigh
                && pet.FinalQualification(PetQualiType.CriticalClass) >= pet.QualificationHigh
                && pet.FinalQualification(PetQualiType.DodgeClass) >= pet.QualificationHigh)
            {
                // Shows the "PetQualityHasReachTop" text effect and returns before any request
                // goes to the pet.
                UIFontEffectManager.AddFontEffect("PetQualityHasReachTop", null, true, 3f);
                return;
            }  
            if (Hero.MyHero.myRoleData.m_Pets[curPetIndex] != null)
            {
                Hero.MyHero.myRoleData.m_Pets[curPetIndex].ApplyAddQualification();
            }  
        }
    }

    /// <summary>
    /// 保存按钮监听事件
    /// </summary>
    /// <param name="go"></param>
    void OnClickSave(GameObject go)
    {
        // Saving applies only in quality mode; CheckChoose also grays the save button and turns
        // off its collider in feeding mode.
        if (ck_quality.isChecked && Hero.MyHero.myRoleData.m_Pets[curPetIndex] != null)
        {
            Hero.MyHero.myRoleData.m_Pets[curPetIndex].ApplyCoverQualification();
        }
    }

    /// <summary>
    /// Switches the panel between its two modes, with the same quality-first priority as
    /// OnClickUse. Quality mode refreshes with UpdateQuality and enables save; feeding mode
    /// refreshes with UpdateAttr, then grays the save button and disables its BoxCollider2D so it
    /// no longer takes clicks. If neither box is checked, nothing changes.
    /// </summary>
    void CheckChoose()
    {
        if (ck_quality.isChecked)
        {
            UpdateQuality();
            sp_qualitity.gameObject.SetActive(true);
            sp_feeding.gameObject.SetActive(false);
            NGUITools.GrayGameObject(btn_save.gameObject,false);
            btn_save.GetComponent<BoxCollider2D>().enabled = true;
        }
        else if (ck_feeding.isChecked)
        {
            UpdateAttr();
            sp_qualitity.gameObject.SetActive(false);
            sp_feeding.gameObject.SetActive(true);
            NGUITools.GrayGameObject(btn_save.gameObject,true);
            btn_save.GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    void OnClickPetList(GameObject go)
    {
        // The list is shown and rebuilt each time. After Create it is moved back to a fixed local
        // position, so it always opens in the same place.
        petList.SetActive(true);
        UpdatePerList();
        dyContentPanel.gameObject.transform.localPosition=new Vector3(-344,180,-100);
    }
    /// <summary>
    /// 清除特效
    /// </summary>
    public void OnPetProxCri()
    {
        // Resets the effect object through NGUITools.ResetGameObject, and only when it is
        // assigned.
        if (null != go_Fx_CloseLucky)
        {
            NGUITools.ResetGameObject(go_Fx_CloseLucky);
        }
    }
    /// <summary>
    /// 更新宠物列表
    /// </summary>
    void UpdatePerList()
    {
        // Counts non-null slots and creates that many rows. A null array or zero pets returns
        // before Create, so rows from an earlier call are left as they were.
        int num = 0;
        SinglePet[] pets = Hero.MyHero.myRoleData.m_Pets;
        if (null != pets)
        {
            for (int i = 0; i < pets.Length; i++)
            {
                if (null != pets[i])
                {
                    num += 1;
                }
            }
            if (num == 0)
                return;
            // Every child that Create produces must carry a PetFeedElement, or GetComponent
            // returns null and the assignment below throws.
            dyContentPanel.Create(num);
            List<GameObject> childs = dyContentPanel.Childs;
            for (int i = 0; i < childs.Count; i++)
            {
                GameObject go = childs[i] as GameObject;
                PetFeedElement element = go.GetComponent<PetFeedElement>();
                // m_nIndex is the row's position among the created rows, not the slot in m_Pets:
                // pets in slots 0 and 2 give rows numbered 0 and 1.
                element.m_nIndex = i;
            }
        }
    }
    /// <summary>
    /// 更新背景左数据
    /// </summary>
    public void UpdateQuality()
    {
        // Quality-mode view. Does nothing when the selected slot is empty.
        SinglePet _CurPet = Hero.MyHero.myRoleData.m_Pets[curPetIndex];
        if (_CurPet != null)
        {
            lb_PetLevel.text = "Lv." + _CurPet.m_Info.m_nLevel.ToString();
            lb_PetLevel.color = InvGameItem.GetItemColorByQuality(_CurPet.m_Info.m_nQuality);

            lb_Petname.text = _CurPet.m_Name;
            lb_Petname.color = InvGameItem.GetItemColorByQuality(_CurPet.m_Info.m_nQuality);

            // The key is built from the quality number, e.g. quality 3 gives "Quality3".
            loc_Quality.Key = "Quality" + _CurPet.m_Info.m_nQuality;

            // Each UILocalize gets its RepacleText strings before its Key, the order used for
            // every localized label in this class.
            loc_jw.RepacleText = new string[] { _CurPet.m_Info.m_nPetClass.ToString(), _CurPet.m_Info.m_nMaxClass.ToString() };
            loc_jw.Key = "ExponentBit";

            // Fills the "PetTip" text with the pet's QualificationLow and QualificationHigh.
            petZiZhi.RepacleText = new string[] { _CurPet.QualificationLow.ToString(), _CurPet.QualificationHigh.ToString() };
            petZiZhi.Key = "PetTip";

            petQualitityPotionNum.RepacleText = new string[] { PetManager.MyPetManager.QualificationItemNumInPack.ToString() };
            petQualitityPotionNum.Key = "QualitityPotion";

            petfeedingPotionNum.RepacleText = new string[] { PetManager.MyPetManager.FeedingItemNumInPack.ToString() };
            petfeedingPotionNum.Key = "FeedingPotion";

            // Each of the six blocks below fills one stat: final value at i, current qualification
            // at i+6 in color 0, pending value at i+12.
            lb_Attrs[0].text = _CurPet.m_nFinalMaxHealth.ToString();
            lb_Attrs[6].text = _CurPet.FinalQualification(PetQualiType.MaxHealth).ToString();
            lb_Attrs[6].color = InvGameItem.GetItemColorByQuality(0);
            // A pending value of 0 is shown as blank. A pending value above the current one gets
            // color 1, otherwise color 6; with current 80, pending 85 is shown in color 1 and
            // pending 70 in color 6.
            lb_Attrs[12].text = _CurPet.FinalTempQualification(PetQualiType.MaxHealth) == 0 ? string.Empty : _CurPet.FinalTempQualification(PetQualiType.MaxHealth).ToString();
            if (_CurPet.FinalTempQualification(PetQualiType.MaxHealth) > _CurPet.FinalQualification(PetQualiType.MaxHealth))
            {
                lb_Attrs[12].color = InvGameItem.GetItemColorByQuality(1);
            }
            else
            {
                lb_Attrs[12].color = InvGameItem.GetItemColorByQuality(6);
            }

            lb_Attrs[1].text = _CurPet.m_nFinalAttack.ToString();
            lb_Attrs[7].text = _CurPet.FinalQualification(PetQualiType.Attack).ToString();
            lb_Attrs[7].color = InvGameItem.GetItemColorByQuality(0);
            lb_Attrs[13].text = _CurPet.FinalTempQualification(PetQualiType.Attack) == 0 ? string.Empty : _CurPet.FinalTempQualification(PetQualiType.Attack).ToString();
            if (_CurPet.FinalTempQualification(PetQualiType.Attack) > _CurPet.FinalQualification(PetQualiType.Attack))
            {
                lb_Attrs[13].color = InvGameItem.GetItemColorByQuality(1);
            }
            else
            {
                lb_Attrs[13].color = InvGameItem.GetItemColorByQuality(6);
            }

            lb_Attrs[2].text = _CurPet.m_nFinalArmorClass.ToString();
            lb_Attrs[8].text = _CurPet.FinalQualification(PetQualiType.ArmorClass).ToString();
            lb_Attrs[8].color = InvGameItem.GetItemColorByQuality(0);
            lb_Attrs[14].text = _CurPet.FinalTempQualification(PetQualiType.ArmorClass) == 0 ? string.Empty : _CurPet.FinalTempQualification(PetQualiType.ArmorClass).ToString();
            if (_CurPet.FinalTempQualification(PetQualiType.ArmorClass) > _CurPet.FinalQualification(PetQualiType.ArmorClass))
            {
                lb_Attrs[14].color = InvGameItem.GetItemColorByQuality(1);
            }
            else
            {
                lb_Attrs[14].color = InvGameItem.GetItemColorByQuality(6);
            }

            lb_Attrs[3].text = _CurPet.m_nFinalResistance.ToString();
            lb_Attrs[9].text = _CurPet.FinalQualification(PetQualiType.Resistance).ToString();
            lb_Attrs[9].color = InvGameItem.GetItemColorByQuality(0);
            lb_Attrs[15].text = _CurPet.FinalTempQualification(PetQualiType.Resistance) == 0 ? string.Empty : _CurPet.FinalTempQualification(PetQualiType.Resistance).ToString();
            if (_CurPet.FinalTempQualification(PetQualiType.Resistance) > _CurPet.FinalQualification(PetQualiType.Resistance))
            {
                lb_Attrs[15].color = InvGameItem.GetItemColorByQuality(1);
            }
            else
            {
                lb_Attrs[15].color = InvGameItem.GetItemColorByQuality(6);
            }

            lb_Attrs[4].text = _CurPet.m_nFinalDodgeClass.ToString();
            lb_Attrs[10].text = _CurPet.FinalQualification(PetQualiType.DodgeClass).ToString();
            lb_Attrs[10].color = InvGameItem.GetItemColorByQuality(0);
            lb_Attrs[16].text = _CurPet.FinalTempQualification(PetQualiType.DodgeClass) == 0 ? string.Empty : _CurPet.FinalTempQualification(PetQualiType.DodgeClass).ToString();
            if (_CurPet.FinalTempQualification(PetQualiType.DodgeClass) > _CurPet.FinalQualification(PetQualiType.DodgeClass))
            {
                lb_Attrs[16].color = InvGameItem.GetItemColorByQuality(1);
            }
            else
            {
                lb_Attrs[16].color = InvGameItem.GetItemColorByQuality(6);
            }

            lb_Attrs[5].text = _CurPet.m_nFinalCriticalClass.ToString();
            lb_Attrs[11].text = _CurPet.FinalQualification(PetQualiType.CriticalClass).ToString();
            lb_Attrs[11].color = InvGameItem.GetItemColorByQuality(0);
            lb_Attrs[17].text = _CurPet.FinalTempQualification(PetQualiType.CriticalClass) == 0 ? string.Empty : _CurPet.FinalTempQualification(PetQualiType.CriticalClass).ToString();
            if (_CurPet.FinalTempQualification(PetQualiType.CriticalClass) > _CurPet.FinalQualification(PetQualiType.CriticalClass))
            {
                lb_Attrs[17].color = InvGameItem.GetItemColorByQuality(1);
            }
            else
            {
                lb_Attrs[17].color = InvGameItem.GetItemColorByQuality(6);
            }
            // Runs on every UpdateQuality call, so each refresh loads and spawns a fresh model and
            // replaces the one on display.
            ShowPetModel(ref go_IndexPet, ref go_IndexCurrentPet, petParentPosition, _CurPet.PrefabName);
        }
    }

    /// <summary>
    /// 更新背景右数据
    /// </summary>
    public void UpdatePetInfos()
    {
        // Refreshes only the two item-count labels from PetManager; every other label keeps its
        // text.
        SinglePet _CurPet = Hero.MyHero.myRoleData.m_Pets[curPetIndex];
        petQualitityPotionNum.RepacleText = new string[] { PetManager.MyPetManager.QualificationItemNumInPack.ToString() };
        petQualitityPotionNum.Key = "QualitityPotion";

        petfeedingPotionNum.RepacleText = new string[] { PetManager.MyPetManager.FeedingItemNumInPack.ToString() };
        petfeedingPotionNum.Key = "FeedingPotion";
    }

    /// <summary>
    /// 更新背景右属性数据
    /// </summary>
    public void UpdateAttr()
    {
        // Feeding-mode view. It first clears any highlight still running, so labels from an
        // earlier feed are not carried over. For each stat it writes the final value and a "+N"
        // gain label (blank for 0). A nonzero gain stages a highlight; a zero gain writes the
        // qualification label at once through RefrushPetQua. Unlike UpdateQuality, it has no null
        // check on the selected pet.
        SinglePet _CurPet = Hero.MyHero.myRoleData.m_Pets[curPetIndex];
        isShowAddEffect = false;
        addNums.Clear();
        finalNums.Clear();
        finalNumbers.Clear();
        petQualitityPotionNum.RepacleText = new string[] { PetManager.MyPetManager.QualificationItemNumInPack.ToString() };
        petQualitityPotionNum.Key = "QualitityPotion";

        petfeedingPotionNum.RepacleText = new string[] { PetManager.MyPetManager.FeedingItemNumInPack.ToString() };
        petfeedingPotionNum.Key = "FeedingPotion";

        lb_Attrs[0].text = _CurPet.m_nFinalMaxHealth.ToString();
        // A gain of 5 shows as "+5" in color 1; a gain of 0 leaves the label empty.
        lb_Attrs[12].text = _CurPet.finalAddQualification(PetQualiType.MaxHealth) == 0 ? string.Empty : "+" + _CurPet.finalAddQualification(PetQualiType.MaxHealth).ToString();
        lb_Attrs[12].color = InvGameItem.GetItemColorByQuality(1);

        if (_CurPet.finalAddQualification(PetQualiType.MaxHealth) != 0)
        {
            // Each rating with a nonzero gain stores its state here, and OnAddQualification records
            // it before a later block overwrites these fields.
            start_time = Time.time;
            isShowAddEffect = true;
            addNum = lb_Attrs[12];
            finalNum = lb_Attrs[6];
            addNumber = _CurPet.finalAddQualification(PetQualiType.MaxHealth);
            finalNumber = _CurPet.FinalQualification(PetQualiType.MaxHealth);
            index = PetQualiType.MaxHealth;
            // start_time is reset by each staged stat, but all six blocks run in one frame with
            // the same Time.time, so they share one window. Gains of 5 on MaxHealth and 0
            // elsewhere leave one entry: lb_Attrs[12], lb_Attrs[6] and the final value.
            OnAddQualification();
        }
        else
        {
            // No gain, so the qualification label is written now, with the same MAX cap the
            // animation uses.
            RefrushPetQua(_CurPet.FinalQualification(PetQualiType.MaxHealth), lb_Attrs[6], 0);
        }

        lb_Attrs[1].text = _CurPet.m_nFinalAttack.ToString();
        lb_Attrs[13].text = _CurPet.finalAddQualification(PetQualiType.Attack) == 0 ? string.Empty : "+" + _CurPet.finalAddQualification(PetQualiType.Attack).ToString();
        lb_Attrs[13].color = InvGameItem.GetItemColorByQuality(1);

        if (_CurPet.finalAddQualification(PetQualiType.Attack) != 0)
        {
            start_time = Time.time;
            isShowAddEffect = true;
            addNum = lb_Attrs[13];
            finalNum = lb_Attrs[7];
            addNumber = _CurPet.finalAddQualification(PetQualiType.Attack);
            finalNumber = _CurPet.FinalQualification(PetQualiType.Attack);
            index = PetQualiType.Attack;
            OnAddQualification();
        }
        else
        {
            RefrushPetQua(_CurPet.FinalQualification(PetQualiType.Attack), lb_Attrs[7], 1);
        }

        lb_Attrs[2].text = _CurPet.m_nFinalArmorClass.ToString();
        lb_Attrs[14].text = _CurPet.finalAddQualification(PetQualiType.ArmorClass) == 0 ? string.Empty : "+" + _CurPet.finalAddQualification(PetQualiType.ArmorClass).ToString();

        lb_Attrs[14].color = InvGameItem.GetItemColorByQuality(1);

        if (_CurPet.finalAddQualification(PetQualiType.ArmorClass) != 0)
        {
            start_time = Time.time;
            isShowAddEffect = true;
            addNum = lb_Attrs[14];
            finalNum = lb_Attrs[8];
            addNumber = _CurPet.finalAddQualification(PetQualiType.ArmorClass);
            finalNumber = _CurPet.FinalQualification(PetQualiType.ArmorClass);
            index = PetQualiType.ArmorClass;
            OnAddQualification();
        }
        else
        {
	        RefrushPetQua(_CurPet.FinalQualification(PetQualiType.ArmorClass), lb_Attrs[8], 2);
        }

        lb_Attrs[3].text = _CurPet.m_nFinalResistance.ToString();
        lb_Attrs[15].text = _CurPet.finalAddQualification(PetQualiType.Resistance) == 0 ? string.Empty : "+" + _CurPet.finalAddQualification(PetQualiType.Resistance).ToString();
        lb_Attrs[15].color = InvGameItem.GetItemColorByQuality(1);

        if (_CurPet.finalAddQualification(PetQualiType.Resistance) != 0)
        {
            start_time = Time.time;
            isShowAddEffect = true;
            addNum = lb_Attrs[15];
            finalNum = lb_Attrs[9];
            addNumber = _CurPet.finalAddQualification(PetQualiType.Resistance);
            finalNumber = _CurPet.FinalQualification(PetQualiType.Resistance);
            index = PetQualiType.Resistance;
            OnAddQualification();
        }
        else
        {
	        RefrushPetQua(_CurPet.FinalQualification(PetQualiType.Resistance), lb_Attrs[9], 3);
        }

        lb_Attrs[4].text = _CurPet.m_nFinalDodgeClass.ToString();
        lb_Attrs[16].text = _CurPet.finalAddQualification(PetQualiType.DodgeClass) == 0 ? string.Empty : "+" + _CurPet.finalAddQualification(PetQualiType.DodgeClass).ToString();
        lb_Attrs[16].color = InvGameItem.GetItemColorByQuality(1);

        if (_CurPet.finalAddQualification(PetQualiType.DodgeClass) != 0)
        {
            start_time = Time.time;
            isShowAddEffect = true;
            addNum = lb_Attrs[16];
            finalNum = lb_Attrs[10];
            addNumber = _CurPet.finalAddQualification(PetQualiType.DodgeClass);
            finalNumber = _CurPet.FinalQualification(PetQualiType.DodgeClass);
            index = PetQualiType.DodgeClass;
            OnAddQualification();
        }
        else
        {
	        RefrushPetQua(_CurPet.FinalQualification(PetQualiType.DodgeClass), lb_Attrs[10], 4);
        }

        lb_Attrs[5].text = _CurPet.m_nFinalCriticalClass.ToString();
        lb_Attrs[17].text = _CurPet.finalAddQualification(PetQualiType.CriticalClass) == 0 ? string.Empty : "+" + _CurPet.finalAddQualification(PetQualiType.CriticalClass).ToString();
        lb_Attrs[17].color = InvGameItem.GetItemColorByQuality(1);

        if (_CurPet.finalAddQualification(PetQualiType.CriticalClass) != 0)
        {
            start_time = Time.time;
            isShowAddEffect = true;
            addNum = lb_Attrs[17];
            finalNum = lb_Attrs[11];
            addNumber = _CurPet.finalAddQualification(PetQualiType.CriticalClass);
            finalNumber = _CurPet.FinalQualification(PetQualiType.CriticalClass);
            index = PetQualiType.CriticalClass;
            OnAddQualification();
        }
        else
        {
	        RefrushPetQua(_CurPet.FinalQualification(PetQualiType.CriticalClass), lb_Attrs[11], 5);
        }
        // Clears the pet's m_nTempAddQualifications only after all six blocks above have read the
        // gains.
        Hero.MyHero.myRoleData.m_Pets[curPetIndex].m_nTempAddQualifications = null;
    }

    /// <summary>
    /// State for the gain animation that OnAddQualification polls. It is set in UpdateAttr.
    /// </summary>
    private float start_time;
    /// <summary>
    /// Parallel lists, where one index is one stat: its gain label, its qualification label and the
    /// value to show. OnAddQualification fills them; UpdateAttr and the end of the animation clear
    /// them.
    /// </summary>
    private List<UILabel> addNums = new List<UILabel>();
    private List<UILabel> finalNums = new List<UILabel>();
    private List<int> finalNumbers = new List<int>();
    /// <summary>
    /// Gate checked by OnAddQualification; while false, the polling does nothing.
    /// </summary>
    private bool isShowAddEffect;
    /// <summary>
    /// Staging slots for one stat, overwritten by each UpdateAttr block that has a nonzero gain.
    /// </summary>
    private UILabel addNum;
    private UILabel finalNum;
    private int addNumber;
    private int finalNumber;
    private PetQualiType index;

    /// <summary>
    /// 宠物属性动画
    /// </summary>
    void OnAddQualification()
    {
        // Runs both from UpdateAttr and from the repeating poll. Before 2 seconds after start_time
        // the gain labels stay; between 2 and 3 seconds the gains are blanked and qualification
        // values written on every tick; after 3 seconds the state is cleared. With start_time
        // 10.0: nothing changes at 11.5, labels are written from 12.03 onward, and the lists are
        // cleared at 13.01.
        if (isShowAddEffect)
        {
            // Entries are matched by their qualification label, so the poll re-reading the last
            // staged stat adds no duplicate.
            if (!finalNums.Contains(finalNum))
            {
                addNums.Add(addNum);
                finalNums.Add(finalNum);
                finalNumbers.Add(finalNumber);
            }
            // Both bounds are strict, so a tick at exactly 2 or 3 seconds writes nothing.
            if (Time.time - start_time > 2f && Time.time - start_time < 3f)
            {
                for (int i = 0; i < finalNums.Count; i++)
                {
                    addNums[i].text = string.Empty;
                    // A value at or above QualificationHigh is capped: with High 120 and value 125
                    // the label reads "120 (MAX)" in color 5.
                    if (finalNumbers[i] >= Hero.MyHero.myRoleData.m_Pets[curPetIndex].QualificationHigh)
                    {
                        finalNums[i].color = InvGameItem.GetItemColorByQuality(5);
                        finalNums[i].text = Hero.MyHero.myRoleData.m_Pets[curPetIndex].QualificationHigh.ToString() + " (MAX)";
                    }
                    else
                    {
                        finalNums[i].text = finalNumbers[i].ToString();
                        finalNums[i].color = InvGameItem.GetItemColorByQuality(0);
                    }
                }
            }
            if (Time.time - start_time > 3f)
            {
                // Clearing the lists here ends the cycle; the next staged entry comes only from a
                // new UpdateAttr call.
                isShowAddEffect = false;
                addNums.Clear();
                finalNums.Clear();
                finalNumbers.Clear();
            }
        }
    }

    private void RefrushPetQua(int petFinalQua,UILabel petQua,int index)
    {
        // Immediate form of the animation's capping rule: at or above QualificationHigh shows High
        // plus " (MAX)" in color 5, otherwise the value in color 0.
        if (petFinalQua >= Hero.MyHero.myRoleData.m_Pets[curPetIndex].QualificationHigh)
        {
            petQua.color = InvGameItem.GetItemColorByQuality(5);
            petQua.text = Hero.MyHero.myRoleData.m_Pets[curPetIndex].QualificationHigh.ToString() + " (MAX)";
        }
        else
        {
            petQua.text = petFinalQua.ToString();
            petQua.color = InvGameItem.GetItemColorByQuality(0);
        }
    }

    /// <summary>
    ///宠物所有星星的激活状态  
    /// </summary>
    public void AllStarActive()
    {
        // Acts only when exactly six stars are active. It then hides all of them and sets the
        // qualification labels 6–11 back to color 0; with five active nothing happens.
        int num = 0;
        foreach(var go in stars)
        {
            if(go.activeSelf)
            {
                num += 1;
            }
        }

        if(num == 6)
        {
            foreach(var go in stars)
            {
                go.SetActive(false);
            }
            for( int i = 6; i < 12;i ++)
            {
                lb_Attrs[i].color = InvGameItem.GetItemColorByQuality(0);
            }
        }
    }
    /// <summary>
    /// 产生宠物模型
    /// </summary>
    /// <param name="go_Pet"></param>
    /// <param name="go_currentPet"></param>
    /// <param name="parentPosition"></param>
    /// <param name="prefabName"></param>
    private void ShowPetModel(ref GameObject go_Pet,ref GameObject go_currentPet,Transform parentPosition,string prefabName)
    {
        // Loads the prefab from Resources under "Pet/". If it is missing, the method returns and
        // the previous model stays on screen.
        UnityEngine.Object obj_Pet = Resources.Load("Pet/" + prefabName);
        if (null == obj_Pet)
        {
            return;
        }
        go_Pet = UnityEngine.Object.Instantiate(obj_Pet) as GameObject;
        // The ref parameters write straight into the static fields passed in, so the destroyed
        // model and its replacement are tracked across calls.
        if (null == go_currentPet)
        {
            go_currentPet = go_Pet;
        }
        else
        {
            UnityEngine.GameObject.Destroy(go_currentPet);
            go_currentPet = go_Pet;
        }

        NavMeshAgent nav = go_currentPet.GetComponentInChildren<NavMeshAgent>();
        if (null != nav)
        {
            // The spawned copy is only for display, so its NavMeshAgent is turned off when one is
            // found.
            nav.enabled = false;
        }

        // Layer 10 is set on the root and its direct children only; deeper descendants keep their
        // prefab layers.
        go_currentPet.layer = 10;
        int num = go_currentPet.transform.childCount;
        for (int i = 0; i < num; i++)
        {
            go_currentPet.transform.GetChild(i).gameObject.layer = 10;
        }

        // Parenting comes before scale and position, so both values are local to parentPosition.
        go_currentPet.transform.parent = parentPosition;
        go_currentPet.transform.localScale = vc_PetScale;
        go_currentPet.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
        go_currentPet.transform.localPosition = Vector3.zero;

        Animation animation = GetComponentInChildren<Animation>();
        if (null != animation)
        {
            animation.wrapMode = WrapMode.Loop;
        }
        go_currentPet.transform.localPosition = Vector3.zero;
    }
}

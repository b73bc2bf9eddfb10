/*
 * One pet row in the sacrifice list, plus the detail panel for the pet chosen for sacrifice.
 * Setting m_nIndex reads the hero's m_Pets slot, stores it as the manager's m_PetBeAscrificed and
 * draws the pet's name, color, level and icon. Checking the row records its index, stores the pet
 * again and enables the sacrifice button. UpdateQuality runs on the manager's
 * onRefreshPetSacrificeUI event: it fills level, class, seven attributes, experience and a 3D
 * model, or blanks them when no pet is stored.
 */
using UnityEngine;

public class PetXianJiElement : MonoBehaviour
{
	public UILabel lb_PetLevel;
	public UILabel lb_Petname;
	public UILocalize loc_Quality;
	public UILocalize loc_jw;
	public UILabel lb_PetName;	
    public UILocalize loc_PetLevel;
    public UISprite sp_PetIcon;

    public UICheckbox cb_PetElem;
    public UIEventListener elem;
    public GameObject petList;
    public UILabel[] lb_Attrs;
    public UISlider petExpSlider;
    public UILabel petExp;
    public Transform petPosition;
    /// <summary>
    /// Static, so all instances share one displayed model, and a new model replaces the old one.
    /// </summary>
    private static GameObject go_IndexPet; //宠物模型
    private static GameObject go_IndexCurrentPet;
    
    public GameObject btn_TunShi;

    public GameObject go_bk;

    /// <summary>
    /// Every instance sets this in Awake, so it refers to the last element awakened.
    /// </summary>
    public static PetXianJiElement MyPetXianJiElement = null;

    // 祭献元素选中标记
    public static int petIndex;

    private int nIndex;

    public Vector3 vc_PetScale = new Vector3(120f, 120f, 120f);//拖尾世界坐标缩放

    /// <summary>
    /// 当前的Pet，用于页面上显示宠物模型或者祭献
    /// </summary>
    public SinglePet m_PetBeSacrifice
    {
        // Backed by the manager, so all rows and PetXianJiFrame see one shared value, which is set
        // by whoever wrote it last.
        get { return PetManager.MyPetManager.m_PetBeAscrificed; }
        set { PetManager.MyPetManager.m_PetBeAscrificed = value; }
    }

    public int m_nIndex
    {
        get { return nIndex; }
        set { nIndex = value; UpdateElemUI(); }
    }

    void Awake()
    {
        MyPetXianJiElement = this;
    }

    void Start()
    { 
        PetManager.MyPetManager.onRefreshPetSacrificeUI += UpdateQuality;
    }

    void OnDestroy()
    {
        PetManager.MyPetManager.onRefreshPetSacrificeUI -= UpdateQuality;
    }

    /// <summary>
    /// 根据不同的编号显示不同的元素信息
    /// </summary>
    private void UpdateElemUI()
    {
        // Each assignment of m_nIndex overwrites the shared target, so after a list rebuild it
        // holds the last row's pet; m_nIndex must be a valid m_Pets index.
        m_PetBeSacrifice = Hero.MyHero.myRoleData.m_Pets[m_nIndex];
        if (m_PetBeSacrifice != null)
        {
            lb_PetName.text = m_PetBeSacrifice.m_Name;
            lb_PetName.color = InvGameItem.GetItemColorByQuality(m_PetBeSacrifice.m_Info.m_nQuality);
            loc_PetLevel.RepacleText = new string[] { m_PetBeSacrifice.m_Info.m_nLevel.ToString() };
            loc_PetLevel.Key = "PetLevel";
            if (sp_PetIcon.spriteName != (m_PetBeSacrifice.PetIcon))
            {
                sp_PetIcon.spriteName = m_PetBeSacrifice.PetIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_PetBeSacrifice.PetIcon, OnAtlasLoaded);
            }

        }
    }

    private void OnAtlasLoaded(UIAtlas atlas, string spriteName)
    {
        sp_PetIcon.atlas = atlas;
        sp_PetIcon.spriteName = spriteName;
    }

    void OnActive()
    {
        if (cb_PetElem.isChecked)
        {
            petIndex = m_nIndex;
            // Stores this row's pet again, because rebuilding the list left the last row's pet
            // there.
            m_PetBeSacrifice = Hero.MyHero.myRoleData.m_Pets[m_nIndex];
            NGUITools.GrayGameObject(btn_TunShi.gameObject, false); 
            btn_TunShi.GetComponent<BoxCollider2D>().enabled = true;
            go_bk.SetActive(true);
        }
        else
        {
            go_bk.SetActive(false);
        }
    }

    private void OnClickElem(GameObject go)
    {
    }

    /// <summary>
    /// 更新详细信息
    /// </summary>
    public void UpdateQuality()
    {
        if (m_PetBeSacrifice != null)
        {
			lb_PetLevel.text = "Lv." + m_PetBeSacrifice.m_Info.m_nLevel.ToString();
			lb_PetLevel.color = InvGameItem.GetItemColorByQuality(m_PetBeSacrifice.m_Info.m_nQuality);
			lb_Petname.text = m_PetBeSacrifice.m_Name;
			lb_Petname.color = InvGameItem.GetItemColorByQuality(m_PetBeSacrifice.m_Info.m_nQuality);
			loc_Quality.Key = "Quality" + m_PetBeSacrifice.m_Info.m_nQuality;
			loc_jw.RepacleText = new string[] { m_PetBeSacrifice.m_Info.m_nPetClass.ToString(),m_PetBeSacrifice.m_Info.m_nMaxClass.ToString()};
			loc_jw.Key = "ExponentBit";

            lb_Attrs[0].text = m_PetBeSacrifice.m_nFinalArmorClass.ToString(); //防御
            lb_Attrs[1].text = m_PetBeSacrifice.m_nFinalMaxHealth.ToString(); //生命值
            lb_Attrs[2].text = m_PetBeSacrifice.m_nFinalAttack.ToString(); //攻击力
            lb_Attrs[3].text = m_PetBeSacrifice.m_nFinalResistance.ToString(); //抗性
            lb_Attrs[4].text = m_PetBeSacrifice.m_nFinalDodgeClass.ToString(); //闪避
            lb_Attrs[5].text = m_PetBeSacrifice.m_nFinalCriticalClass.ToString(); //暴击
            lb_Attrs[6].text = m_PetBeSacrifice.PetFinalPower.ToString();  //战力值

            //刷新祭献宠物经验值。
            petExpSlider.sliderValue = (float)m_PetBeSacrifice.m_Info.m_nExp / (float)m_PetBeSacrifice.m_Info.m_nMaxExp;
            // Together with the slider, 30 exp of 120 max gives a value of 0.25 and the text
            // 30/120.
            petExp.text = m_PetBeSacrifice.m_Info.m_nExp.ToString() + "/" + m_PetBeSacrifice.m_Info.m_nMaxExp.ToString();

            // Each refresh instantiates a new model, and ShowPetModel destroys the earlier current
            // one.
            ShowPetModel(ref go_IndexPet, ref go_IndexCurrentPet, petPosition, m_PetBeSacrifice.PrefabName);
        }
        else
        {
            //清空信息
            lb_PetLevel.text = string.Empty;
			lb_Petname.text = string.Empty;
			loc_Quality.Key = string.Empty;
			loc_jw.RepacleText = new string[] {string.Empty,string.Empty};
			loc_jw.Key = string.Empty;

            for (int i = 0; i < lb_Attrs.Length; i++)
            {
                lb_Attrs[i].text = "----";
            }
            petExpSlider.sliderValue = 0;
            petExp.text = "0/0";
            //清空模型
            Destroy(go_IndexPet);
            Destroy(go_IndexCurrentPet);
        }
    }

    private void ShowPetModel(ref GameObject go_Pet, ref GameObject go_currentPet, Transform parentPosition, string prefabName)
    {
        // Models load by name from Resources under Pet/; an unknown name returns early and leaves
        // the earlier model in place.
        Object _prefab = Resources.Load("Pet/" + prefabName);
        if (null == _prefab)
        {
            return;
        }
        go_Pet = Instantiate(_prefab) as GameObject;
        // Both references end up on the new instance, and the older current model is destroyed
        // first.
        if (null == go_currentPet)
        {
            go_currentPet = go_Pet;
        }
        else
        {
            Destroy(go_currentPet);
            go_currentPet = go_Pet;
        }
        NavMeshAgent _Agent = go_currentPet.GetComponentInChildren<NavMeshAgent>();
        if (null != _Agent)
        {
            // Disabling the agent keeps navigation from moving the display model.
            _Agent.enabled = false;
        }
        // Only the root and its direct children get this layer; deeper descendants keep their own.
        go_currentPet.layer = 10;//设置层级
        int nChildCount = go_currentPet.transform.childCount;
        for (int i = 0; i < nChildCount; ++i)
        {
            go_currentPet.transform.GetChild(i).gameObject.layer = 10;
        }
        // The model is placed under petPosition, at its origin, with the vc_PetScale scale.
        go_currentPet.transform.parent = parentPosition;
        go_currentPet.transform.localScale = vc_PetScale;
        go_currentPet.transform.localRotation =
            new Quaternion(0f,180f, 0f,0);
        go_currentPet.transform.localPosition = Vector3.zero;
        Animation _animation = GetComponentInChildren<Animation>();
        if (null != _animation)
        {
            _animation.wrapMode = WrapMode.Loop;
        }
        go_currentPet.transform.localPosition = Vector3.zero;
    }
}

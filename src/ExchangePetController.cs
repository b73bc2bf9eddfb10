/*
 * Pet exchange panel built on one ExchangeItems recipe whose first material is counted against its
 * needed number, shown as text and a slider. A tip appears once enough are held, and the get
 * button either applies the exchange or reports the shortfall. The pet model is found through the
 * item, pet and pet prefab configs, instantiated on the UI layer at zero scale, and grown to
 * vc_PetScale by ViewModel 0.2 seconds after Start.
 */
using UnityEngine;
using System;

public class ExchangePetController : IFrame
{
    public Transform petParentPosition;

    GameObject go_IndexCurrentPet;

    public ExchangeItems m_ExchangeItems;

    public UISlider slider;

    public UILabel lab_num;

    public UIEventListener btn_get;

    public UIEventListener icon;

    protected Vector3 m_pos;

    public GameObject tx_tip;

    string petNema;



    public Vector3 vc_PetScale = new Vector3(120f, 120f, 120f);


    void Start()
    {
        // The model is loaded only once, guarded by go_IndexCurrentPet.
        if (go_IndexCurrentPet == null)
        {
            LoadModel();
        }

        Refresh();


        icon.onClick += (GameObject go) =>
        {
            m_pos = UICamera.currentTouch.pos;

            ToolTipManager.instance.ShowToolTip(m_pos, true, true, InvGameItem.createNewItem((int)m_ExchangeItems.m_Product.baseItem.uid, 1), null, null, false, false, false);
            
        };
        btn_get.onClick += (GameObject go) =>
        {
            if (m_ExchangeItems.MaterialNumInPack(0) >= m_ExchangeItems.m_NeedNum[0])
            {

                m_ExchangeItems.ApplyExchangeItem();



            }
            else
            {
                // Shortfall shown in the message; for example, 30 needed with 12 held reports 18.
                int i = m_ExchangeItems.m_NeedNum[0] - m_ExchangeItems.MaterialNumInPack(0);

                UIFontEffectManager.AddFontEffect(string.Format(Localization.Localize("ItemsNotEnough"),
                    i, Localization.Localize(petNema)),
                    null, true, 3, 0.2f, 0, 0.3f, 0, false, false);
            }

        };//领取宠物

        Invoke("ViewModel", 0.2f);
    }

    void Update()
    {
    }
    private void LoadModel()
    {
        // The product's uid keys itemconfig, that entry's EffectTime cast to int keys PetConfig,
        // and its nPetPrefab keys PetPrefabConfig for the prefab name. Any missing key leaves no
        // model.
        if (m_ExchangeItems != null && itemconfig.dic.ContainsKey(m_ExchangeItems.m_Product.baseItem.uid))
        {
            if (PetConfig.dic.ContainsKey((int)itemconfig.dic[m_ExchangeItems.m_Product.baseItem.uid].EffectTime))
            {
                petNema = PetConfig.dic[(int)itemconfig.dic[m_ExchangeItems.m_Product.baseItem.uid].EffectTime].PetName;
                if (PetPrefabConfig.dic.ContainsKey(PetConfig.dic[(int)itemconfig.dic[m_ExchangeItems.m_Product.baseItem.uid].EffectTime].nPetPrefab))
                {
                    string prefabName = PetPrefabConfig.dic[PetConfig.dic[(int)itemconfig.dic[m_ExchangeItems.m_Product.baseItem.uid].EffectTime].nPetPrefab].m_Name;
                    ShowPetModel(ref go_IndexCurrentPet, petParentPosition, prefabName);
                }
            }

        }
    }

    public void Refresh()
    {
        if (m_ExchangeItems != null)
        {
            lab_num.text = Localization.Localize("CurrentSP") + m_ExchangeItems.MaterialNumInPack(0).ToString() + "/" + m_ExchangeItems.m_NeedNum[0].ToString();

            // Float division gives the fill, so 12 held of 30 needed gives 0.4.
            slider.sliderValue = (float)m_ExchangeItems.MaterialNumInPack(0) / (float)m_ExchangeItems.m_NeedNum[0];
            Invoke("ShowBtnEffect", 0.1f);
        }
    }

    private void ShowBtnEffect()
    {
        if (m_ExchangeItems.MaterialNumInPack(0) >= m_ExchangeItems.m_NeedNum[0])
        {
            tx_tip.SetActive(true);
        }
        else tx_tip.SetActive(false);
    }

    /// <summary>
    /// 模型展示
    /// </summary>
    private void ShowPetModel(ref GameObject go_currentPet, Transform parentPosition, string prefabName)
    {
        UnityEngine.Object obj = Resources.Load("Pet/" + prefabName);
        // A prefab missing from Resources under Pet/ leaves go_currentPet unchanged and shows no
        // model.
        if (null == obj) return;

        go_currentPet = GameObject.Instantiate(obj) as GameObject;

        UnityEngine.NavMeshAgent nav = go_currentPet.GetComponentInChildren<NavMeshAgent>();
        if (null != nav)
        {
            nav.enabled = false;
        }

        // The UI layer is set on the root and its direct children only; deeper descendants keep
        // their own layer.
        go_currentPet.layer = IntDefine.LAYER_UI;

        int childcount = go_currentPet.transform.childCount;
        for (int i = 0; i < childcount; i++)
        {
            go_currentPet.transform.GetChild(i).gameObject.layer = IntDefine.LAYER_UI;
        }
        go_currentPet.transform.parent = parentPosition;
        // Starts at zero scale; ViewModel later applies vc_PetScale.
        go_currentPet.transform.localScale = new Vector3(0, 0, 0);
        go_currentPet.transform.localRotation = new Quaternion(0, 180, 0, 0);
        go_currentPet.transform.localPosition = Vector3.zero;
        Animation ani = GetComponentInChildren<Animation>();
        if (null != ani)
        {
            ani.wrapMode = WrapMode.Loop;
        }

        go_currentPet.transform.localPosition = Vector3.zero;
    }
    void ViewModel()
    {
        // Does nothing when no model was created.
        if (go_IndexCurrentPet != null)
        {
            go_IndexCurrentPet.transform.localScale = vc_PetScale;
        }
    }
}

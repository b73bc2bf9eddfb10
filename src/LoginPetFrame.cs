/*
 * Shows a daily login gift activity with a pet model, one gift day per page. On activation it
 * takes the activity selected in ActivityManager and draws the page at Index. The left and right
 * buttons move Index within the activity's gift count and redraw the page. The claim button sends
 * a request only when that day's status allows it, and ActivityManager's refresh event redraws the
 * page. Start also loads a pet prefab chosen through SceneDefine and the item and pet tables.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
///  签到送宠物
/// </summary>
public class LoginPetFrame : IFrame
{
    public Transform petParentPosition;                              // 宠物父亲的transform
    private GameObject go_IndexCurrentPet;
    public Vector3 vc_PetScale = new Vector3(120,120,120);           // 宠物大小
    protected Vector3 m_pos;
    private string petNema;

    public GameObject tx_tip; 
    public UIEventListener btn_close;                                 //关闭
    public UIEventListener btn_get;                                   // 领取
    public UILabel lb_btntitle;                                       //领取文字
    public UIEventListener btn_help;                                  // 帮助
    public UIEventListener btn_left;                                  //左翻页
    public UIEventListener btn_right;                                 //右翻页
    public UILabel lb_giftTitle;                                      //奖品页面
    public UILabel lb_loginDay;                                       //连续几天的标签                                                       
    public UIBagContentSlot[] m_Slot;                                 //箱子信息 
    public UISprite sp_Sub;
    public SingleActivity m_ac;                                       //当前活动
    /// <summary>
    /// Zero-based gift day on the current page; the labels display it as Index + 1.
    /// </summary>
    int Index;                                                        //当前几日

    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active)
        { 
            // The activity to show is whichever the activity manager has selected when the page
            // opens; Index keeps its last value between openings unless it lies past this activity's gift days.
            m_ac = ActivityManager.MyActivityManager.m_SelectAc;
            if (Index >= m_ac.GetGiftNum())
            {
                Index = 0;
            }
            OnRefreshUI(m_ac.m_nID);
        }
    }

    void Start () 
    {
        // 关闭
        btn_close.onClick += delegate (GameObject go)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ACTIVITY_CENTER_FRAME, null, false);
        };
        //帮助
        btn_help.onClick += delegate(GameObject go)
        {
            if (ActivityManager.MyActivityManager.m_SelectAc != null)
            {
                // Opens the rule frame only when an activity is selected, and passes OnCallBack so
                // that frame gets the selected activity's description.
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ACTIVITY_RULE_FRAME, OnCallBack, false);
            }
        };
       
        //左翻页
        btn_left.onClick += delegate(GameObject go)
        {
            if (Index > 0)
            {
                Index--;
                OnRefreshUI(m_ac.m_nID);
            }
        };
        // 右翻页
        btn_right.onClick += delegate(GameObject go)
        {
            // Stops at the last gift day, GetGiftNum() - 1; with 5 gift days Index never passes 4.
            if (Index + 1 < m_ac.GetGiftNum())
            {
                Index++;
                OnRefreshUI(m_ac.m_nID);
            }
        };
        // 领取
        btn_get.onClick += delegate(GameObject go)
        {
            // Gray only dims the button, so the status is checked again here before the gift is
            // requested.
            if (m_ac.m_GetGift[Index] == GiftStatus.Gift_CanGet)
            {
                m_ac.ApplyGetGift(Index);
            }
        };

        // A coefficient of -1 skips the model; otherwise the item entry's EffectTime field is used
        // as the pet ID passed to LoadModel.
        if (SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_PetModelID) != -1 && itemconfig.dic.ContainsKey((int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_PetModelID)))
        {
            int nID = (int)itemconfig.dic[(int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_PetModelID)].EffectTime;
            LoadModel(nID);
        }

        ActivityManager.MyActivityManager.onRefreshUI += OnRefreshUI;
	}

    void OnCallBack()
    {
        ActivityRuleFrame _frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ACTIVITY_RULE_FRAME) as ActivityRuleFrame;
        if (_frame != null)
        {
            _frame.mKey = ActivityManager.MyActivityManager.m_SelectAc.GetDesc();
            _frame.SetFrame();
        }
    }

    void OnDestroy()
    {
        ActivityManager.MyActivityManager.onRefreshUI -= OnRefreshUI;
    }

    void OnRefreshUI(int id)
    {
       
        // The id argument is not read; the page is drawn from m_ac and Index, which must lie
        // inside m_GetGift.
        GiftStatus _giftStatus =  m_ac.m_GetGift[Index];

        // Only Gift_Got shows sp_Sub; Gift_None and Gift_Got both dim the button, and only
        // Gift_CanGet leaves it at full opacity.
        switch (_giftStatus)
        {
            case GiftStatus.Gift_None: //连续登录几天， 但未登录
                sp_Sub.gameObject.SetActive(false); 
                lb_btntitle.text = Localization.Localize("Obtain"); 
                Gray = true;
                break;
            case GiftStatus.Gift_Got: // 该天已领取
                sp_Sub.gameObject.SetActive(true);
                lb_btntitle.text = Localization.Localize("Obtained"); 
                Gray = true;
                break;
            case GiftStatus.Gift_CanGet: //该天可领取
                sp_Sub.gameObject.SetActive(false);
                lb_btntitle.text = Localization.Localize("Obtain"); 
                Gray = false;
                break;
        }

        lb_loginDay.text = string.Format(Localization.Localize("ContinuousLoginDay"),(Index + 1).ToString());
        lb_giftTitle.text = Localization.Localize(m_ac.GetGiftDesc(Index));

        int _beginNum = 0; 
        List<InvGameItem> _giftItem = m_ac.GetGiftItem(Index, out _beginNum);

        // Gift items fill the first slots in order and the leftover slots are cleared, so a day
        // with 2 items over 4 slots empties slots 2 and 3; the item count must not exceed
        // m_Slot.Length.
        for (int i = 0; i < _giftItem.Count; i++)
        {
            m_Slot[i].contentItem = _giftItem[i];
        }

        for (int i = _giftItem.Count; i < m_Slot.Length; i++)
        {
            m_Slot[i].contentItem = null;
        }
    }

    void LoadModel(int PetID)
    {      
        // If either table lookup misses, no model is loaded; petNema is set even when the prefab
        // entry is absent.
        if (PetConfig.dic.ContainsKey(PetID))
        {
            petNema = PetConfig.dic[PetID].PetName;
            if (PetPrefabConfig.dic.ContainsKey(PetConfig.dic[PetID].nPetPrefab))
            {
                string name = PetPrefabConfig.dic[PetConfig.dic[PetID].nPetPrefab].m_Name;
                ShowPetModel(ref go_IndexCurrentPet, petParentPosition, name);
            }
        }     
    }

    void ShowPetModel(ref GameObject go_currentPet, Transform parentPosition, string prefabName)
    {
        // Prefabs are loaded by name from the Resources "Pet" folder; a missing prefab returns
        // without touching go_currentPet.
        UnityEngine.Object obj_pet = Resources.Load("Pet/" + prefabName);
        if (null == obj_pet)
        {
            return;
        }
        go_currentPet = Instantiate(obj_pet) as GameObject;
        NavMeshAgent enableAgent = go_currentPet.GetComponentInChildren<NavMeshAgent>();
        // Disabling the first NavMeshAgent found keeps the agent from steering the model while it
        // sits under the UI parent.
        if (null != enableAgent)
            enableAgent.enabled = false;

        // Layer 10 is applied to the root and its direct children only; deeper descendants keep
        // their own layer.
        go_currentPet.layer = 10;
        for (int i = 0, imax = go_currentPet.transform.childCount; i < imax; ++i)
        {
            go_currentPet.transform.GetChild(i).gameObject.layer = 10;
        }

        // Scale, rotation and position are set after parenting, so they are relative to
        // petParentPosition.
        go_currentPet.transform.parent = parentPosition;

        go_currentPet.transform.localScale = vc_PetScale;
        go_currentPet.transform.localRotation = new Quaternion(0, 180, 0, 0);
        go_currentPet.transform.localPosition = Vector3.zero;

        Animation _anim = GetComponentInChildren<Animation>();
        if (null != _anim)
        {
            _anim.wrapMode = WrapMode.Loop;
        }
        go_currentPet.transform.localPosition = Vector3.zero;
    }

    bool Gray
    {
        set
        {
            // Every UIWidget under the claim button gets alpha 0.15 when true and 1 when false;
            // only color changes, and clicks are still handled.
            UIWidget[] _children = btn_get.gameObject.GetComponentsInChildren<UIWidget>();
            foreach (UIWidget _child in _children)
            {
                Color _tmp = new Color();
                _tmp = _child.color;
                _tmp.a = value ? 0.15f : 1f;
                _child.color = _tmp;
            }
        }
    }
}

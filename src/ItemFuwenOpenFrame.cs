/*
 * Screen for refreshing the entries of the item held in UIItemFuwenOpenSlot through
 * RefreshManager. Each UIFuwenRefreshElement child is paired by index with a checkbox from checks
 * and carries a lock state. The unlocked elements are packed into a bitmask that is sent with each
 * refresh request. Update polls every frame: it rebinds the elements when the observed item
 * changes, keeps the button caption in step with auto refresh, and recomputes the cost. That cost
 * is either the remaining free VIP refreshes or the gold, money and pow needed for the current
 * lock count and item quality. Two type buttons pick the cost type stored on the manager, and
 * deactivation clears the auto refresh flag.
 */
using UnityEngine;

public class ItemFuwenOpenFrame : IFrame {
    public UIEventListener btn_refresh;
    public GameObject infor;
    public GameObject costRoot;
    public UILabel gold;
    private UIItemFuwenOpenSlot slot;
    public UILabel money;
    public UILabel pow;


    public UILocalize free;
    

    /// <summary>
    /// Found among the children in Init when not already set. Element i is paired with checks[i],
    /// so checks must have at least as many entries.
    /// </summary>
    UIFuwenRefreshElement[] m_elems;
    public UICheckbox[] checks;
    public bool StartLogic;

    InvGameItem item;

    public UILabel energyNum;

    /// <summary>
    /// Passed unchanged with each refresh request.
    /// </summary>
    [HideInInspector]
    public int activeSlot;

    public UICheckbox ck_Auto;
    public UILocalize loc_Btn;

    public UIEventListener[] btn_Type;
    public GameObject[] go_CostType;
    public UISprite[] sp_Type;

    UIFuwenRefreshElement s_Select;
    protected override void Start()
    {
        Init();

        if (null != btn_refresh)
        {
            btn_refresh.onClick += OnRefresh;
        }

        GlobalTools.Instance.OnRefreshFuWenUI += Refresh;

        foreach (UICheckbox item in checks)
        {
            item.isChecked = false;
        }

        // While auto refresh runs, the cost type cannot be changed.
        btn_Type[0].onClick += (GameObject go) =>
            {
                if (!RefreshManager.MyRefreshManager.m_bIsAutoRefresh)
                {
                    ShowCost(0);
                }
            };

        btn_Type[1].onClick += (GameObject go) =>
            {
                if (!RefreshManager.MyRefreshManager.m_bIsAutoRefresh)
                {
                    ShowCost(1);
                }
            };
        base.Start();
    }

    void OnDestroy()
    {
        GlobalTools.Instance.OnRefreshFuWenUI -= Refresh;
    }

    void OnRefresh(GameObject go)
    {
        if (slot.ObservedItem == null)
        {
            return;
        }
        // While auto refresh runs, the same button stops it instead of sending a request.
        if (RefreshManager.MyRefreshManager.m_bIsAutoRefresh)
        {
            RefreshManager.MyRefreshManager.StopAutoRefresh();
            return;
        }
        // Auto mode counts only while its checkbox is visible, and Update ties that visibility to
        // IsCanAutoRefresh for the current item.
        bool isAuto = (ck_Auto.gameObject.activeSelf && ck_Auto.isChecked) ? true : false;

        RefreshManager.MyRefreshManager.CheckRefreshSeal(slot.ObservedItem, GetLockParam(), activeSlot, isAuto);
    }

    /// <summary>
    /// Sets bit i for each element that is not locked, in child order. For example, four elements
    /// with only element 1 locked give 1 + 4 + 8 = 13.
    /// </summary>
    int GetLockParam()
    {
        int ret = 0;
        int index = 0;
        foreach (UIFuwenRefreshElement elem in m_elems)
        {
            if (!elem.IsLock)
            {
                int p = 1 << index;
                ret |= p;
            }
            index++;
        }

        return ret;
    }


    public int CheckCount
    {
        get 
        {
            int ret = 0;
            foreach (UIFuwenRefreshElement elem in m_elems)
            {
                if (elem.EnbaleCheck)
                {
                    ret++;
                }
            }
            return ret;
        }
    }

    public bool EnbaleCheck
    {
        // The assigned value is ignored; any assignment just recomputes the cost display.
        set 
        {
            RefreshCost();
        }
    }

    /// <summary>
    /// Components are looked up only when not already set. Every call still clears each element's
    /// Item and hides both cost areas, so callers must rebind afterwards, as Refresh does.
    /// </summary>
    void Init()
    {
        if (null == slot)
        {
            slot = GetComponentInChildren<UIItemFuwenOpenSlot>();
        }

        if (m_elems == null)
        {
            m_elems = GetComponentsInChildren<UIFuwenRefreshElement>();
        }
        if (checks == null)
        {
            checks = GetComponentsInChildren<UICheckbox>();
        }
        foreach (UIFuwenRefreshElement elem in m_elems)
        {
            elem.Item = null;
            elem.frame = this;
        }

        costRoot.SetActive(false);
        free.gameObject.SetActive(false);
    }

    void RefreshCost()
    {
        // Remaining free refreshes are the VIP level's RefreshSeal allowance minus entry 7 of
        // m_VIPActionTimes. For example, 5 allowed and 3 used leaves 2, and the free label is
        // shown.
        int free_times = VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].RefreshSeal;
        int usedTimes = (int)Hero.MyHero.myRoleData.m_VIPActionTimes[7];
        int times = free_times - usedTimes;
        if (times > 0)
        {
            if (!free.gameObject.activeSelf)
            {
                free.gameObject.SetActive(true);
            }
            if (costRoot.activeSelf)
            {
                costRoot.SetActive(false);
            }

            // The localized text is rebuilt only when the count changes, so the per-frame call
            // does not reassign it every frame.
            if (null == free.RepacleText)
            {
                free.RepacleText = new string[1] { times.ToString() };
                free.Key = "RefreshTimesAtToday";
            }
            else
            {
                if (free.RepacleText[0] != times.ToString())
                {
                    free.RepacleText = new string[1] { times.ToString() };
                    free.Key = "RefreshTimesAtToday";
                }
            }
        }
        else
        {
            if (free.gameObject.activeSelf)
            {
                free.gameObject.SetActive(false);
            }
            // On the paid path the cost area is shown only while an item is present, and it is
            // hidden again once the item goes away.
            if (!costRoot.activeSelf)
            {
                if (null != item)
                {
                    costRoot.SetActive(true);
                }
            }
            else
            {
                if (null == item)
                {
                    costRoot.SetActive(false);
                }
            }

            if (costRoot.activeSelf)
            {
                int lockNum = GetLockNum();

                int need_money = 0;
                int need_gold = 0;
                int need_pow = 0;

                // The price depends on how many elements are locked and on the item's quality. It
                // is only read while the cost area is visible, which requires item to be set.
                RefreshManager.MyRefreshManager.GetSealNeed(lockNum, ref need_gold, ref need_money, ref need_pow,item.ItemQuality);

                if (gold.text != need_gold.ToString())
                {
                    gold.text = need_gold.ToString();
                }

                if (money.text != need_money.ToString())
                {
                    money.text = need_money.ToString();
                }

                if (need_pow.ToString() != pow.text)
                {
                    pow.text = need_pow.ToString();
                }
            }
        }
    }

    
    int GetLockNum()
    {
        int ret = 0;
        foreach (UIFuwenRefreshElement elem in m_elems)
        {
            if (elem.IsLock)
            {
                ret++;
            }
        }
        return ret;
    }

    protected override void Update()
    {
        base.Update();

        // StartLogic is set on the first Update and stays true afterwards.
        if (!StartLogic)
        {
            StartLogic = true;
        }
        if (RefreshManager.MyRefreshManager.m_bIsAutoRefresh)
        {
            if (loc_Btn.key != "StopSwith")
            {
                loc_Btn.Key = "StopSwith";
            }
        }
        else
        {
            if (loc_Btn.key != "switch")
            {
                loc_Btn.Key = "switch";
            }
        }
        // Elements are rebound only when the observed item changes, and every paired checkbox is
        // cleared so states from the previous item do not carry over.
        if (item != slot.ObservedItem)
        {
            item = slot.ObservedItem;
            int index = 0;
            foreach (UIFuwenRefreshElement elem in m_elems)
            {
                elem.index = index;
                elem.Item = item;
                elem.frame = this;
                elem.radio = checks[index];
                elem.radio.isChecked = false;
                index++;
            }

            ck_Auto.gameObject.SetActive(RefreshManager.MyRefreshManager.IsCanAutoRefresh(item));
            
        }
        // Cost and energy are recomputed every frame, and their labels are written only when the
        // text differs.
        RefreshCost();

        if(energyNum.text != RefreshManager.MyRefreshManager.m_Energy.ToString())
        {
              energyNum.text = RefreshManager.MyRefreshManager.m_Energy.ToString();
        }       
    }

    /// <summary>
    /// Acts only when the element's checkbox is checked. If three or more elements are locked, the
    /// first other checked checkbox is cleared, and then the cost is recomputed.
    /// </summary>
    public void AddHostory(UIFuwenRefreshElement elem)
    {
        if (!elem.radio.isChecked)
        {
            return;
        }
        int lockNum = GetLockNum();
        if (lockNum >= 3)
        {
            foreach (UIFuwenRefreshElement item in m_elems)
            {
                if (item.radio.isChecked && item != elem)
                {
                    item.radio.isChecked = false;
                    break;
                }
            }
        }
        RefreshCost();
    }

    public void Refresh()
    {
        // Init clears every element's Item, so the loop rebinds them to the current item. Unlike
        // Update, this keeps the checkbox states.
        Init();
        InvGameItem equip = slot.ObservedItem;
        int index = 0;
        foreach (UIFuwenRefreshElement elem in m_elems)
        {
            elem.index = index;
            elem.Item = equip;
            elem.frame = this;
            elem.radio = checks[index];
            index++;
        }
        RefreshCost();
    }

    /// <summary>
    /// The index is cast to RefreshSealType and stored on the manager. Only the matching sprite and
    /// cost group are shown, so go_CostType needs at least as many entries as sp_Type.
    /// </summary>
    void ShowCost(int index)
    {
        RefreshManager.MyRefreshManager.m_RefreshSealType = (RefreshSealType)index;
        for (int i = 0; i < sp_Type.Length; i++)
        {
            if (i == index)
            {
                sp_Type[i].enabled = true;
                go_CostType[i].SetActive(true);
            }
            else
            {
                go_CostType[i].SetActive(false);
                sp_Type[i].enabled = false;
            }
        }
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            // Each opening resets the cost type to 0.
            ShowCost(0);
        }
        else
        {
            // Closing the frame ends auto refresh by clearing the flag directly, without calling
            // StopAutoRefresh.
            RefreshManager.MyRefreshManager.m_bIsAutoRefresh = false;
        }
    }
}

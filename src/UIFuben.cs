/*
 * A dungeon entry button that shows a copy's name, a type icon and either its status or its level
 * requirement. SetFuBen stores the copy id, type, group and index, then draws through
 * UpdateSNShow. UpdateSNShow runs again on every onApplyMultiGame event, so the waiting icon
 * follows the apply state. UpdateSNShow also reads the copy's activation state to gray the button
 * and to check the first enterable button. Hide fades all child widgets without changing their
 * colors.
 */
using UnityEngine;

public class UIFuben: MonoBehaviour
{
    [System.NonSerialized][HideInInspector]
    public int id = 0;
    public UILabel lb_lv;

    public UILabel lb_NeedLv;
    public UILocalize lb_Name;
    public GameObject go_Need;
    public UISprite icon_type;

    [System.NonSerialized][HideInInspector]
    public bool m_hide = false;
    [System.NonSerialized][HideInInspector]
    int m_copyId;
    public UIWegitSave ws;
    /// <summary>
    /// Static, so the flag is shared by every UIFuben. Only the first button that finds its copy
    /// Active while the flag is false gets checked; nothing in this class sets the flag back to
    /// false.
    /// </summary>
    public static bool FirstCanEnter = false;
    public GameObject missionTag;
    public UILocalize missionText;

    public int m_GroupId;
    public int m_index;
    public UILabel m_txtnumber;
    public UILabel m_txtTitle;
    public int CopyId
    {
        get { return m_copyId; }
    }
    public void SetFuBen(int copyId, int ct, int groupId = 0, int index = 0)
    {
        m_GroupId = groupId;
        m_index = index;

        copyType = ct;
        m_copyId = copyId;
        lb_Name.Key = CopyManager.MyCopyManager.GetCopyName(copyId);
        // copyType and m_copyId must already be set here, because UpdateSNShow reads both.
        UpdateSNShow();
        if (missionTag.activeSelf)
            missionTag.SetActive(false);

        //顺便处理新手指引
        if (copyId > 0 && copyId < 9 || copyId == 101)
        {
            UIEventListener handle = this.gameObject.GetComponent<UIEventListener>();
            if (handle == null)
            {
                handle = this.gameObject.AddComponent<UIEventListener>();
            }
            string field = "FirstFuben" + CopyId;
            UIHintManager.AddHintBtn(field, handle);
        }
    }
    // Use this for initialization
    void Start ()
    {
        CopyManager.MyCopyManager.onApplyMultiGame += UpdateSNShow;
    }
    void OnDestroy()
    {
        CopyManager.MyCopyManager.onApplyMultiGame -= UpdateSNShow;
    }

    int copyType = 0;
    public bool CurFuben
    {
        set
        {
            missionTag.SetActive(value);
        }
    }
    void UpdateSNShow()
    {
        // The fight-power labels and the raised name position are reset first, so only type 2
        // shows them and other types never keep them from an earlier draw.
        m_txtnumber.gameObject.SetActive(false);
        m_txtTitle.gameObject.SetActive(false);
        lb_Name.gameObject.transform.localPosition = new Vector3(lb_Name.gameObject.transform.localPosition.x, 0f, lb_Name.gameObject.transform.localPosition.z);
        // Types 3, 6, 7 and 11 show the required level instead of a status. Any other type leaves
        // the icon and labels as they were.
        switch (copyType)
        {
            case 1:
                icon_type.spriteName = "danren";
                lb_lv.gameObject.SetActive(true);
                lb_lv.text = CopyManager.MyCopyManager.GetCopyStatus(m_copyId);
                go_Need.SetActive(false);
                break;
            case 2:
                icon_type.spriteName = "yingxiong";
                lb_lv.gameObject.SetActive(true);
                lb_lv.text = CopyManager.MyCopyManager.GetCopyStatus(m_copyId);
                go_Need.SetActive(false);

                m_txtnumber.gameObject.SetActive(true);
                m_txtTitle.gameObject.SetActive(true);
                m_txtnumber.text = CopyConfig.dic[m_copyId].m_nFightPower.ToString();
                Color color = Color.green;
                // Red when the copy's fight power for the current difficulty exceeds the hero's.
                // The number shown comes from CopyConfig instead, so the label text and the color
                // can come from different values.
                if (CopyManager.MyCopyManager.GetCopyFightPower(m_copyId, CopyManager.MyCopyManager.m_nCurrentDifficulty) > Hero.MyHero.mFightPower)
                    color = Color.red;
                m_txtnumber.color = color;
                // The name is lifted to y = 6 to make room for the fight-power lines; the reset
                // above puts it back at y = 0 for other types.
                lb_Name.gameObject.transform.localPosition = new Vector3(lb_Name.gameObject.transform.localPosition.x, 6f, lb_Name.gameObject.transform.localPosition.z);
                break;
            case 3:
                icon_type.spriteName = "duoren";
                lb_lv.gameObject.SetActive(false);
                go_Need.SetActive(true);
                lb_NeedLv.text = CopyManager.MyCopyManager.GetCopyLevel(m_copyId).ToString();
                break;
            case 6:		// 6-攻城战场
                icon_type.spriteName = "duoren";
                lb_lv.gameObject.SetActive(false);
                go_Need.SetActive(true);
                lb_NeedLv.text = CopyManager.MyCopyManager.GetCopyLevel(m_copyId).ToString();
                break;
            case 7:		// 7-神兽危机
                icon_type.spriteName = "duoren";
                lb_lv.gameObject.SetActive(false);
                go_Need.SetActive(true);
                lb_NeedLv.text = CopyManager.MyCopyManager.GetCopyLevel(m_copyId).ToString();
                break;
            case 11:		// 11-血战沙场
                icon_type.spriteName = "duoren";
                lb_lv.gameObject.SetActive(false);
                go_Need.SetActive(true);
                lb_NeedLv.text = CopyManager.MyCopyManager.GetCopyLevel(m_copyId).ToString();
                break;
        }
        //+判断是否正在申请，并且申请的副本即为当前副本
        if (CopyManager.MyCopyManager.m_nMultiGameCopyID == m_copyId &&
            CopyManager.MyCopyManager.m_bIsApplying &&
            !CopyManager.MyCopyManager.m_bIsApplyingDemonSquare &&
            CopyManager.MyCopyManager.m_bStartApplyTime != 0)
            icon_type.spriteName = "dengdai";


        //+是否需要置灰
       CopyState cs= CopyManager.MyCopyManager.GetCopyActivated(m_copyId, false);
        switch (cs)
        {
            case CopyState.State_Gray:
                GrayWiget = true;
                break;
            case CopyState.State_Active:
                if (!FirstCanEnter)
                {
                    this.gameObject.GetComponent<UICheckbox>().isChecked = FirstCanEnter = true;
                }
                GrayWiget = false;
                break;
            case CopyState.State_InActive:
                GrayWiget = false;
                break;
        }
    }

    /// <summary>
    /// Write-only; it passes straight through to the UIWegitSave gray state.
    /// </summary>
    bool GrayWiget
    {
        set
        {
            ws.Gray = value;
        }
    }
    public bool Hide
    {
        set
        {
            m_hide = value;
            // Alpha goes to 0.25 when hidden and 1 when shown; the RGB values of each widget are
            // kept.
            UIWidget[] widgets = this.gameObject.GetComponentsInChildren<UIWidget>();
            if (m_hide)
            {
                foreach (UIWidget iter in widgets)
                {
                    Color c = iter.color;
                    c.a = 0.25f;
                    iter.color = c;
                }
            }
            else
            {
                foreach (UIWidget iter in widgets)
                {
                    Color c = iter.color;
                    c.a = 1f;
                    iter.color = c;
                }
            }
        }
    }
}

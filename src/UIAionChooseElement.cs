/*
 * Shows one tower chapter entry covering floors m_nIndex*10+1 to m_nIndex*10+10, and fades it when
 * the player's highest floor has not reached that chapter. Setting m_nIndex rebuilds the text and
 * the fade. A click stores the chapter as CopyManager's current group and waits for floor
 * information before opening the tower frame.
 */
using UnityEngine;

public class UIAionChooseElement : MonoBehaviour {
    public UILabel lb_SeriesDesc;
    public UILabel lb_SeriesNum;
    public UICheckbox cb_Series;
    public UISprite sp_bk;
    public UIEventListener elemListener;
    int nIndex;
    public int m_nIndex
    {
        get { return nIndex; }
        set { nIndex = value;
            UpdateUI();
        }
    }
    bool m_hide;
    public bool Hide
    {
        set { m_hide = value;
            // Fades every child widget to 0.15 alpha when hidden and back to full alpha otherwise.
            // The colour channels are kept.
            UIWidget[] wid = this.gameObject.GetComponentsInChildren<UIWidget>();

            if (m_hide)
            {
                foreach (var i in wid)
                {
                    Color c = i.color;
                    c.a = 0.15f;
                    i.color = c;
                }
            }
            else
            {
                foreach (var i in wid)
                {
                    Color c = i.color;
                    c.a = 1f;
                    i.color = c;
                }
            }
        }
    }

	// Use this for initialization
	void Start () {
        elemListener.onClick += SetGroupAndShowLayer;
    }

    void UpdateUI()
    {
        // For example, index 2 gives floors 21 to 30 through the SeriesNum format string.
        lb_SeriesNum.text = string.Format(Localization.instance.Get("SeriesNum"), m_nIndex * 10 + 1, m_nIndex * 10 + 10);
        lb_SeriesDesc.text = Localization.instance.Get("AionChapter" + m_nIndex);
        int highFloor = CopyManager.MyCopyManager.m_nHighestFloor;
        // Integer division maps floors to chapters. For example, highest floor 19 gives group 1,
        // so chapters 0 and 1 show at full alpha and chapter 2 and later are faded.
        int nGroup = highFloor / 10;

        if(nGroup < m_nIndex)
        {
            Hide = true;
        }
        else
        {
            Hide = false;
        }
    }

    void ChangeBk()
    {
        int highFloor = CopyManager.MyCopyManager.m_nHighestFloor;
        // Picks the background sprite from the checkbox state.
        if (cb_Series.isChecked)
        {
            sp_bk.spriteName = "newui_95";
        }
        else
        {
            sp_bk.spriteName = "newui_100";
        }
    }

    void SetGroupAndShowLayer(GameObject go)
    {
        // The chosen chapter is recorded before the wait, so it is already set when floor
        // information arrives.
        CopyManager.MyCopyManager.m_nCurrentGroup = m_nIndex;

        // The tower frame opens only after floor information arrives. The handler is held at most
        // once and is removed after it fires or in OnDestroy.
        CopyManager.MyCopyManager.OnGotFloorInfo -= ShowLayer;
        CopyManager.MyCopyManager.OnGotFloorInfo += ShowLayer;
    }

    void ShowLayer()
    {
        CopyManager.MyCopyManager.OnGotFloorInfo -= ShowLayer;
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_AION_FRAME);
    }

    void OnDestroy()
    {
        CopyManager.MyCopyManager.OnGotFloorInfo -= ShowLayer;
    }
}

/*
 * Renders one activity card from m_SingleActivity and sends its enter button to the matching
 * frame. Awake builds two parallel arrays of three slot callbacks: one for icon atlases and one
 * for reward tooltips. Start attaches the tooltip handlers to items by index, so items may hold no
 * more than three entries. RefreshSelf fills the date range, name, description, badge, gift
 * marker, main icon and up to three reward icons, and asks for atlases that arrive later through
 * callbacks. onBtnEnter records the activity as ActivityManager's selection before opening a
 * frame.
 */
using UnityEngine;

public class UIActivityCenterElement : MonoBehaviour
{
    public UILabel lb_time;
    public UIEventListener btn_Enter;
    public UISprite spr_Icon;
    public UILabel lb_ActivityName;
    public UILabel lb_content;
    public UISprite spr_Sub;
    public UISprite spr_btn_sub;

    public SingleActivity m_SingleActivity = null;

    public UIEventListener[] items;
    public UISprite[] sp_itemIcons;

    /// <summary>
    /// Slot i of iconSet writes into sp_itemIcons[i], and slot i of clisks shows reward description
    /// i.
    /// </summary>
    IconSet.AtlasLoaded[] iconSet;
    UIEventListener.VoidDelegate[] clisks;

    void Awake()
    {
        iconSet = new IconSet.AtlasLoaded[] { OnItemIcon0Loaded, OnItemIcon1Loaded, OnItemIcon2Loaded };
        clisks = new UIEventListener.VoidDelegate[] { OnDes0, OnDes1, OnDes2 };
    }

    void Start()
    {
        btn_Enter.onClick += onBtnEnter;
        for (int i = 0; i < items.Length; i++)
            items[i].onClick += clisks[i];
    }

    public void RefreshSelf()
    {
        if (m_SingleActivity == null)
            return;

        // With neither a begin nor an end time, the label shows the ActionTimeYJ text instead of a
        // date range.
        if (m_SingleActivity.m_BeginTime == null && m_SingleActivity.m_EndTime == null)
        {
            lb_time.text = Localization.Localize("ActionTimeYJ");
        }
        else
        {
            // Both times are turned into text and then parsed back into DateTime values.
            System.DateTime beginTime = System.DateTime.Parse(m_SingleActivity.m_BeginTime.ToString());
            System.DateTime endTime = System.DateTime.Parse(m_SingleActivity.m_EndTime.ToString());

            // The format is MM.DD-MM.DD with zero padding. For example, a begin of March 5 and an
            // end of April 12 give 03.05-04.12.
            lb_time.text = (beginTime.Month < 10 ? "0" + beginTime.Month.ToString() : beginTime.Month.ToString()) + "." + (beginTime.Day < 10 ? "0" + beginTime.Day.ToString() : beginTime.Day.ToString()) + "-" +
                        (endTime.Month < 10 ? "0" + endTime.Month.ToString() : endTime.Month.ToString()) + "." + (endTime.Day < 10 ? "0" + endTime.Day.ToString() : endTime.Day.ToString());
        }

        lb_ActivityName.text = Localization.Localize(this.m_SingleActivity.GetName());
        lb_content.text = Localization.Localize(this.m_SingleActivity.GetActivityDesc());

        // The small button marker is shown only when GiftNum is positive.
        if (m_SingleActivity.GiftNum > 0)
        {
            spr_btn_sub.gameObject.SetActive(true);
        }
        else
        {
            spr_btn_sub.gameObject.SetActive(false);
        }

        spr_Sub.gameObject.SetActive(true);
        // Mark 1 shows the new badge, mark 2 shows the hot badge, and any other value hides the
        // badge.
        switch (m_SingleActivity.m_nMark)
        {
            case 1:
                spr_Sub.spriteName = "new";
                break;
            case 2:
                spr_Sub.spriteName = "hot";
                break;
            default:
		        spr_Sub.gameObject.SetActive(false);
		        break;
        }

        string spriteName = m_SingleActivity.GetActivityIconName;

        // The atlas lookup is skipped when the sprite name is unchanged, so repeated refreshes do
        // not load it again.
        if (spr_Icon.spriteName != spriteName)
        {
            spr_Icon.spriteName = spriteName;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(spriteName, OnIconLoaded);
        }

        // Slots past the end of the reward list, or every slot when the list is null, are cleared.
        // sp_itemIcons may hold at most three entries because iconSet has three.
        for (int i = 0; i < sp_itemIcons.Length; i++)
        {
            if (m_SingleActivity.GetRewardIcons != null)
            {
                if (m_SingleActivity.GetRewardIcons.Length > i)
                {
                    sp_itemIcons[i].spriteName = m_SingleActivity.GetRewardIcons[i];
                    // The atlas arrives later through the slot's own callback, which sets both the
                    // atlas and the name.
                    GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_SingleActivity.GetRewardIcons[i], iconSet[i]);
                }
                else
                {
                    sp_itemIcons[i].atlas = null;
                    sp_itemIcons[i].spriteName = null;
                }
            }
            else
            {
                sp_itemIcons[i].atlas = null;
                sp_itemIcons[i].spriteName = null;
            }
        }
    }


    void OnIconLoaded(UIAtlas atlas, string spriteName)
    {
        spr_Icon.atlas = atlas;
        spr_Icon.spriteName = spriteName;
    }

    void OnItemIcon0Loaded(UIAtlas atlas, string spriteName)
    {
        sp_itemIcons[0].atlas = atlas;
        sp_itemIcons[0].spriteName = spriteName;
    }

    void OnItemIcon1Loaded(UIAtlas atlas, string spriteName)
    {
        sp_itemIcons[1].atlas = atlas;
        sp_itemIcons[1].spriteName = spriteName;
    }

    void OnItemIcon2Loaded(UIAtlas atlas, string spriteName)
    {
        sp_itemIcons[2].atlas = atlas;
        sp_itemIcons[2].spriteName = spriteName;
    }

    /// <summary>
    /// Each OnDes handler shows a tooltip at the touch position for its slot's reward description.
    /// It does nothing when the list is null or too short, or when the entry is empty.
    /// </summary>
    void OnDes0(GameObject go)
    {
        if (m_SingleActivity.GetRewardDes == null) return;

        if (m_SingleActivity.GetRewardDes.Length > 0)
        {
            string des = m_SingleActivity.GetRewardDes[0];

            if (!string.IsNullOrEmpty(des))
            {
                ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(des));
            }
        }
    }

    void OnDes1(GameObject go)
    {
        if (m_SingleActivity.GetRewardDes == null) return;

        if (m_SingleActivity.GetRewardDes.Length > 1)
        {
            string des = m_SingleActivity.GetRewardDes[1];

            if (!string.IsNullOrEmpty(des))
            {
                ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(des));
            }
        }
    }

    void OnDes2(GameObject go)
    {
        if (m_SingleActivity.GetRewardDes == null) return;

        if (m_SingleActivity.GetRewardDes.Length > 2)
        {
            string des = m_SingleActivity.GetRewardDes[2];

            if (!string.IsNullOrEmpty(des))
            {
                ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(des));
            }
        }
    }

    private void onBtnEnter(GameObject go)
    {
        if (m_SingleActivity == null)
            return;

        // The activity is stored as the current selection before any frame opens.
        ActivityManager.MyActivityManager.m_SelectAc = m_SingleActivity;
        // The checks run in order and the first match wins. Activity id 1 takes precedence over
        // every type test, and the group-buy, no-gift and gift-count tests apply only to the
        // activities left over. For example, type 20 with sub-type 2 falls through to those later
        // tests.
        if(m_SingleActivity.m_nID == 1)//宠物活动
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_LOGIN_PET_FRAME);
        }
        else if (m_SingleActivity.ActivityType == 15)//许愿树活动
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_WISHING_TREE_FRAME);
        }
        else if (m_SingleActivity.ActivityType == 18)//宝石兑换
        {
            // Gem conversion opens two frames together.
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GEM_CONVERSION_FRAME);
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GEM_BAG_FRAME);
            CommonUIManager.Instance.Recheck = 11;
        }
        else if (m_SingleActivity.ActivityType == 20 && m_SingleActivity.ActivitySubType == 1)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_MAKE_RICE_DUMPLING_FRAME);
        }
        else if (m_SingleActivity.IsGroupbuy == 1)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_EXCHANGE_CODE_FRAME);
        }
        else if (m_SingleActivity.IsHaveGift == 0)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SERVICE_ACTION_FRAME);
        }
        else if (m_SingleActivity.GiftCount == 1)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SINGLE_PACKS_FRAME);
        }
        else
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_MULTI_PACKS_FRAME);
        }
    }
}

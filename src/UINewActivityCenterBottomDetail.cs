/*
 * Shows the detail area for one activity. Awake builds two arrays of per-slot callbacks, so that
 * atlas load i fills reward icon i and click i shows reward description i. Start runs after Awake
 * and attaches the click callbacks and the enter button. UpdateBottom stores the activity, sets
 * its name and localized description, fills up to three reward icons and decides whether the help
 * button appears. The enter button and the help frame callback both act on the activity stored by
 * the last UpdateBottom.
 */
using UnityEngine;

public class UINewActivityCenterBottomDetail : MonoBehaviour
{
    public UILabel loc_Des;
    public UIEventListener[] items;
    public UISprite[] sp_itemIcons;
    public UIEventListener btn_Enter;
    public UIWidget ws_btn;

    public UILocalize loc_Name;

    public UIEventListener btn_Help;

    public SingleActivity m_SingleActivity;

    private IconSet.AtlasLoaded[] iconSet;
    private UIEventListener.VoidDelegate[] clisks;

    void Awake()
    {
        // A separate method per index lets each icon load know which sprite to fill, so
        // sp_itemIcons may hold at most three entries.
        iconSet = new IconSet.AtlasLoaded[]{
            new IconSet.AtlasLoaded(OnItemIcon0Loaded),
            new IconSet.AtlasLoaded(OnItemIcon1Loaded),
            new IconSet.AtlasLoaded(OnItemIcon2Loaded),
            };

        clisks = new UIEventListener.VoidDelegate[]{
            new UIEventListener.VoidDelegate(OnDes0),
            new UIEventListener.VoidDelegate(OnDes1),
            new UIEventListener.VoidDelegate(OnDes2),
        };
    }

    void Start()
    {
        btn_Enter.onClick += onBtnEnter;

        // items may hold at most three entries, one for each callback in clisks.
        for (int i = 0; i < items.Length; i++)
        {
            items[i].onClick += clisks[i];
        }
    }

    public void UpdateBottom(SingleActivity singleAct)
    {
        m_SingleActivity = singleAct;

        loc_Name.Key = m_SingleActivity.GetName();
        loc_Des.text = Localization.instance.Get(m_SingleActivity.GetActivityDesc());

        for (int i = 0; i < sp_itemIcons.Length; i++)
        {
            if (null != m_SingleActivity.GetRewardIcons)
            {
                if (m_SingleActivity.GetRewardIcons.Length > i)
                {
                    sp_itemIcons[i].spriteName = m_SingleActivity.GetRewardIcons[i];
                    // The sprite name is set at once, and the atlas arrives later in the callback
                    // for slot i.
                    GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_SingleActivity.GetRewardIcons[i], iconSet[i]);
                }
                else
                {
                    // Slots beyond the activity's icon count are cleared, e.g. with two icons slot
                    // 2 is left empty.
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

        SpecialCheckHelpBtn();
    }

    private void SpecialCheckHelpBtn()
    {
        btn_Help.gameObject.SetActive(false);
        // Clearing onClick keeps repeated UpdateBottom calls from stacking handlers; only wishing
        // tree activities get the help button.
        btn_Help.onClick = null;

        if (ActivityManager.MyActivityManager.CheckIsWishingTree(m_SingleActivity))
        {
            btn_Help.gameObject.SetActive(true);
            btn_Help.onClick += OnClickHelp_WishingTree;
        }
    }

    private void OnClickHelp_WishingTree(GameObject go)
    {

        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ACTIVITY_RULE_FRAME, OnOpenWishingHelpCallBack, false);


    }

    private void OnOpenWishingHelpCallBack()
    {
        // Runs after the rule frame is shown and gives it the activity's description key.
        ActivityRuleFrame mf = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ACTIVITY_RULE_FRAME) as ActivityRuleFrame; if (null != mf)
        {
            mf.mKey = m_SingleActivity.GetDesc();

            mf.SetFrame();
        }
    }

    private void OnItemIcon0Loaded(UIAtlas atlas, string spriteName)
    {
        sp_itemIcons[0].atlas = atlas;
        sp_itemIcons[0].spriteName = spriteName;
    }

    private void OnItemIcon1Loaded(UIAtlas atlas, string spriteName)
    {
        sp_itemIcons[1].atlas = atlas;
        sp_itemIcons[1].spriteName = spriteName;
    }

    private void OnItemIcon2Loaded(UIAtlas atlas, string spriteName)
    {
        sp_itemIcons[2].atlas = atlas;
        sp_itemIcons[2].spriteName = spriteName;
    }

    private void OnDes0(GameObject go)
    {

        // Shows the localized first reward description at the touch point; nothing is shown when
        // the array is missing or too short, or the entry is empty.
        if (null != m_SingleActivity.GetRewardDes)
        {
            if (m_SingleActivity.GetRewardDes.Length > 0)
            {
                string des = m_SingleActivity.GetRewardDes[0];

                if (!string.IsNullOrEmpty(des))
                {
                    ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(des));
                }

            }
        }

    }

    private void OnDes1(GameObject go)
    {
        // Same as OnDes0, for the second reward.
        if (null != m_SingleActivity.GetRewardDes)
        {
            if (m_SingleActivity.GetRewardDes.Length > 1)
            {
                string des = m_SingleActivity.GetRewardDes[1];

                if (!string.IsNullOrEmpty(des))
                {
                    ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(des));
                }

            }
        }
    }

    private void OnDes2(GameObject go)
    {
        if (null != m_SingleActivity.GetRewardDes)
        {
            if (m_SingleActivity.GetRewardDes.Length > 2)
            {
                string des = m_SingleActivity.GetRewardDes[2];

                if (!string.IsNullOrEmpty(des))
                {
                    ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(des));
                }

            }
        }
    }

    private void onBtnEnter(GameObject go)
    {
        ActivityManager.MyActivityManager.ClickEnterActivity(m_SingleActivity);
    }
}

/*
 * Displays one entry in the activity list. RefreshSelf fills the date range, the gift button, the
 * object name prefix and the icon, then sets bUpdateSelf so that the next LateUpdate applies the
 * localized activity name once. Clicking the gift button enters the activity through
 * ActivityManager, and OnSelectedSelf shows either the selected border or the plain border.
 */
using UnityEngine;
using System;
public class UINewActivityCenterElement : MonoBehaviour
{
    public UISprite spr_Sub;
    public UILabel lb_time;
    public UISprite spr_Icon;
    public UILocalize lb_ActivityName;

    public UISprite sp_SelectedSide;
    public UISprite sp_GroundSide;

    public UIEventListener btn_Gift;
    public SingleActivity m_SingleActivity;

    bool bUpdateSelf = false;

    public void RefreshSelf()
    {
        if (m_SingleActivity == null)
        {
            return;
        }

        bUpdateSelf = true;

        DateTime dtBeginTime;
        DateTime dtEndTime;

        // When both times are null, the entry shows the "ActionTimeYJ" text instead of a range.
        if (m_SingleActivity.m_BeginTime == null && m_SingleActivity.m_EndTime == null)
        {
            lb_time.text = Localization.Localize("ActionTimeYJ");
        }
        else
        {
            dtBeginTime = DateTime.Parse(m_SingleActivity.m_BeginTime.ToString());
            dtEndTime = DateTime.Parse(m_SingleActivity.m_EndTime.ToString());

            // Formats MM.dd-MM.dd with zero padding, e.g. March 5 to April 12 gives "03.05-04.12".
            lb_time.text = (dtBeginTime.Month < 10 ? "0" + dtBeginTime.Month.ToString() : dtBeginTime.Month.ToString()) + "." + (dtBeginTime.Day < 10 ? "0" + dtBeginTime.Day.ToString() : dtBeginTime.Day.ToString())
                            + "-" + (dtEndTime.Month < 10 ? "0" + dtEndTime.Month.ToString() : dtEndTime.Month.ToString()) + "." + (dtEndTime.Day < 10 ? "0" + dtEndTime.Day.ToString() : dtEndTime.Day.ToString());
        }



        CheckGiftBtn();

        string iconName = m_SingleActivity.GetActivityIconName;

        // The atlas is looked up only when the icon name changes.
        if (spr_Icon.spriteName != iconName)
        {
            spr_Icon.spriteName = iconName;

            GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconName, OnIconLoaded);
        }
    }

    void LateUpdate()
    {
        // The name update is deferred and runs once after each RefreshSelf, not every frame.
        if (!bUpdateSelf) return;

        bUpdateSelf = false;

        lb_ActivityName.Key = m_SingleActivity.GetName();
    }

    /// <summary>
    /// 判断礼品按钮
    /// </summary>
    private void CheckGiftBtn()
    {
        btn_Gift.gameObject.SetActive(false);
        btn_Gift.onClick = null;

        if (m_SingleActivity.GiftNum > 0)
        {
            btn_Gift.gameObject.SetActive(true);
            btn_Gift.onClick += OnClickGiftBtn;

            // Each call adds a prefix to the current name: "0_" for activities with gifts and "1_"
            // otherwise.
            this.gameObject.name = "0_" + this.gameObject.name;
        }
        else
        {
            this.gameObject.name = "1_" + this.gameObject.name;

        }
    }


    private void OnClickGiftBtn(GameObject go)
    {
        ActivityManager.MyActivityManager.ClickEnterActivity(m_SingleActivity);
    }

    private void OnIconLoaded(UIAtlas atlas, string spriteName)
    {
        spr_Icon.atlas = atlas;
        spr_Icon.spriteName = spriteName;
    }

    public void OnSelectedSelf(bool bSelect)
    {
        sp_SelectedSide.gameObject.SetActive(bSelect);
        sp_GroundSide.gameObject.SetActive(!bSelect);
    }

}

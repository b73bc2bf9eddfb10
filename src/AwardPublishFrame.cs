/*
 * Shows a rank list built from ActivityManager.RankList each time the frame activates.
 * UpdateRankList creates one row per entry and hands each row its index. Closing the frame clears
 * the stored player names.
 */
using UnityEngine;

public class AwardPublishFrame : IFrame
{
    public UIEventListener btn_CloseWindow;

    public UIDynamicListDragPannel dyContentPanel;

    #region 函数
    void Start()
    {
        btn_CloseWindow.onClick += (GameObject go) =>
        {
            CommonUIManager.Instance.HideTop();
            // Clears entries 0 to 19 of playerName, and throws if the array holds fewer than 20.
            System.Array.Clear(ActivityManager.MyActivityManager.playerName, 0, 20);
        };
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            UpdateRankList();
        }
    }

    void UpdateRankList()
    {
        int length = ActivityManager.MyActivityManager.RankList.Length;

        // With an empty list no rows are created, so the panel keeps whatever rows it last had.
        if (length == 0) return;

        dyContentPanel.Create(length);

        var cl = dyContentPanel.Childs;

        for (int i = 0; i < length; i++)
        {
            GameObject obj = cl[i];
            UIAwardPublishElement uiItem = obj.GetComponent<UIAwardPublishElement>();
            uiItem.m_nIndex = i;
        }
    }

    #endregion
}

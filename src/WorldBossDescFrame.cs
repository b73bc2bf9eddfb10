/*
 * Shows the player's last world boss rank and whether a reward can be claimed, and passes the
 * rank, reward and challenge buttons on to ListManager and WorldBossManager. OnLoad hooks the
 * manager's onRefreshOutUI and onOpenUI events, and OnDestroy removes them. The onOpenUI event
 * shows this frame, while activation and onRefreshOutUI both redraw it through UpdateUI.
 */
using UnityEngine;

public class WorldBossDescFrame : IFrame
{
    public UIEventListener btn_Rank;
    public UIEventListener btn_Challenge;
    public UIEventListener btn_ObtainGift;
    public UIEventListener btn_Close;
    public UILocalize loc_LastRank;
    public UICheckbox cb_NetOptimize;
    public GameObject obtainGiftObj;
    public UILocalize locObtainGift;
    
    public override void OnLoad()
    {
        btn_Close.onClick += (go) => { UTools.__LogInfo("close execute..."); CommonUIManager.Instance.HideAll(false); }; 
        btn_Rank.onClick += ShowRank;
        btn_ObtainGift.onClick += ObtainGift;
        btn_Challenge.onClick += StartChallenge;
        WorldBossManager.MyWorldBossManager.onRefreshOutUI += UpdateUI;
        // The server's last rank (asked by WorldBossManager.ApplyOpenUI) opens this frame.
        WorldBossManager.MyWorldBossManager.onOpenUI += OnOpenUI;
    }

    void OnOpenUI()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_WORLD_BOSS_DESC_FRAME);
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            UpdateUI();
        }
    }

    void UpdateUI()
    {
        // A last rank of -1 is shown as the localized "none" text; any other value is shown as its
        // number.
        if (WorldBossManager.MyWorldBossManager.m_nMyLastRank == -1)
        {
            loc_LastRank.RepacleText = new string[] { Localization.instance.Get("none") };
        }
        else
        {
            loc_LastRank.RepacleText = new string[] { WorldBossManager.MyWorldBossManager.m_nMyLastRank.ToString() };
        }
        loc_LastRank.Key = "LastRank";

        // The gift object is grayed while m_bIsCanGetReward is false and restored when it turns
        // true.
        if (!WorldBossManager.MyWorldBossManager.m_bIsCanGetReward)
        {
            NGUITools.GrayGameObject(obtainGiftObj, true);
        }
        else
        {
            NGUITools.GrayGameObject(obtainGiftObj, false);
        }
    }

    void ShowRank(GameObject go)
    {
        ListManager.MyListManager.ApplyOpenUI(ListType.List_WorldBoss);
    }

    void ObtainGift(GameObject go)
    {
        WorldBossManager.MyWorldBossManager.ApplyGetMyWorldBossAward();
    }

    void StartChallenge(GameObject go)
    {
        WorldBossManager.MyWorldBossManager.ApplyEnterBossRoom();
    }

    /// <summary>
    /// A checked box sets m_bShowOtherPlayer to false and an unchecked one sets it to true; if no
    /// checkbox is assigned, nothing changes.
    /// </summary>
    void OptimizeNet()
    {
        if (null != cb_NetOptimize)
        {
            if (cb_NetOptimize.isChecked)
            {
                WorldBossManager.MyWorldBossManager.m_bShowOtherPlayer = false;
            }
            else
            {
                WorldBossManager.MyWorldBossManager.m_bShowOtherPlayer = true;
            }
        }
    }

    /// <summary>
    /// Removes both handlers from the manager's events so they are not invoked on a destroyed
    /// frame.
    /// </summary>
    void OnDestroy()
    {
        WorldBossManager.MyWorldBossManager.onRefreshOutUI -= UpdateUI;
        WorldBossManager.MyWorldBossManager.onOpenUI -= OnOpenUI;
    }
}

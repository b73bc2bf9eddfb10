/*
 * Drives the progress display for the current copy: four kill slots plus a boss slot, a run timer,
 * a gold-mode countdown and the goal text. Start hooks two handlers to CopyManager's
 * requirement-update event, draws the first state and starts UpdateTime once per second; OnDestroy
 * removes both handlers. The slots come from the manager's kill progress and the timer from the
 * current evaluation's limit time. The countdown is kept in the time field between ticks.
 */
using UnityEngine;
using System;

public class CopyProgress : MonoBehaviour
{
    /// <summary>
    /// Indices 0 to 3 are the kill slots and index 4 the boss slot; go_fxs is matched by index, so
    /// both arrays need at least five entries.
    /// </summary>
    public UISprite[] copySps;
    public GameObject[] go_fxs;

    public GameObject go_Time;
    public UILabel lb_Time;
    public GameObject left_Time;
    public UILabel lb_leftTime;

    public UILocalize loc_Target;  //目标描述
    public GameObject targetName;

    private bool canSee = true;
    int time = 0;
    /// <summary>
    /// baseTime and ratio are read from the gold-drop defines when the component is created and set
    /// the countdown length: with ratio 2, baseTime 30 and 5 kills it starts at 2 * 5 + 30 = 40
    /// seconds.
    /// </summary>
    int baseTime = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GoldDropSpeed, 2);
    int ratio = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GoldDropSpeed, 3);
    void Start()
    {
        CopyManager.MyCopyManager.onUpdateCopyRequire += UpdateCopyProgress;
        CopyManager.MyCopyManager.onUpdateCopyRequire += UpdateCopyTarget;

        // Every slot starts on its unreached sprite, so the first refresh treats any slot already
        // reached as a change and replays its effect.
        for (int i = 0; i < 4; ++i)
        {
            copySps[i].spriteName = "dgico_09";
        }
        copySps[4].spriteName = "dgico_11";

        foreach (var spobj in go_fxs)
        {
            spobj.SetActive(false);
        }

        UpdateCopyProgress();
        UpdateCopyTarget();
        InvokeRepeating("UpdateTime", 0f, 1f);
    }

    void OnDestroy()
    {
        CopyManager.MyCopyManager.onUpdateCopyRequire -= UpdateCopyProgress;
        CopyManager.MyCopyManager.onUpdateCopyRequire -= UpdateCopyTarget;
    }

    public bool CanSee
    {
        set
        {
            // Only a real change touches the widgets, so repeated sets with the same value do
            // nothing.
            if (canSee != value)
            {
                canSee = value;
                foreach (var sp in copySps)
                {
                    sp.enabled = value;
                }
                go_Time.SetActive(value);
            }
        }
    }

    void UpdateCopyProgress()
    {
        // Visibility is only switched on here, and only outside the guide and the city.
        if (!Game.Instance.IsGuider && !Hero.MyHero.InCity)
            CanSee = true;

        int progess = CopyManager.MyCopyManager.GetKillProgress();

        for (int i = 0; i < 4; ++i)
        {
            // The sprite check resets a slot's effect only when the slot first turns reached; e.g.
            // progress 2 marks slots 0 and 1 and returns slots 2 and 3 to the unreached sprite.
            if (i < progess)
            {
                if (copySps[i].spriteName != "dgico_07")
                {
                    copySps[i].spriteName = "dgico_07";
                    NGUITools.ResetGameObject(go_fxs[i]);
                }
            }
            else
            {
                copySps[i].spriteName = "dgico_09";
            }

        }

        // The boss slot changes only at progress 5 or more, one beyond the four kill slots.
        string bossState = progess >= 5 ? "dgico_16" : "dgico_11";
        if (copySps[4].spriteName != bossState)
        {
            copySps[4].spriteName = bossState;
            NGUITools.ResetGameObject(go_fxs[4]);
        }
    }

    //更新副本时间
    void UpdateTime()
    {
        if (CopyManager.MyCopyManager.m_nCurrentCopyType == 3 ||
            CopyManager.MyCopyManager.m_nCurrentCopyType == 11 ||
            CopyManager.MyCopyManager.m_nCurrentCopyCompleteType == 6)  //巷战和金币副本不显示副本时间
        {
            if (go_Time.activeSelf)
                go_Time.SetActive(false);
        }
        else
        {
            if (!go_Time.activeSelf)
                go_Time.SetActive(true);
            // The limit time is cut to whole seconds and shown as hh:mm:ss, e.g. 125.7 shows as
            // 00:02:05.
            TimeSpan span = new TimeSpan(0, 0, (int)CopyManager.MyCopyManager.m_CurrentCopyEvaluation.m_fLimitTime);
            lb_Time.text = span.ToString();
        }

        if (CopyManager.MyCopyManager.m_nCurrentCopyCompleteType == 6)
        {
            if (null != left_Time && !left_Time.activeSelf)
                left_Time.SetActive(true);
            // Before gold mode starts, the label shows the limit time and the countdown is rebuilt
            // each tick from killGoldGeBuLinNum; afterwards it drops by one per tick until it has
            // shown 00:00:00.
            if (!CopyManager.MyCopyManager.m_MonsterCreator.enterGoldMonde)
            {
                TimeSpan span = new TimeSpan(0, 0, (int)CopyManager.MyCopyManager.m_CurrentCopyEvaluation.m_fLimitTime);
                if (null != lb_leftTime)
                    lb_leftTime.text = span.ToString();
                time = Hero.MyHero.killGoldGeBuLinNum * ratio + baseTime;
            }
            else
            {
                if (time >= 0)
                {
                    TimeSpan span = new TimeSpan(0, 0, time);
                    if (null != lb_leftTime)
                        lb_leftTime.text = span.ToString();
                    time--;
                }
            }
        }
        else
        {
            if (null != left_Time && left_Time.activeSelf)
                left_Time.SetActive(false);
        }
    }

    //更新副本目标
    void UpdateCopyTarget()
    {

        if (CopyManager.MyCopyManager.m_nCurrentCopyType == 14)
        {
            if (targetName != null)
                targetName.SetActive(false);
        }
        else
        {
            if (targetName != null)
                targetName.SetActive(true);
            if (loc_Target == null)
                return;
            string str_descpid;
            string[] repacle;
            // The goal is a localization key plus replacement strings, both supplied by
            // CopyManager.
            CopyManager.MyCopyManager.GetCopyFinishRequirement(out str_descpid, out repacle);
            loc_Target.RepacleText = repacle;
            loc_Target.Key = str_descpid;
        }
    }
}

/*
 * Shows the lobby of a multi-player copy before it starts: member slots, a title with the copy
 * name and level, ready and exit buttons, and a 15-second countdown. Opening the frame fills the
 * members and title and sets EndTime 15 seconds ahead. When the countdown runs out, Update sends
 * ReadyMultiCopy(false) and closes the frame, unless Prepare has disabled the timer label or the
 * copy is of the Qizi type. CopyManager's onUpdateMultiPlayer event calls RefreshMember, which
 * also swaps the buttons by the player's ready status.
 */
using UnityEngine;

public class MutiPlayerFubenTipFrame : IFrame
{
    public UICreteFubenPlayerScript[] members;

    public UIEventListener btn_Prepare;
    public UIEventListener[] btn_exit;

    public UILocalize loc_des;

    public UILabel loc_Time;
    /// <summary>
    /// Deadline for the countdown, set on each activation.
    /// </summary>
    System.DateTime EndTime;

    protected override void Start()
    {
        base.Start();

    }

    void OnDestroy()
    {
        CopyManager.MyCopyManager.onUpdateMultiPlayer -= RefreshMember;
    }



    public override void OnLoad()
    {
        CopyManager.MyCopyManager.onUpdateMultiPlayer += RefreshMember;

        btn_Prepare.onClick += (GameObject go) =>
        {
            // Disabling the label also stops the countdown, since Update only counts while it is
            // enabled.
            loc_Time.enabled = false;
            CopyManager.MyCopyManager.ReadyMultiCopy(true);
        };


        for (int i = 0; i < btn_exit.Length; i++)
        {
            // Every exit button runs the same handler. What it sends depends on the copy type;
            // other types send nothing before all frames are hidden.
            btn_exit[i].onClick += (GameObject go) =>
            {
                if (CopyConfig.dic.ContainsKey(CopyManager.MyCopyManager.m_nMultiGameCopyID))
                {
                    CopyConfig c = CopyConfig.dic[CopyManager.MyCopyManager.m_nMultiGameCopyID];

                    int copyType = c.m_nCopyType;
                    switch (copyType)
                    {
                        case (int)CopyConfig.CopyType.CopyType_Multi_Copy_3V3:
                            {
                                CopyManager.MyCopyManager.ReadyMultiCopy(false);
                            }
                            break;
                        case (int)CopyConfig.CopyType.CopyType_Multi_Copy_Qizi:
                            {
                                CopyManager.MyCopyManager.DismissMultiGame();
                            }
                            break;
                    }
                }
                CommonUIManager.Instance.HideAll(false);
            };
        }
        base.OnLoad();



    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active)
        {
            RefreshMember();

            RefreshTitle();

            loc_Time.enabled = true;
            EndTime = LocalTimeAdjustment.Localtimeadjustment.Now;
            EndTime = EndTime.AddSeconds(15);
        }
    }

    public void RefreshMember()
    {
        // Skips the work while inactive, since OnActive refreshes the members anyway.
        if (!bActive) return;
        if (null == gameObject) return;
            
        bool ready = false;

        for (int i = 0; i < CopyManager.MyCopyManager.m_MultiPlayerList.Count; i++)
        {
            MultiPlayerInfo v = CopyManager.MyCopyManager.m_MultiPlayerList[i];
            // Members are placed by list position, so the player list must not be longer than
            // members.
            UICreteFubenPlayerScript script = members[i];

            // The ready flag comes from the entry whose name matches the hero's name.
            if (v.m_Name == Hero.MyHero.Name)
            {
                ready = v.m_Status == MultipleStatus.MultipleStatus_Ready ? true : false;
            }

            script.gameObject.SetActive(true);


            script.SetMember(v.m_Name, v.m_szRoleType,v.m_nLevel, v.m_Status == MultipleStatus.MultipleStatus_Ready ? true : false);
        }

        for (int i = CopyManager.MyCopyManager.m_MultiPlayerList.Count; i < members.Length; i++)
        {
            members[i].gameObject.SetActive(false);
        }

        // A ready player sees only the second exit button; otherwise Prepare and the first exit
        // button show. The third is hidden in both cases.
        if (ready)
        {
            btn_Prepare.gameObject.SetActive(false);
            btn_exit[1].gameObject.SetActive(true);
            btn_exit[0].gameObject.SetActive(false);
            btn_exit[2].gameObject.SetActive(false);
        }
        else
        {
            btn_Prepare.gameObject.SetActive(true);
            btn_exit[0].gameObject.SetActive(true);
            btn_exit[1].gameObject.SetActive(false);
            btn_exit[2].gameObject.SetActive(false);
        }
    }

    void RefreshTitle()
    {
        string copyname = CopyManager.MyCopyManager.GetCopyName(CopyManager.MyCopyManager.m_nMultiGameCopyID);
        copyname = Localization.instance.Get(copyname);
        int lv = CopyManager.MyCopyManager.GetCopyLevel(CopyManager.MyCopyManager.m_nMultiGameCopyID);
        loc_des.RepacleText = new string[] { copyname,lv.ToString() };
        loc_des.Key = "MutiPlaerStartTip";

    }

    void Update()
    {
        if (!active) return;

        base.Update();
        
        System.TimeSpan temp = EndTime - LocalTimeAdjustment.Localtimeadjustment.Now;

        if(CopyManager.MyCopyManager.m_nMultiGameCopyID>0)
        {
            CopyConfig c = CopyConfig.dic[CopyManager.MyCopyManager.m_nMultiGameCopyID];

            int copyType = c.m_nCopyType;
            switch(copyType)
            {
                case (int)CopyConfig.CopyType.CopyType_Multi_Copy_Qizi:
                {
                    // Qizi copies turn the countdown off every frame, so they never time out here.
                    loc_Time.enabled = false;
                }
                break;
            }
        }

        if (loc_Time.enabled)
        {
            // Seconds is the seconds part of the remaining time. With 9.4 s left it is 9 and shows
            // 00:09, but below one second it is 0, so the frame closes.
            if (temp.Seconds > 0 && temp.Seconds <= 15)
            {
                loc_Time.text = System.Convert.ToDateTime(temp.ToString()).ToString("mm:ss");
            }
            else
            {
                // An expired or negative remainder cancels readiness and hides all frames.
                CopyManager.MyCopyManager.ReadyMultiCopy(false);
                CommonUIManager.Instance.HideAll(false);
            }
        }
    }

    void ExitRegistration()
    {
        foreach (MultiPlayerInfo v in CopyManager.MyCopyManager.m_MultiPlayerList)
        {
            // Stops the application once, for the first entry that is the hero's role and still
            // applying.
            if (v.m_nRoleID == Hero.MyHero.myRoleData.RoleID && v.m_Status == MultipleStatus.MultipleStatus_Applying)
            {
                CopyManager.MyCopyManager.StopApplyJoin();
                break;
            }
        }
    }
}

/*
 * Runs the end-of-copy sequence. A one-shot entry point sets the ended flag, may report completion
 * to the server, then chains delayed Invoke calls: a brief slow-motion shot, victory animations,
 * then either the result panel or a return to normal play. Camera focus is moved by assigning the
 * camera controller's m_transChange to the configured turning point and released by setting it to
 * null. Time.timeScale is shared state that OnTimeScale toggles between 1 and 0.1, so its calls
 * must come in pairs. Recover must be called before the sequence can run again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs a copy ID with an exit door position; serializable so the m_DoorPos array can be filled in
/// the inspector.
/// </summary>
[System.Serializable]
public class EndDoor
{
    // 副本ID
    public int m_nCopyID;

    // 结束传送门位置
    public Transform m_Pos;
}

public class GameEnd : MonoBehaviour
{
    /// <summary>
    /// Stays null if no object named PhotonScripts exists at Start; the network branch of
    /// VictoryPlayer reads it.
    /// </summary>
    private usePhoton m_Photon;

    private float m_delayTimeScaleBegin = 0.0f;
    /// <summary>
    /// Invoke delays run on scaled time, so with timeScale at 0.1 this 0.2 second slow-motion phase
    /// lasts about 2 real seconds.
    /// </summary>
    private float m_delayTimeScale = 0.2f;
    private float m_delayVictoryPlayer = 2.0f;
    private float m_delayShowPanel = 3.0f;
    private float m_delayShowCase = 3.0f;

    private CameraController m_ccl;
    // 主摄像机转向点
    public Transform m_CameraChange;

    // 副本传送门位置
    public EndDoor[] m_DoorPos;

    // 游戏是否结束
    private bool m_bEnd = false;

    public bool End
    {
        get
        {
            return m_bEnd;
        }
    }

    /// <summary>
    /// Clears the ended flag so the next OnMsgGameEnd is not ignored.
    /// </summary>
    public void Recover()
    {
        m_bEnd = false;
    }

    void Start()
    {
        GameObject Script = GameObject.Find("PhotonScripts");
        if(Script)
        {
            m_Photon = Script.GetComponent<usePhoton>(); 
        }
        // Cached once; every camera call in this class goes through this controller.
        m_ccl = CameraController.s_CamController;
    }

    // 当玩家在准备单挑时，调用摄像机观察双方玩家
    public void OnMsgPKStart()
    {
        // Does nothing when no turning point is assigned.
        if(m_CameraChange != null)
        {
            m_ccl.OnStopShake();
            m_ccl.m_transChange = m_CameraChange;
        }
    }

    public void OnMsgPKEnd()
    {
        if(m_CameraChange != null)
        {
            m_ccl.OnStopShake();
            m_ccl.m_transChange = null;
        }
    }

    // 当游戏结束时，延迟慢镜头播放
    public void OnMsgGameEnd()
    {
        // 游戏完成，发送副本完成信息
        if (m_bEnd)
        {
            return;
        }
        // Set before anything else so a repeated end message returns early above.
        m_bEnd = true;
        // Only copy type 5 reports completion, and only when its config has m_SendSuccess 0; the
        // config is indexed directly, so its ID must be in CopyConfig.dic.
        if (CopyManager.MyCopyManager.m_nCurrentCopyType == 5 && CopyConfig.dic[CopyManager.MyCopyManager.m_nCurrentCopyID].m_SendSuccess == 0)
        {
            NetLogic.Instance.UpdateActiveCopyInfo(1, CopyManager.MyCopyManager.m_nCurrentCopyID);
        }
        Invoke("TimeScaleBegin", m_delayTimeScaleBegin);
    }

    private void TimeScaleBegin()
    {
        m_ccl.OnStopShake();
        // The first call finds timeScale at 1 and slows time to 0.1; the delayed second call takes
        // the other branch and restores 1.
        OnTimeScale();
        Invoke("OnTimeScale", m_delayTimeScale);
    }

    public void OnTimeScale()
    {
        // An exact float check works because only 1.0 and 0.1 are ever assigned here.
        if (Time.timeScale == 1.0f)
        {
            if (m_CameraChange != null)
            {
                m_ccl.OnStopShake();
                m_ccl.m_transChange = m_CameraChange;
            }
            // 关闭摄像机跟随后才可以影响时间
            CommonUIManager.Instance.HideAll(true);
            Time.timeScale = 0.1f;
        }
        else
        {
            // Releases the camera before restoring speed, then snaps it back to following the
            // hero.
            m_ccl.m_transChange = null;
            Time.timeScale = 1.0f;
            m_ccl.ResetPosToFollow();
            Invoke("VictoryPlayer", m_delayVictoryPlayer);
        }
    }

    public void VictoryPlayer()
    {
        // In a network game every shadow player with a controller plays victory; offline only the
        // local hero does, and mission progress is sent with the copy ID and difficulty.
        if (Game.Instance.IsNetGame)
        {
            Dictionary<int, ShadowPlayer> val = m_Photon.GetShadowPlayer();
            foreach (ShadowPlayer player in val.Values)
            {
                if (player.m_controller != null)
                {
                    player.m_controller.DoVictory();
                }
            }

        }
        else
        {
            // Hero胜利
            PlayerController player = Hero.MyHero.heroObj.GetComponent<PlayerController>();
            if (player)
            {
                player.DoVictory();
            }
            //任务
			MissionLogic_Agent.instance.MissionActive( Hero.MyHero.myRoleData.getCurrMission(), ActiveSource.Source_Copy, new int[] { 
				CopyManager.MyCopyManager.m_nCurrentCopyID,
				CopyManager.MyCopyManager.m_nCurrentDifficulty 
			} );
        }
        // 副本通关, 除了镇妖塔
        if (CopyManager.MyCopyManager.onShowVictory != null)
        {
            CopyManager.MyCopyManager.onShowVictory();
        }

        // If the copy ID has no config, nothing further is scheduled, so neither the panel nor
        // BackNormal runs.
        if (CopyConfig.dic.ContainsKey(CopyManager.MyCopyManager.m_nCurrentCopyID))
        {
            //如果当前正在世界聊天室中，则关闭键盘
            SocialFrame tmpSocialFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SOCIAL_FRAME) as SocialFrame;
            if (tmpSocialFrame != null && tmpSocialFrame.c_lb_Chat && tmpSocialFrame.c_lb_Chat.mKeyboard!=null)
            {
                tmpSocialFrame.c_lb_Chat.mKeyboard.active = false;
                tmpSocialFrame.c_lb_Chat.mKeyboard = null;
            }

            // Copy types 2 and 7 mark the hero's single-copy status for this copy as no longer
            // active.
            if(CopyConfig.dic[CopyManager.MyCopyManager.m_nCurrentCopyID].m_nCopyType == 2 ||
                CopyConfig.dic[CopyManager.MyCopyManager.m_nCurrentCopyID].m_nCopyType == 7)
            {
                Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyManager.MyCopyManager.m_nCurrentCopyID].m_bActive = false;
            }

            int type = CopyConfig.dic[CopyManager.MyCopyManager.m_nCurrentCopyID].m_nCompleteType;
            // Example: not in a challenge, complete type 2, copy type 3, so the panel opens after
            // 3 seconds; with copy type 5 the same case falls through to BackNormal.
            if (!CopyManager.MyCopyManager.m_bIsInChallenge)
            {
                if (type == 1 || type == 2 || type == 4)
                {
                    if (CopyManager.MyCopyManager.m_nCurrentCopyType != 5 && CopyManager.MyCopyManager.m_nCurrentCopyType != 6 &&
                        CopyManager.MyCopyManager.m_nCurrentCopyType != 8 && CopyManager.MyCopyManager.m_nCurrentCopyType != 10)
                    {
                        Invoke("ShowGameEndPanel", m_delayShowPanel);
                        return;
                    }
                }
            }
            // 游戏镜头结束时回放
            Invoke("BackNormal", m_delayShowPanel);
        }
    }

    /// <summary>
    /// Restores the UI hidden during slow motion, then either advances the challenge, ends a world
    /// boss copy, leaves directly, or loads effect 501 whose callback spawns the exit door.
    /// </summary>
    public void BackNormal()
    {
        CommonUIManager.Instance.HideAll(false);

        // 挑战下一波
        if (CopyManager.MyCopyManager.m_bIsInChallenge)
        {
            CopyManager.MyCopyManager.RoundEnd();
        }
        if (CopyManager.MyCopyManager.m_nCurrentCopyType == 8 ||
            CopyManager.MyCopyManager.m_nCurrentCopyType == 10 ||
            CopyManager.MyCopyManager.m_nCurrentCopyType == 12 ||
            CopyManager.MyCopyManager.m_nCurrentCopyType == 14)
        {
            // For world boss copy types, a recorded killer's name is shown in a message box whose
            // callback leaves the copy, and the return skips the exit door.
            if (WorldBossManager.MyWorldBossManager.m_KillPlayer != null)
            {
                string[] objs = { WorldBossManager.MyWorldBossManager.m_KillPlayer };
                MessageBox.Show("tip", "WorldBossEndDesc", objs, null, new MessageBox.MessageBoxCallBack(OnLeaveCopy), null, true, MessageBox.MESSAGE_BOX_TYPE.OK, MessageBox.MESSAGE_TYPE.TIP);
                return;
            }
        }
        // 特殊副本,直接退出
        if (CopyManager.MyCopyManager.m_nCurrentCopyCompleteType == 5)
        {
            // Complete type 5 leaves the copy by name-invoking LeaveCopy on the hero controller
            // after 3 seconds.
            Hero.MyHero.m_Controller.Invoke("LeaveCopy", 3f);
        }
        else
        {
            // 显示评分特效
            if (SkillPrefabConfig.dic.ContainsKey(501))
            {
                ResourceManager.MyResMgr.AddRequest(SkillPrefabConfig.dic[501].m_Name, "Effect", OnHideScore, null);
            }
        }
    }

    private void OnLeaveCopy(object[] args)
    {
        Hero.MyHero.m_Controller.Invoke("LeaveCopy", 0f);
        // Cleared after leaving so a later world boss end does not show the same name.
        WorldBossManager.MyWorldBossManager.m_KillPlayer = null;
    }

    /// <summary>
    /// Load callback for effect 501: clones the loaded prefab at the hero's position and rotation
    /// and turns it into an exit door.
    /// </summary>
    private void OnHideScore(Object obj, object args)
    {
        // 创建出口传送门
        if (null == obj) { return; }
        if (null == Hero.MyHero.heroObj) { return; }
        if (null == transform) { return; }
        GameObject obj_Game = ObjectPool.poolHandle.CreateObject(((GameObject)obj), Hero.MyHero.heroObj.transform.position, Hero.MyHero.heroObj.transform.rotation);
        if (null != obj_Game)
        {
            FubenDoor Door = obj_Game.AddComponent<FubenDoor>();
            if (null != Door)
            {
                // Layer 20 and the UICode tag are set only when the FubenDoor component was added.
                obj_Game.layer = 20;
                obj_Game.tag = "UICode";
                Door.m_type = FUBEN_DOOR_TYPE.EXIT;
            }
        }
    }

    /// <summary>
    /// Copy types 3 and 11 show tournament status while runs remain, otherwise an exit door when
    /// the copy ID is positive; type 7 always shows tournament status; other types hand off to
    /// onFinishCopy.
    /// </summary>
    public void ShowGameEndPanel()
    {
        // 关闭战斗UI
        CommonUIManager.Instance.HideAll(false);
        if (CopyManager.MyCopyManager.m_nCurrentCopyType == 3 ||
               CopyManager.MyCopyManager.m_nCurrentCopyType == 7 ||
               CopyManager.MyCopyManager.m_nCurrentCopyType == 11)
        {
            if ((CopyManager.MyCopyManager.m_nCurrentCopyType == 3 && CopyManager.MyCopyManager.m_nMultiCopyLeftTime >= 1) ||
                (CopyManager.MyCopyManager.m_nCurrentCopyType == 11 && CopyManager.MyCopyManager.m_nLimitCopyLeftTime >= 1) ||
                (CopyManager.MyCopyManager.m_nCurrentCopyType == 7))
            {
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_TOURNAMENT_STATUS, null);
            }
            else if ((CopyManager.MyCopyManager.m_nCurrentCopyType == 3 && CopyManager.MyCopyManager.m_nMultiCopyLeftTime < 1) ||
                (CopyManager.MyCopyManager.m_nCurrentCopyType == 11 && CopyManager.MyCopyManager.m_nLimitCopyLeftTime < 1))
            {
                if (CopyManager.MyCopyManager.m_nCurrentCopyID > 0)
                {
                    // 显示评分特效
                    if (SkillPrefabConfig.dic.ContainsKey(501))
                    {
                        ResourceManager.MyResMgr.AddRequest(SkillPrefabConfig.dic[501].m_Name, "Effect", OnHideScore, null);
                    }
                }
            }
        }
        else
        {
            if (CopyManager.MyCopyManager.onFinishCopy != null)
            {
                CopyManager.MyCopyManager.onFinishCopy();
            }
        }
    }

    // 副本通关
    public void ShowCopyCase()
    {
        // Hands the finish screen to CopyManager.
        CopyManager.MyCopyManager.ShowCopyFinishCase();
    }
}

/*
 * Drives a helper-selection screen with two layouts, a mine-looting list and an arena list, and
 * the static mCurType picks which one shows. Start wires the buttons and subscribes Refresh to
 * SidekickManager.onRefreshUI, and OnDestroy removes that subscription. Refresh redraws only while
 * the object is active, filling slots from SidekickManager's m_NormalInfo and m_ActiveInfo lists.
 * The static selected index, which this class only reads, picks the slot whose player ID goes into
 * ApplySidekick requests. Every path that starts a fight or help request sets mKeepCopy, so hiding
 * the frame then skips the copy reset and the trip to the main city.
 */
using UnityEngine;

public class AssistantPKFrame : IFrame
{
    public enum AssistantType
    {
        MineLootpK,                         //抢矿
        Otherpk,                            //竟技场
    }

	#region 成员变量

	//关闭按钮
	public UIEventListener	btn_close;

    public GameObject MineLootPK;
    //列表抢矿界面
    public UIAssistantSlot[] mineLookSlots;
    public UIEventListener btn_minelook_refrush;

    
    public UILocalize loc_guildActivity;
    //开始战斗按钮
    public UIEventListener btn_mine_NotPK;
    //需要对手帮忙按钮
    public UIEventListener btn_needPK;

    /// <summary>
    /// -1 means no slot is chosen. In the arena layout, indices 0 to 3 are normal slots and 4 to 5
    /// are activity slots, which is why the enter button tests selected &gt; 3 to charge activity
    /// points.
    /// </summary>
    public static int selected = -1;
    public UIEventListener btn_mineInstruction;
    /// <summary>
    /// Reads the slot at selected from the array that matches mCurType and returns its player ID.
    /// It returns -1 when nothing is selected or the slot's Infor is null, and an index past the
    /// array's end throws.
    /// </summary>
    public long selectedid
    {
        get
        {
            if (selected < 0) return -1;
            if (selected >= 0)
            {
                if (mCurType == AssistantType.MineLootpK)
                {
                    if (mineLookSlots[selected].Infor != null)
                        return mineLookSlots[selected].Infor.m_nPlayerID;
                }
                else
                {
                    if (otherPKSlots[selected].Infor != null)
                        return otherPKSlots[selected].Infor.m_nPlayerID;
                }
            }

            return -1;
        }
    }
    public GameObject OtherPK;
    //竞技场界面
    public UIAssistantSlot[] otherPKSlots;
    public UIEventListener btn_other_refrush;

    public UILocalize loc_leftTimes;
    public UILocalize loc_guildActive;
    public UIEventListener btn_other_NotPK;
    public UIEventListener btn_EnterCheckPoint;
    public UIEventListener btn_otherInstruction;
    /// <summary>
    /// Static, so every instance shares it. Refresh and selectedid both read it, so it must hold
    /// the wanted layout before the frame is shown.
    /// </summary>
    public static  AssistantType mCurType;
    // Set when a fight or help request was started, so hiding the screen keeps the copy state.
    private bool mKeepCopy = false;
	#endregion

	#region 函数

    /// <summary>
    /// Hiding the screen by any route other than starting a fight or help request clears the copy
    /// state and sends the player back to the main city, not only the close button.
    /// </summary>
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (bActive == true)
        {
            // Cleared on each show, so a request made during an earlier visit cannot suppress the
            // cleanup on the next hide.
            mKeepCopy = false;
            Refresh();
        }
        else if (!mKeepCopy)
        {
            // Same reset as the close button: challenge and turn go to -1 and strategy points to
            // 0, the copy is cleaned and flagged as left, and then the "zhucheng" scene is
            // entered.
            CopyManager.MyCopyManager.m_nCurrentChallenge = -1;
            CopyManager.MyCopyManager.m_nCurrentTurn = -1;
            CopyManager.MyCopyManager.m_nStrategyPoint = 0;
            CopyManager.MyCopyManager.Clean();
            SidekickManager.MyManager.IncityLeaveCopy = true;
            RoleData_N RoleData = new RoleData_N();
            RoleData.scene = "zhucheng";
            Game.Instance.EnterGame(RoleData, false);
        }
    }

    protected override void Start()
    {
        //关闭按钮
        btn_close.onClick += (GameObject go) =>
        {
            CopyManager.MyCopyManager.m_nCurrentChallenge = -1;
            CopyManager.MyCopyManager.m_nCurrentTurn = -1;
            CopyManager.MyCopyManager.m_nStrategyPoint = 0;
            CopyManager.MyCopyManager.Clean();
            SidekickManager.MyManager.IncityLeaveCopy = true;
            RoleData_N RoleData = new RoleData_N();
            RoleData.scene = "zhucheng";
            Game.Instance.EnterGame(RoleData, false);
            gameObject.SetActive(false);
            CommonUIManager.Instance.HideTop();
        };

        // Both instruction buttons open the same instruction frame.
        btn_mineInstruction.onClick += (GameObject go) =>
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_AID_INSTRUCTION_FRAME);
        };
        btn_otherInstruction.onClick += (GameObject go) =>
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_AID_INSTRUCTION_FRAME);
        };

        //抢矿（不需要帮忙）
        btn_mine_NotPK.onClick += (GameObject go) =>
        {
            // Enter sets mKeepCopy before the frame is deactivated, so hiding it keeps the copy
            // state for the fight.
            Enter();
            gameObject.SetActive(false);
        };
        btn_needPK.onClick += (GameObject go) =>
        {
            // The help price in activity points comes from the game define table at index 0,
            // truncated to int. For example, with 30 points and a cost of 20 the request is sent
            // and the frame hides; with 10 points a warning shows and the frame stays open.
            int cost = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_HelpBuyTime , 0);
            if (SidekickManager.MyManager.m_nActivepoint >= cost)
            {
                SidekickManager.MyManager.ApplySidekick(SidekickCostType.Type_Mine, selectedid);
                // Set after the request and before SetActive(false), so the hide keeps the copy
                // state.
                mKeepCopy = true;
            }
            else
            {
                UIFontEffectManager.AddFontEffect("NotEnoughGuildActive", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
                return;
            }
            gameObject.SetActive(false);
        };
        //抢矿刷新
        btn_minelook_refrush.onClick += (GameObject go) =>
        {
            if (Game.Instance.NetWorkOk())
            {
                // Both refresh buttons ask the server for lists of the current applying type and
                // show the hourglass if a handler is attached. The slots are redrawn when
                // SidekickManager raises onRefreshUI.
                NetLogic.Instance.SidekickEvents(SidekickManager.MyManager.m_SidekickApplyingType);
                if(GlobalTools.Instance.onShaLou!=null)
                    GlobalTools.Instance.onShaLou(true);
            }
        };
        //竞技场刷新
        btn_other_refrush.onClick += (GameObject go) =>
        {
            if (Game.Instance.NetWorkOk())
            {
                NetLogic.Instance.SidekickEvents(SidekickManager.MyManager.m_SidekickApplyingType);
                if(GlobalTools.Instance.onShaLou!=null)
                    GlobalTools.Instance.onShaLou(true);
            }
        };

        //竞技场(不需要帮忙)
        btn_other_NotPK.onClick += (GameObject go) =>
        {
            Enter();
            gameObject.SetActive(false);
        };
        //进入竞技场开始战斗
        btn_EnterCheckPoint.onClick += (GameObject go) =>
        {
            // The PK and copy branches share one shape and differ only in cost types. Activity
            // slots (selected above 3) cost activity points. Normal slots (0 to 3) first spend
            // free assist times, then offer to buy more times.
            int cost = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_HelpBuyTime, 0);
            if (SidekickManager.MyManager.m_SidekickApplyingType == SidekickType.Sidekick_PKInfo)
            {
                if (selected > 3)
                {
                    if (SidekickManager.MyManager.m_nActivepoint >= cost)
                    {
                        SidekickManager.MyManager.ApplySidekick(SidekickCostType.Type_pk_active, selectedid);
                        mKeepCopy = true;
                    }
                    else
                    {
                        UIFontEffectManager.AddFontEffect("NotEnoughGuildActive", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
                        return;
                    }
                }
                else
                {
                    if (SidekickManager.MyManager.m_nLeftAssistTime > 0)
                    {
                        SidekickManager.MyManager.ApplySidekick(SidekickCostType.Type_pk_Time, selectedid);
                        mKeepCopy = true;
                    }
                    else if (SidekickManager.MyManager.m_nBuyAssistTime > 0)
                    {
                        // Returns without hiding the frame and without setting mKeepCopy while the
                        // buy-times request goes out.
                        SidekickManager.MyManager.ApplyBuySidekickTime();
                        return;
                    }
                    else
                    {
                        // Unlike the activity-point failure there is no return here, so the frame
                        // is hidden below with mKeepCopy still false.
                        UIFontEffectManager.AddFontEffect("NotEnoughSidekickTimes", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
                    }
                }
            }
            else if (SidekickManager.MyManager.m_SidekickApplyingType == SidekickType.Sidekick_CopyInfo)
            {
                // Mirrors the PK branch, using the copy cost types.
                if (selected > 3)
                {
                    if (SidekickManager.MyManager.m_nActivepoint >= cost)
                    {
                        SidekickManager.MyManager.ApplySidekick(SidekickCostType.Type_Copy_active, selectedid);
                        mKeepCopy = true;
                    }
                    else
                    {
                        UIFontEffectManager.AddFontEffect("NotEnoughGuildActive", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
                        return;
                    }
                }
                else
                {
                    if (SidekickManager.MyManager.m_nLeftAssistTime > 0)
                    {
                        SidekickManager.MyManager.ApplySidekick(SidekickCostType.Type_Copy_Time, selectedid);
                        mKeepCopy = true;
                    }
                    else if (SidekickManager.MyManager.m_nBuyAssistTime > 0)
                    {
                        SidekickManager.MyManager.ApplyBuySidekickTime();
                        return;
                    }
                    else
                    {
                        UIFontEffectManager.AddFontEffect("NotEnoughSidekickTimes", null, true, 3, 0.2f, 0, 0.3f, 0, false, false, 0, 20, 20);
                    }
                }
            }
            // Reached after a request was sent, or after the no-times warning.
            gameObject.SetActive(false);
        };
        // Paired with the removal in OnDestroy, so the manager stops calling Refresh on a
        // destroyed frame.
        SidekickManager.MyManager.onRefreshUI += Refresh;
	}

    private void OnDestroy()
    {
        SidekickManager.MyManager.onRefreshUI -= Refresh;
    }


    //刷新抢矿界面
    void RefreshMineLootPKList()
    {
        // i counts in step with the foreach loop. Slots past m_ActiveInfo.Count are hidden and
        // given a null Infor, so selectedid returns -1 for them. For example, 2 entries and 3
        // slots show slots 0 and 1 and hide slot 2.
        int i = 0;
        // The replacement text is set before Key, and it supplies the point count inside the
        // localized string.
        loc_guildActivity.RepacleText = new string[] { SidekickManager.MyManager.m_nActivepoint.ToString() };
        loc_guildActivity.Key = "GuildActivity";
        foreach (UIAssistantSlot slot in mineLookSlots)
        {
            if (i >= SidekickManager.MyManager.m_ActiveInfo.Count)
            {
                slot.Infor = null;
                slot.gameObject.SetActive(false);
            }
            else
            {
                slot.Infor = SidekickManager.MyManager.m_ActiveInfo[i];
                slot.gameObject.SetActive(true);
            }

            i++;
        }

    }

    //刷新竞技场界面
    void RefreshOtherPKList()
    {
        loc_guildActive.RepacleText = new string[] { SidekickManager.MyManager.m_nActivepoint.ToString() };
        loc_guildActive.Key = "GuildActivity";
        loc_leftTimes.RepacleText = new string[] { SidekickManager.MyManager.m_nLeftAssistTime.ToString() };
        loc_leftTimes.Key = "leftAssistantTimes";
        // The first four slots come from m_NormalInfo, and otherPKSlots needs at least six
        // elements.
        for (int i = 0; i < 4; i++)
        {
            if (i >= SidekickManager.MyManager.m_NormalInfo.Count)
            {
                otherPKSlots[i].Infor = null;
                otherPKSlots[i].gameObject.SetActive(false);
            }
            else
            {
                otherPKSlots[i].Infor = SidekickManager.MyManager.m_NormalInfo[i];
                otherPKSlots[i].gameObject.SetActive(true);
            }
  
        }

        // Slots 4 and 5 map to m_ActiveInfo shifted by 4, so slot 4 shows m_ActiveInfo[0] and slot
        // 5 shows m_ActiveInfo[1].
        for (int i = 4; i < 6; i++)
        {
            if (i - 4 >= SidekickManager.MyManager.m_ActiveInfo.Count)
            {
                otherPKSlots[i].Infor = null;
                otherPKSlots[i].gameObject.SetActive(false);
            }
            else
            {
                otherPKSlots[i].Infor = SidekickManager.MyManager.m_ActiveInfo[i-4];
                otherPKSlots[i].gameObject.SetActive(true);
            }
        }
        
    }
    /// <summary>
    /// Starts the fight without a helper: it clears the sidekick, keeps the copy state, and calls
    /// onClickEnter if a handler is attached.
    /// </summary>
    void Enter()
    {
        SidekickManager.MyManager.CleanSidekick();
        mKeepCopy = true;
        if (SidekickManager.MyManager.onClickEnter!=null)
            SidekickManager.MyManager.onClickEnter();
    }

    void Refresh()
    {
        // A hidden frame is not redrawn, because OnActive(true) calls Refresh again on show. A
        // type other than the two enum values leaves both panels unchanged.
        if (gameObject.activeSelf)
        {
            if (mCurType == AssistantType.MineLootpK)
            {
                RefreshMineLootPKList();
                MineLootPK.SetActive(true);
                OtherPK.SetActive(false);
            }
            else if (mCurType == AssistantType.Otherpk)
            {
                RefreshOtherPKList();
                OtherPK.SetActive(true);
                MineLootPK.SetActive(false);
            }
        }
    }
	#endregion

   
}

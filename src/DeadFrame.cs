/*
 * Drives the death dialog and picks which revive, restart or leave actions to offer from the dead
 * state held in m_Status. OnHeroDie and onChallengeTimeUp set that state and choose the visible
 * buttons and localized texts. The click handlers OnRelive and OnLeave then branch on the state
 * and call into CopyManager, NetLogic or the hero controller. In the plain copy state, Update
 * counts m_LeftSencds down from the value read in OnActive, and at zero it leaves the copy (or
 * revives in guider mode). The frame also deactivates itself whenever the hero's HP is above zero.
 */
using UnityEngine;
using System;

public class DeadFrame : IFrame
{
    public UILocalize loc_Tip;
    public UILabel lb_cost;
    public GameObject costRoot;
    public UILocalize lb_Free;

    public UIEventListener btn_Relive;
    public UIEventListener btn_Leave;

    public UILocalize loc_Leave;
    public UILocalize loc_Relive;

    /// <summary>
    /// Seconds left before the automatic leave. It is reset from GetReviveLeftTime on every
    /// activation and reduced by Time.deltaTime in UpdateCopyDead.
    /// </summary>
    private float m_LeftSencds;

    public UIEventListener btn_SingleOk;


    /// <summary>
    /// COPY is the first member, so it is the default value of m_Status until OnHeroDie or
    /// onChallengeTimeUp assigns another state.
    /// </summary>
    enum DEAD_TYPE
    {
        COPY,
        CHALLENGE,
        CHALLENGE_TIMEUP
    }

    /// <summary>
    /// Read by OnRelive, OnLeave and Update. It is not reset on activation, so a challenge state
    /// stays until another assignment.
    /// </summary>
    DEAD_TYPE m_Status;

    /// <summary>
	/// Raises the load event.
	/// </summary>
    public override void OnLoad()
    {
        // Hero.onRieve is reached through the type, so the handler is removed again in OnDestroy;
        // otherwise the event would keep calling into a destroyed frame.
        Hero.onRieve += OnHeroRelive;
		btn_Leave.onClick += OnLeave;
		btn_Relive.onClick += OnRelive;
        // The single OK button shares the leave handler, so the one-button layout set in OnHeroDie
        // acts exactly like leaving.
        btn_SingleOk.onClick += OnLeave;
        base.OnLoad();
    }

    void OnDestroy()
    {
        Hero.onRieve -= OnHeroRelive;
    }

	/// <summary>
	/// Ons the challenge time up.
	/// </summary>
	public void onChallengeTimeUp()
    {
        m_Status = DEAD_TYPE.CHALLENGE_TIMEUP;

        // With restarts remaining, both texts show, relabelled for restart and leaving the
        // challenge; with none, only the leave text is shown.
        if (CopyManager.MyCopyManager.m_nRestartTime > 0)
        {
            loc_Relive.gameObject.SetActive(true);
            loc_Leave.gameObject.SetActive(true);
			loc_Relive.Key = "ReStart";
			loc_Leave.Key = "LeaveChallenge";
        }
        else
        {
            loc_Relive.gameObject.SetActive(false);
            loc_Leave.gameObject.SetActive(true);
			loc_Leave.Key = "LeaveChallenge";
        }

        loc_Tip.gameObject.SetActive(false);
        costRoot.SetActive(false);
        lb_Free.gameObject.SetActive(true);

        // Fills the ChallengeTimeUpTip placeholders with the total restart count and the free
        // restart count. As with every UILocalize here, RepacleText is assigned before Key.
        lb_Free.RepacleText = new string[]{
			CopyManager.MyCopyManager.m_nRestartTime.ToString(),
			CopyManager.MyCopyManager.m_nRestartTimeFree.ToString()
        };

        lb_Free.Key = "ChallengeTimeUpTip";
    }

	/// <summary>
	/// Ons the hero relive.
	/// </summary>
    void OnHeroRelive()
    {
        // Invoke calls the method by name after 0.2 s, so renaming InvokeRelive without changing
        // this string silently stops the UI from closing.
        Invoke("InvokeRelive", 0.2f);
    }

	/// <summary>
	/// Invokes the relive.
	/// </summary>
	void InvokeRelive()
	{
        CommonUIManager.Instance.HideAll(false);
		CommonUIManager.Instance.HideTop();
	}

	/// <summary>
	/// Raises the relive event.
	/// </summary>
	/// <param name="go">fo</param>
	void OnRelive(GameObject go)
	{
        switch (m_Status)
        {
            case DEAD_TYPE.COPY:
                // Outside guider mode, the revive is refused only when no revives are left and
                // gems are short. For example, 0 left and 5 gems against a cost of 10 shows
                // NotEnoughGem and returns; with 1 left, the request is sent whatever the gem
                // count.
                if (!Game.Instance.IsGuider)
                {
                    if(CopyManager.MyCopyManager.GetLeftReviveTimes() <= 0 && Hero.MyHero.Gem < CopyManager.MyCopyManager.GetReviveNeedGem())
                    {
                        UIFontEffectManager.AddFontEffect("NotEnoughGem", null, true, 3.0f, 0.2f, 0.0f, 0.3f, 0.0f);
                        return;
                    }
                    NetLogic.Instance.NetWork_Revive();
                }
	            else
                {
                	// Guider mode revives through the local controller without a server request.
                	Hero.MyHero.m_Controller.RealRelive();
                }					   
                break;
            case DEAD_TYPE.CHALLENGE:
                ProcssChallengeClick0();
                break;
            case DEAD_TYPE.CHALLENGE_TIMEUP:
                ProcessChallengeTimeUpClick0();
                break;
        }
    }

	/// <summary>
	/// Raises the active event.
	/// </summary>
	/// <param name="active">If set to <c>true</c> active.</param>
	protected override void OnActive(bool active)
    {
        if (active)
        {
            GameTipManager.instance.PushTipReson(GameTipManager.TIP_RESON.DEATH);
            // The countdown restarts from the manager's value on every activation.
            m_LeftSencds = CopyManager.MyCopyManager.GetReviveLeftTime();
        }
    }

	/// <summary>
	/// Processes the challenge time up click0.
	/// </summary>
	private void ProcessChallengeTimeUpClick0()
    {
        // Nothing happens when no restarts remain. A free restart is applied directly; otherwise a
        // confirmation shows the cost and the paid count, e.g. 3 restarts with 1 free gives 2.
        if (CopyManager.MyCopyManager.m_nRestartTime > 0)
        {
            if (CopyManager.MyCopyManager.m_nRestartTimeFree > 0)
            {
                CopyManager.MyCopyManager.ApplyRestartRound();
                CommonUIManager.Instance.HideTop();
            }
            else
            {
                // OnOkReStart runs only when the box is confirmed, and it also clears all UI.
                MessageBox.Show("tip", "ChallengeReStartTip", new string[]{
                    CopyManager.MyCopyManager.m_nChallengeRestartCost.ToString(),
                    (CopyManager.MyCopyManager.m_nRestartTime - CopyManager.MyCopyManager.m_nRestartTimeFree).ToString()
                }, null, OnOkReStart);
            }
        }		
    }

	/// <summary>
	/// Processes the challenge time up click1.
	/// </summary>
	private void ProcessChallengeTimeUpClick1()
    {
        CopyManager.MyCopyManager.LeaveCopy();
    }

	/// <summary>
	/// Procsses the challenge click0.
	/// </summary>
	private void ProcssChallengeClick0()
    {
        // Revive is preferred when both revive and restart counters are positive; otherwise
        // whichever counter is positive is used, and nothing happens when both are zero. In each
        // branch a free use is applied at once, and a paid one goes through a confirmation showing
        // cost and paid count (total minus free).
        if (CopyManager.MyCopyManager.m_nRestartTime > 0 && CopyManager.MyCopyManager.m_nChallengeReviveTime > 0)
        {
            if (CopyManager.MyCopyManager.m_nChallengeReviveTimeFree > 0)
            {
                CopyManager.MyCopyManager.ApplyChallengeRevive();
                CommonUIManager.Instance.HideTop();
            }
            else
            {
                MessageBox.Show("tip", "ChallengeReliveTip", new string[]{
                    CopyManager.MyCopyManager.m_nChallengeReviveCost.ToString(),
                    (CopyManager.MyCopyManager.m_nChallengeReviveTime - CopyManager.MyCopyManager.m_nChallengeReviveTimeFree).ToString()
                }, null, OnOKRelive);
            }
        }
        else if (CopyManager.MyCopyManager.m_nRestartTime > 0 && CopyManager.MyCopyManager.m_nChallengeReviveTime <= 0)
        {
            if (CopyManager.MyCopyManager.m_nRestartTimeFree > 0)
            {
                CopyManager.MyCopyManager.ApplyRestartRound();
                CommonUIManager.Instance.HideTop();
            }
            else
            {
                MessageBox.Show("tip", "ChallengeReStartTip", new string[]{
                    CopyManager.MyCopyManager.m_nChallengeRestartCost.ToString(),
                    (CopyManager.MyCopyManager.m_nRestartTime - CopyManager.MyCopyManager.m_nRestartTimeFree).ToString()
                }, null, OnOkReStart);
            }
        }
        else if (CopyManager.MyCopyManager.m_nRestartTime <= 0 && CopyManager.MyCopyManager.m_nChallengeReviveTime > 0)
        {
            if (CopyManager.MyCopyManager.m_nChallengeReviveTimeFree > 0)
            {
                CopyManager.MyCopyManager.ApplyChallengeRevive();
                CommonUIManager.Instance.HideTop();
            }
            else
            {
                MessageBox.Show("tip", "ChallengeReliveTip", new string[]{
                    CopyManager.MyCopyManager.m_nChallengeReviveCost.ToString(),
                    (CopyManager.MyCopyManager.m_nChallengeReviveTime - CopyManager.MyCopyManager.m_nChallengeReviveTimeFree).ToString()
                }, null, OnOKRelive);
            }      
        }   		
    }

	/// <summary>
	/// Processes the challenge click1.
	/// </summary>
	private void ProcessChallengeClick1()
    {
        // When both counters are positive, this offers a restart (free or confirmed); in every
        // other combination it leaves the copy and closes the top UI.
        if (CopyManager.MyCopyManager.m_nRestartTime > 0 && CopyManager.MyCopyManager.m_nChallengeReviveTime > 0)
        {
            if (CopyManager.MyCopyManager.m_nRestartTimeFree > 0)
            {
                CopyManager.MyCopyManager.ApplyRestartRound();
                CommonUIManager.Instance.HideTop();
            }
            else
            {
                MessageBox.Show("tip", "ChallengeReStartTip", new string[]{
                    CopyManager.MyCopyManager.m_nChallengeRestartCost.ToString(),
                    (CopyManager.MyCopyManager.m_nRestartTime - CopyManager.MyCopyManager.m_nRestartTimeFree).ToString()
                }, null, OnOkReStart);
            }
        }
        else if (CopyManager.MyCopyManager.m_nRestartTime > 0 && CopyManager.MyCopyManager.m_nChallengeReviveTime <= 0)
        {
            CopyManager.MyCopyManager.LeaveCopy();
            CommonUIManager.Instance.HideTop();
        }
        else if (CopyManager.MyCopyManager.m_nRestartTime <= 0 && CopyManager.MyCopyManager.m_nChallengeReviveTime > 0)
        {
            CopyManager.MyCopyManager.LeaveCopy();
            CommonUIManager.Instance.HideTop();
        }
        else if (CopyManager.MyCopyManager.m_nRestartTime <= 0 && CopyManager.MyCopyManager.m_nChallengeReviveTime <= 0)
        {
            CopyManager.MyCopyManager.LeaveCopy();
            CommonUIManager.Instance.HideTop();
        }
    }

	/// <summary>
	/// Ons the relive.
	/// </summary>
	/// <param name="args">fo</param>
	void OnOKRelive(object[] args)
	{
        // The confirmed paid revive clears all UI, not only the top frame as the free path does.
        CopyManager.MyCopyManager.ApplyChallengeRevive();
        CommonUIManager.Instance.HideAll(false);
        CommonUIManager.Instance.HideTop();
	}

	/// <summary>
	/// Ons the ok re start.
	/// </summary>
	/// <param name="args">Arguments.</param>
	void OnOkReStart(object[] args)
	{
        CopyManager.MyCopyManager.ApplyRestartRound();
        CommonUIManager.Instance.HideAll(false);
        CommonUIManager.Instance.HideTop();
	}

	/// <summary>
	/// Raises the leave event.
	/// </summary>
	/// <param name="go">fo</param>
	void OnLeave(GameObject go)
    {
        // In guider mode, leaving always returns to login, whatever the dead state.
        if (!Game.Instance.IsGuider)
        {		
            switch (m_Status)
            {
                case DEAD_TYPE.COPY:
                    // The plain copy case leaves without HideTop, while the challenge case also
                    // closes the top frame.
                    CopyManager.MyCopyManager.LeaveCopy(); 		
                    break;
                case DEAD_TYPE.CHALLENGE:
                    CopyManager.MyCopyManager.LeaveCopy();
                    CommonUIManager.Instance.HideTop();
                    break;	
                case DEAD_TYPE.CHALLENGE_TIMEUP:
                    ProcessChallengeTimeUpClick1();
                    break; 		
            }
        }
        else
        {
            Game.Instance.GoLogin();
        }		
    }

	/// <summary>
	/// Ons the hero die.
	/// </summary>
	public void OnHeroDie()
    {
        // Outside a challenge the state is left unchanged, so a hero dying in a normal copy keeps
        // the default COPY handling.
        if (CopyManager.MyCopyManager.m_bIsInChallenge)
        {
            m_Status = DEAD_TYPE.CHALLENGE;
            // With revives remaining, the relive and leave pair is shown; with none, only the
            // single OK button is shown, which leaves.
            if (CopyManager.MyCopyManager.m_nChallengeReviveTime > 0)
            {
                btn_SingleOk.gameObject.SetActive(false);
                btn_Leave.gameObject.SetActive(true);
                btn_Relive.gameObject.SetActive(true);
                loc_Relive.Key = "Relive";
                loc_Leave.Key = "LeavFuben";
            }
            else if (CopyManager.MyCopyManager.m_nChallengeReviveTime <= 0)
            {
                btn_Leave.gameObject.SetActive(false);
                btn_Relive.gameObject.SetActive(false);
                btn_SingleOk.gameObject.SetActive(true);
            }

            lb_Free.gameObject.SetActive(false);
            costRoot.SetActive(false);
            loc_Tip.gameObject.SetActive(true);

            // ChallengeDeadTip receives the total and free revive counts.
            loc_Tip.RepacleText = new string[]{
                CopyManager.MyCopyManager.m_nChallengeReviveTime.ToString(),
                CopyManager.MyCopyManager.m_nChallengeReviveTimeFree.ToString()
            };

            loc_Tip.Key = "ChallengeDeadTip";
        }

		

    }

	/// <summary>
	/// Updates the left lb.
	/// </summary>
	private void UpdateLeftLb()
    {
        // Convert.ToInt32 on a float rounds to the nearest integer, with ties to even. For
        // example, 4.6 shows as 5 and 2.5 shows as 2.
        int i = Convert.ToInt32(m_LeftSencds);

        loc_Tip.RepacleText = new string[]{
            i.ToString()
        };

        if (Game.Instance.IsGuider)
        {
            loc_Tip.Key = "GuiderDeadTip";
        }
        else
        {
            loc_Tip.Key = "DeadFrameTip";
        }

        
    }

	/// <summary>
	/// Updates the copy dead.
	/// </summary>
	void UpdateCopyDead()
    {
        // The base update runs only from here, so it runs only while the state is COPY.
        base.Update();

        // The check comes before the decrement: once the value reaches zero or below, the frame
        // hides and leaves (or revives the guider hero), and the label is not updated again.
        if (m_LeftSencds <= 0.0f)
        {
            Hide();

			if (!Game.Instance.IsGuider)
			{
				CopyManager.MyCopyManager.LeaveCopy();
			}
			else
			{
				Hero.MyHero.Relive();
			}

            return;
        }

        UpdateLeftLb();

        // Decrementing after the label update means the first frame shows the full starting value.
        m_LeftSencds -= Time.deltaTime;
    }

	/// <summary>
	/// Update this instance.
	/// </summary>
	protected override void Update()
    {
        switch (m_Status)
        {
            case DEAD_TYPE.COPY:
                UpdateCopyDead();
                break;
        }

        // Deactivates the frame whenever the hero has HP, so a revive from any path closes the
        // dialog.
        if (gameObject.activeSelf)
        {
            if (Hero.MyHero.HP > 0)
            {
                gameObject.SetActive(false);
            }
        }		
    }
}

/*
 * Sidekick summon button with a cooldown display. A click asks the hero controller to call the
 * sidekick out. The onSidekickOut event starts BeginOut, which disables the button and counts down
 * once a second through InvokeRepeating until both the presence time and the cooldown reach zero.
 * FixedUpdate shows the remaining sidekick time, loads the sidekick's portrait while time remains,
 * and deactivates the button once it runs out. The countdown fields are static, so every instance
 * shares them.
 */
using UnityEngine;

public class UICallSidekick : MonoBehaviour {
    public UILabel lb_Time;
    public UILabel lb_Exist;
    public BoxCollider2D m_Box;
    public UISprite sp_head;
    public UIFilledSprite cdSprite;
    public UILabel lb_cdText;
	public UIEventListener btn_Hint;
    #region CD计时
    /// <summary>
    /// Seconds left in the current countdown; in BeginOut this is how long the sidekick stays out.
    /// </summary>
    private static float currentLeftTime = 0;
    /// <summary>
    /// Seconds left of the full cooldown shown in lb_cdText after BeginOut.
    /// </summary>
    private static float currentCDLeftTime;
    /// <summary>
    /// While false, the repeating ticks do nothing.
    /// </summary>
    private static bool begin = false;
	#endregion
    void OnClick()
    {
        Hero.MyHero.m_Controller.ApplyCallSidekickOut();
    }

    void Start()
    {
        CopyConfig copyconfig = null;
        // The button is shown only in copies of type 4 or 9, or of type 5 with group 303. If the
        // current copy id is not in CopyConfig.dic, its active state is left as it is.
        if(CopyConfig.dic.TryGetValue(CopyManager.MyCopyManager.m_nCurrentCopyID,out copyconfig))
        {
			if(copyconfig.m_nCopyType == 4 || 
				(copyconfig.m_nCopyType == 5 && copyconfig.m_nGroupid == 303) ||
				copyconfig.m_nCopyType == 9)
            {
                gameObject.SetActive(true);
            }
            else
                gameObject.SetActive(false);
        }
        cdSprite.gameObject.SetActive(false);
        lb_cdText.gameObject.SetActive(false);
		lb_Exist.gameObject.SetActive(false);
        SidekickManager.MyManager.onSidekickOut += BeginOut;
	}

	void OnDestroy()
	{
		if(SidekickManager.MyManager.onSidekickBeginCD != null)
		{
            SidekickManager.MyManager.onSidekickBeginCD -= BeginCD;
		}
		if(SidekickManager.MyManager.onSidekickOut != null)
		{
			SidekickManager.MyManager.onSidekickOut -= BeginOut;
		}
	}

    void FixedUpdate()
    {
        if (Hero.MyHero.m_Controller == null)
            return;
		// The portrait atlas is requested on every fixed step while the sidekick has time left.
		lb_Time.text = Hero.MyHero.myRoleData.m_nSidekickLeftTime.ToString();
        if(Hero.MyHero.myRoleData.m_nSidekickLeftTime <= 0 )
        {
            gameObject.SetActive(false);
        }
        else
        {
            if (Hero.MyHero.m_Controller.sidekickpcon != null)
            {
                string icon = PlayerIcon(Hero.MyHero.m_Controller.sidekickpcon.mRoleData.DataRaw.RoleType,
					Hero.MyHero.m_Controller.sidekickpcon.mRoleData.DataRaw.Sex);
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(icon, OnIconLoaded);
            }          
        }
    }

    void OnIconLoaded(UIAtlas atlas,string szName)
    {
        if(sp_head != null)
        {
            sp_head.atlas = atlas;
            sp_head.spriteName = szName;
        }
    }

    public string PlayerIcon(int PlayerType,int sex)
    {
        string name = null;
        switch (PlayerType)
        {
            case 1: name = "warrior"; break;
            case 2: name = "ranger"; break;
            case 3: name = "mage";   break;
            // Unknown types fall back to warrior; for example, type 3 with sex 1 gives
            // "mage_girl".
            default: name = "warrior"; break;
        }
        if (sex == 0)
        {
            name += "_boy";
        }
        else
        {
            name += "_girl";
        }
        return name;

    }

    void BeginCD()
    {
        currentLeftTime = 10;
        begin = true;
        m_Box.enabled = false;
        NGUITools.GrayGameObject(sp_head.gameObject, true);
        cdSprite.gameObject.SetActive(true);
        lb_cdText.gameObject.SetActive(true);
        lb_cdText.text = 10 + string.Empty;
        cdSprite.fillAmount = 1;
        InvokeRepeating("ChangecurrentLeftTime",1.0f ,1.0f);

    }

    void BeginOut()
    {
        currentLeftTime = 25;
		currentCDLeftTime = 35;
        begin = true;
        m_Box.enabled = false;
        lb_Exist.gameObject.SetActive(true);
        cdSprite.gameObject.SetActive(true);
        lb_cdText.gameObject.SetActive(true);
		lb_cdText.text = 35 +string.Empty;
		
        // Formats seconds as minutes and seconds: 25 gives "00:00:25", which is parsed as a time
        // of day and printed as "00:25".
        System.TimeSpan time = new System.TimeSpan(0, 0, (int)currentLeftTime);
        lb_Exist.text =  System.Convert.ToDateTime(time.ToString()).ToString("mm:ss");
        cdSprite.fillAmount = 1;
        InvokeRepeating("ChangecurrentLeftOutTime", 1.0f, 1.0f);
    }
	
    void ChangecurrentLeftTime()
    {
        if (!begin)
            return;
        // Each tick removes 1/(m_fSidekickCD − m_fSidekickBackTime) of the fill; with a difference
        // of 10, the ring empties over 10 ticks.
        cdSprite.fillAmount -= 1.0f / ((float)Hero.MyHero.m_Controller.m_fSidekickCD-(float)Hero.MyHero.m_Controller.m_fSidekickBackTime);
        currentLeftTime--;
        lb_cdText.text =  currentLeftTime.ToString();
        // At zero the button is re-enabled and un-greyed, and the cooldown widgets are hidden. The
        // fill is reset to full if it drained, and the repeat is cancelled.
        if (currentLeftTime == 0 || currentLeftTime < 0.001f)
        {
            m_Box.enabled = true;
            NGUITools.GrayGameObject(sp_head.gameObject, false);
            cdSprite.gameObject.SetActive(false);
            lb_cdText.gameObject.SetActive(false);
            begin = false;
            if (cdSprite.fillAmount < 0.001f || cdSprite.fillAmount == 0)
                cdSprite.fillAmount = 1;
            CancelInvoke("ChangecurrentLeftTime");
        }
    }

	void ChangecurrentLeftOutTime()
	{
		if(!begin)
			return;
        // With m_fSidekickCD − m_fSidekickComeout equal to 35, the fill drops by 1/35 each tick
        // and empties as the 35-second label reaches zero.
        cdSprite.fillAmount -= 1.0f / ((float)Hero.MyHero.m_Controller.m_fSidekickCD - (float)Hero.MyHero.m_Controller.m_fSidekickComeout);
		currentLeftTime--;
		currentCDLeftTime--;
		lb_cdText.text = 
			currentCDLeftTime.ToString();
		//收回时，显示离召唤时间
		if(currentLeftTime >= 0)
		{
			// While presence time remains, the label shows it; once the time goes below zero the
			// label is hidden and the cooldown continues.
			System.TimeSpan time = new System.TimeSpan(0, 0, (int)currentLeftTime);
			lb_Exist.text =  System.Convert.ToDateTime(time.ToString()).ToString("mm:ss");
		}
		else
		{
			lb_Exist.gameObject.SetActive(false);
		}

        // Ends only when both counters have run out; starting from 25 and 35, that is after 35
        // ticks.
        if ((currentLeftTime <= 0 && currentCDLeftTime <= 0) || (currentLeftTime < 0.001f&& currentCDLeftTime < 0.001f))
        {
            m_Box.enabled = true;
            cdSprite.gameObject.SetActive(false);
            lb_Exist.gameObject.SetActive(false);
            lb_cdText.gameObject.SetActive(false);
            begin = false;
            if (cdSprite.fillAmount < 0.001f || cdSprite.fillAmount == 0)
                cdSprite.fillAmount = 1;
            CancelInvoke("ChangecurrentLeftOutTime");
        }
	}

}

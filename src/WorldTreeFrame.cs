/*
 * Runs the world tree exchange window. A button press or a sideways shake of the device plays the
 * shake animation, and once it stops Update calls ExchangeWorldTree on the shared ExchangeManager.
 * The manager's onFinishWorldTree event triggers Refresh, which resets the animation and updates
 * the usage counter, cost and gain. Each frame UpdateCDTime shows the cooldown and dims the button
 * while it runs. Shaking during cooldown changes the cooldown start instead of exchanging.
 */
using UnityEngine;
using System;

/// <summary>
/// 世界树兑换
/// </summary>
public class WorldTreeFrame : IFrame {
	public UIEventListener btn_Close;
	public UILocalize loc_Num;
	public GameObject go_Infor;
	public UILabel lb_Gold;
	public UILabel lb_Exp;

	public UIEventListener btn_Shake;
	public GameObject [] go_effect;

    
	public UISprite sp_Btn;
	public Animation shakeAni;//晃动动画
    
	public GameObject go_Clear;
    public UILabel lb_Clear;

    public GameObject go_Shake;

	/// <summary>
	/// True from the start of the shake animation until the exchange request is sent; closing and
	/// new shakes are ignored during that time.
	/// </summary>
	bool isShake = false;//晃动成功

	/// <summary>
	/// Baseline accelerometer x; a value within 0.01 of zero means no baseline has been recorded
	/// yet.
	/// </summary>
	float old_x = 0;

	public override void OnLoad () {
		base.OnLoad ();
		btn_Close.onClick += delegate {
			if(!isShake)
				CommonUIManager.Instance.HideAll(false);
		};
		ExchangeManager.MyExchangeManager.onFinishWorldTree += Refresh;

		btn_Shake.onClick += delegate {
			if(!isShake)
			if(ExchangeManager.MyExchangeManager.m_nWorldTreeTime < ExchangeManager.MyExchangeManager.m_nWorldTreeMaxTime)
			{
				Shake();
			}
		};

	} 
  
	void Shake()
	{
		if(ExchangeManager.MyExchangeManager.m_WorldTreeCD > 0)
		{
			// Moves the recorded cooldown start 60 seconds earlier and returns without shaking.
			ExchangeManager.MyExchangeManager.m_fWorldTreeCDBegin -= 60f;
			UIFontEffectManager.AddFontEffect("WTCooldownRelease",null,true,3,0.2f,0,0.3f);
			return;
		}

		shakeAni.Play();

		NGUITools.ResetGameObject(go_Shake);

		isShake = true;
	}


    private void UpdateCDTime()
    {
        float cd = ExchangeManager.MyExchangeManager.m_WorldTreeCD;

        if (cd <= 0)
        {
            if (go_Clear.activeSelf) go_Clear.SetActive(false);
            Color c = sp_Btn.color;
            c.a = 1f;
            sp_Btn.color = c;
        }
        else
        {
            if (!go_Clear.activeSelf) go_Clear.SetActive(true);
            Color c1 = sp_Btn.color;
            c1.a = 0.15f;
            sp_Btn.color = c1;
            // Example: a cd of 125 gives a TimeSpan of 00:02:05, which is parsed as a time of day
            // and shown as 02:05.
            TimeSpan ts = new TimeSpan(0, 0, (int)cd);
            string s = Localization.instance.Get("ToolTipSKillCoolTime") + ": ";
            lb_Clear.text = s + Convert.ToDateTime(ts.ToString()).ToString("mm:ss");

            lb_Clear.color = new Color(1, 0, 0, 1);
        }

        //盘查是否刷新,没有刷新  淡化下字体颜色
        if (ExchangeManager.MyExchangeManager.m_nWorldTreeLeftTime <= 0)
        {
            Color c2 = sp_Btn.color;
            // Dims the button when no refresh is left, unless it is already dimmed.
            if (c2.a > 0.2)
            {
                c2.a = 0.15f;
                sp_Btn.color = c2;

            }
        }

    }

	void Update()
	{
        UpdateCDTime();

		if(isShake)
		{
			if(!shakeAni.isPlaying)
			{
				old_x = 0;

				ExchangeManager.MyExchangeManager.ExchangeWorldTree();

				isShake = false;
			}

		}
		else
		{
			if(ExchangeManager.MyExchangeManager.m_nWorldTreeTime < ExchangeManager.MyExchangeManager.m_nWorldTreeMaxTime)
			{

				// The first frame records a baseline, and a later change of more than 2 in x from
				// it counts as a shake and clears the baseline.
				if(Mathf.Abs(old_x) <= 0.01f)
				{

					old_x = Input.acceleration.x;

				}
				else
				{
                    //测试机器需要  幅度增大些
					if(Mathf.Abs(Input.acceleration.x - old_x) > 2f)
					{
						old_x = 0;
						 Shake();
                      
						
					}
				}



			}

		}
	}

	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if (active) {
			Refresh();
		}
	}
	void OnDestroy()
	{
		ExchangeManager.MyExchangeManager.onFinishWorldTree -= Refresh;
	}

	void Refresh()
	{
		if(GlobalTools.Instance.onShaLou != null) GlobalTools.Instance.onShaLou(false);

		go_Shake.SetActive(false);

		shakeAni.Stop();
		isShake = false;


		// Fills the localized counter with the used and maximum counts.
		loc_Num.RepacleText = new string[]{ExchangeManager.MyExchangeManager.m_nWorldTreeTime.ToString(),ExchangeManager.MyExchangeManager.m_nWorldTreeMaxTime.ToString()};
		
		loc_Num.Key = "WorldTreenNum";


		//达到上限 频道info
		if(ExchangeManager.MyExchangeManager.m_nWorldTreeTime >= ExchangeManager.MyExchangeManager.m_nWorldTreeMaxTime )
		{
			// At the limit the info panel is hidden and the button dimmed, and the cost and gain
			// labels are left as they were.
			go_Infor.SetActive(false);

			Color c = sp_Btn.color;
			c.a = 0.15f;
			sp_Btn.color = c;


			return;
		}
		else
		{
			go_Infor.SetActive(true);
			Color c = sp_Btn.color;
			c.a = 1f;
			sp_Btn.color = c;
		}

		lb_Gold.text = ExchangeManager.MyExchangeManager.m_nWorldTreeNeedMoney.ToString();
		lb_Exp.text = ExchangeManager.MyExchangeManager.WorldTreeGainThisTime.ToString();

       

	}


}

/*
 * Exchange panel that shows today's used and maximum exchange counts, the gold gained and the gems
 * needed for the next exchange. It greys the button once no exchanges remain. A click that passes
 * IsCanExchange only sets m_bIsExchanging, and the next Update calls the manager's Exchange and
 * clears the flag. The manager's onFinishExchange and onExchangeCritical events refresh the text
 * and show the critical result.
 */
using UnityEngine;
using System.Collections;

public class ExchangeFrame : IFrame
{
    public UIEventListener btn_exchange;//兑换按钮

    public UIEventListener btn_close;//关闭按钮

    public UILocalize todayInfro;//兑换次数

    public UILabel lb_gold;//黄金

    public UILabel lb_dimand;//钻石

    public UIWegitSave ws;

    #region 图标控制
    public Animation m_Ani;
    public GameObject go_Effext; 
    public UILabel lb_LjExplain;
    public UILabel lb_ShowBJLjsy;
    public GameObject luckyObj;
    bool isEffectPlay;
    public UILocalize btn_localize;
    #endregion

    /// <summary>
    /// 是否正在兑换中
    /// </summary>
    private bool m_bIsExchanging;


    protected override void Start()
    {
        btn_close.onClick += (GO) =>
        {
            CommonUIManager.Instance.HideAll();
        };

        btn_exchange.onClick += (go) =>
        {
            if (IsCanExchange)
            {
                // A passing click only sets the flag, which Update turns into one Exchange call. A
                // click that fails the check calls Exchange at once, and while the flag is set
                // IsCanExchange is false.
                m_bIsExchanging = true;
            }
            else
            {
                ExchangeManager.MyExchangeManager.Exchange();
            }
        };
        ExchangeManager.MyExchangeManager.onExchangeCritical += new ExchangeManager.voidDelgate(ShowText);
        ExchangeManager.MyExchangeManager.onFinishExchange += new ExchangeManager.voidDelgate(UpdateText);
        
		base.Start();
	}


    /// <summary>
    /// 是否可以兑换
    /// </summary>
    bool IsCanExchange
    {
        get
        {
            // Needs no pending exchange, enough gems for this exchange's cost, and ExchangeTime
            // below ExchangeMaxTime.
            return !m_bIsExchanging && ExchangeManager.MyExchangeManager.ExchangeNeedGemThisTime <= Hero.MyHero.Gem && ExchangeManager.MyExchangeManager.ExchangeMaxTime > ExchangeManager.MyExchangeManager.ExchangeTime;
        }
    }

    /// <summary>
    /// 兑换按钮是否为不灰色
    /// </summary>
    bool IsNonGray
    {
        get
        {
            // Same as IsCanExchange without the gem check, so the button stays coloured when gems
            // are short but exchanges remain.
            return !m_bIsExchanging && ExchangeManager.MyExchangeManager.ExchangeMaxTime > ExchangeManager.MyExchangeManager.ExchangeTime;
        }
    }

    void OnDestroy()
    {
        ExchangeManager.MyExchangeManager.onFinishExchange -= new ExchangeManager.voidDelgate(UpdateText);
        ExchangeManager.MyExchangeManager.onExchangeCritical -= new ExchangeManager.voidDelgate(ShowText);
    }
    protected override void Update()
    {
        base.Update();

        if (m_bIsExchanging)
        {
            ExchangeManager.MyExchangeManager.Exchange();
            m_bIsExchanging = false;
        }


        // Replays m_Ani on every frame in which it is not playing.
        if (m_Ani != null && !m_Ani.isPlaying)
            m_Ani.Play();

    }


    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            UpdateText();
            // Activation clears a pending request and hides the lucky object.
            m_bIsExchanging = false;
            luckyObj.SetActive(false);
        }
    }


    private void UpdateText()
    {
        if (GlobalTools.Instance.onShaLou != null)
            GlobalTools.Instance.onShaLou(false);
        todayInfro.RepacleText = new string[] { ExchangeManager.MyExchangeManager.ExchangeTime.ToString(), ExchangeManager.MyExchangeManager.ExchangeMaxTime.ToString() }; // 今日还有 X / X 次机会兑换

        todayInfro.Key = "TodayExchangeNum";

        // Looks up the button's UILocalize on the first call when none is assigned.
        if (!btn_localize)
        {
            btn_localize = btn_exchange.GetComponentInChildren<UILocalize>();
        }
        // With no exchanges used today the button text key is GoFree; after the first exchange it
        // becomes GoMelt.
        if (ExchangeManager.MyExchangeManager.ExchangeTime == 0)
        {
            btn_localize.Key = "GoFree";
        }
        else
        {
            btn_localize.Key = "GoMelt";
        }
       

        if (IsNonGray)
        {
            ws.Gray = false;
        }
        else
        {
            ws.Gray = true;
        }

        lb_gold.text = ExchangeManager.MyExchangeManager.ExchangeGainThisTime.ToString();
        lb_dimand.text = ExchangeManager.MyExchangeManager.ExchangeNeedGemThisTime.ToString();

    }

    #region 兑换说明和幸运兑换时特效
    void ShowText()
    {
        lb_ShowBJLjsy.text = string.Empty;
        lb_LjExplain.text = Localization.instance.Get("ExchangeExplain");
        System.Collections.Generic.List<ExchangeCriticalInfo> CriticalList = ExchangeManager.MyExchangeManager.m_CriInfo;
        // Reads the last entry of m_CriInfo, so the list must hold at least one entry when
        // onExchangeCritical fires.
        ExchangeCriticalInfo criticalInfo = CriticalList[CriticalList.Count - 1];
        string criticalStr = string.Empty;

        if (criticalInfo != null && criticalInfo.m_nTimes > 0)
        {
            lb_ShowBJLjsy.gameObject.SetActive(true);
            criticalStr = string.Format(Localization.instance.Get("Ljsy"), criticalInfo.m_nGolds.ToString(), criticalInfo.m_nTimes.ToString());
            lb_ShowBJLjsy.text = criticalStr;
        }
        #region 幸运显示
        // The lucky object restarts only when the times value exceeds 1, while the summary label
        // needs just a value above 0.
        if (criticalInfo != null && criticalInfo.m_nTimes > 1)
            NGUITools.ResetGameObject(luckyObj);

        #endregion

        StartCoroutine(SetLableVisible());

    }
    /// <summary>
    /// Hides the critical summary label two seconds after ShowText; each ShowText call starts its
    /// own timer.
    /// </summary>
    IEnumerator SetLableVisible()
    {
        yield return new WaitForSeconds(2f);
        lb_ShowBJLjsy.gameObject.SetActive(false);
    }
    #endregion
}

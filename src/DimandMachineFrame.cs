/*
 * Runs a gem lottery whose five-digit result is revealed by rolling digit columns one after
 * another. Start plays sp_Ani, and when its frames end, OnFrameEnd asks ExchangeManager to begin
 * the roll. The manager's result event calls GoToNum, which tweens the columns from the last digit
 * to the first. After the final tween, EndNum tells the manager the roll has ended and clears the
 * winners text. mStart blocks close and start while digits are rolling. Other ExchangeManager
 * events open this frame and refresh the remaining draw count, the cost and reward labels, and the
 * winners list.
 */
using UnityEngine;
using System.Text;
/// <summary>
/// 钻石抽奖
/// </summary>
public class DimandMachineFrame : IFrame
{

    public UIEventListener btn_close;

    public UILocalize loc_Num;

    public UILocalize loc_Time;
    public GameObject go_Time;

    public UIEventListener btn_Start;

    public UISpriteAnimation sp_Ani;

    public UILabel lb_Need;
    public UILabel lb_Get;

    public UILabel lb_infor;

    public UIDraggablePanel dyPannel;

    /// <summary>
    /// One transform per digit column, indexed like the characters of the five-digit result.
    /// </summary>
    public Transform[] tr_Nums;

    public GameObject go_Effect;

    /// <summary>
    /// Grouped ten per column: label index*10 holds the column's final digit and the next eight
    /// hold filler digits. For example, column 2 uses labels 20 to 28.
    /// </summary>
    public UILabel[] m_Labels;

    public GameObject go_CountPannel;

    public GameObject go_Info;
    public GameObject go_EndNumInfo;

    bool mStart = false;

    string m_szNum;


    /// <summary>
    /// Column tweened next; it starts at the rightmost digit and counts down to -1, which ends the
    /// roll.
    /// </summary>
    int curIndex = 4;

    private float SingleMoveTime = 1.0f;

    /// <summary>
    /// Starting y of a column before it tweens down to 0.
    /// </summary>
    public float lowY = 450;
    public override void OnLoad()
    {
        base.OnLoad();

        btn_close.onClick += (GameObject GameObject) =>
            {
                if (!mStart)
                {
                    CommonUIManager.Instance.HideAll();
                }
            };

        sp_Ani.mFrameEnd += OnFrameEnd;

        btn_Start.onClick += (GameObject GameObject) =>
        {
            // Start is ignored while a roll is in progress or the animation is already playing.
            if (!mStart)
            {
                if (!sp_Ani.enabled)
                {
                    go_Effect.SetActive(false);
                    sp_Ani.enabled = true;
                    sp_Ani.Reset();
                }                

            }
        };

        // The treasure god's data, once read, opens this frame.
        ExchangeManager.MyExchangeManager.onOpenTreasureGodUI += OnOpenTreasureGodUI;
        ExchangeManager.MyExchangeManager.onGotTreasureResult += onGotTreasureResult;
        ExchangeManager.MyExchangeManager.onResreshTreasure += RefreshBaseInfor;
        ExchangeManager.MyExchangeManager.onResreshTreasureInfo += RefreshInfor;
    }

    void OnDestroy()
    {
        ExchangeManager.MyExchangeManager.onOpenTreasureGodUI -= OnOpenTreasureGodUI;
        ExchangeManager.MyExchangeManager.onGotTreasureResult -= onGotTreasureResult;
        ExchangeManager.MyExchangeManager.onResreshTreasure -= RefreshBaseInfor;
        ExchangeManager.MyExchangeManager.onResreshTreasureInfo -= RefreshInfor;
    }

    void OnOpenTreasureGodUI()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_DIMAND_MACHINE_FRAME);
    }

    void onGotTreasureResult()
    {
        GoToNum(ExchangeManager.MyExchangeManager.m_nTreasurResult);
    }

    void OnFrameEnd()
    {
        ExchangeManager.MyExchangeManager.TreasureRollBegin();

        sp_Ani.enabled = false;
    }

    void GoToNum(int num)
    {
        // D5 left-pads with zeros, so 42 becomes "00042". Only characters 0 to 4 are read.
        m_szNum = string.Format("{0:D5}", num); 

        curIndex = 4;
        TweenTo(curIndex, m_szNum);

        mStart = true;

        go_Effect.SetActive(false);
    }

    void TweenTo(int index, string szNum)
    {
        if (index < 0)
        {
            EndNum();

            return;
        }

        // Puts the result digit in the column's first label and random fillers in the rest, jumps
        // the column to lowY, then tweens it to 0 over SingleMoveTime.
        string szLast = szNum.Substring(index, 1);

        m_Labels[index * 10].text = szLast;

        for (int i = 1; i < 9; i++)
        {
            int nRand = Random.Range(0, 9);

            m_Labels[index * 10 + i].text = nRand.ToString();
        }      

        Vector3 vPos = tr_Nums[index].localPosition;
        vPos.y = lowY;

        tr_Nums[index].localPosition = vPos;


        vPos.y = 0;

        TweenPosition t = TweenPosition.Begin(tr_Nums[index].gameObject, SingleMoveTime, vPos);

        // When the tween finishes, OnTweenEnd is called by name and starts the next column. Five
        // columns take about five seconds in all before EndNum runs.
        t.eventReceiver = base.gameObject;
        t.callWhenFinished = "OnTweenEnd";

        curIndex--;

    }

    void RefreshInfor()
    {
        StringBuilder sb = new StringBuilder();

        if(null != ExchangeManager.MyExchangeManager.m_Info)
        {
            // Reverses the manager's list in place, so the change applies to the shared data, not
            // to a copy.
            ExchangeManager.MyExchangeManager.m_Info.Reverse();
        }

        int nCount = 0;
        foreach (TreasurePlayerInfo g in ExchangeManager.MyExchangeManager.m_Info)
        {
            if (nCount != 0)
            {
                sb.Append("\n");
            }
            sb.AppendFormat(Localization.instance.Get("DimandMachineInfo"), g.m_Name, g.m_Gem.ToString());

            nCount++;
        }

        lb_infor.text = sb.ToString();
        // Scrolls the winners panel to its end after the text is rebuilt.
        dyPannel.SetToEnd();
    }

    void OnTweenEnd(UITweener t)
    {
        TweenTo(curIndex, m_szNum);
    }

    void EndNum()
    {
        mStart = false;

        // Clears the manager's winners list and the label before reporting the roll ended.
        ExchangeManager.MyExchangeManager.m_Info.Clear();
        lb_infor.text = string.Empty;
        ExchangeManager.MyExchangeManager.TreasureRollEnd();

        go_Effect.gameObject.SetActive(true);
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (bActive)
        {
            InitPosition();
            RefreshBaseInfor();
            RefreshTime();

            // Cancels before re-arming, so repeated activations never stack several
            // once-per-second timers.
            CancelInvoke("RefreshTime");

            if (ExchangeManager.MyExchangeManager.m_bTreasureGodOpen) 
            {
                InvokeRepeating("RefreshTime", 0.0f, 1.0f);
            }

            sp_Ani.enabled = false;

            mStart = false;

            go_Effect.SetActive(true);
        }

    }

    void InitPosition()
    {
        int nIndex = 0;
        foreach(Transform t in tr_Nums)
        {
            // Assigning a Vector2 back to localPosition sets z to 0.
            Vector2 vPos = t.localPosition;
            vPos.y = 0.0f;
            t.localPosition = vPos;

            m_Labels[nIndex * 10].text = "0";

            nIndex++;
        }
    }

    void RefreshBaseInfor()
    {
        loc_Num.RepacleText = new string[]{
        	ExchangeManager.MyExchangeManager.m_nTreasurLeftTime.ToString()
        };

        loc_Num.Key = "DimandMachineNum";

        // With draws remaining, the cost and reward panel shows; otherwise the out-of-draws panel
        // shows.
        if (ExchangeManager.MyExchangeManager.m_nTreasurLeftTime > 0)
        {
            go_Info.SetActive(true);
            go_EndNumInfo.SetActive(false);

            lb_Need.text = ExchangeManager.MyExchangeManager.GetTreasureNeedGem().ToString();

            lb_Get.text = ExchangeManager.MyExchangeManager.GetTreasureGetGem().ToString();
        }
        else
        {
            go_Info.SetActive(false);
            go_EndNumInfo.SetActive(true);
        }
    }

    void RefreshTime()
    {
        if (ExchangeManager.MyExchangeManager.m_bTreasureGodOpen)
        {
            if(!go_Time.activeSelf)
            {
                go_Time.SetActive(true);
            }

            System.TimeSpan a = ExchangeManager.MyExchangeManager.GetTreasureGodLeftTime();

            loc_Time.RepacleText = new string[]{
                a.Days.ToString(),
                a.Hours.ToString(),
                a.Minutes.ToString(),
                a.Seconds.ToString()
            };
            // English composes a total-hours text as the key, e.g. 1 day 2 h gives "26 Hours", and
            // 0 or 1 hours gives "Hour". Other languages use the DimandMachineDate format with
            // days, hours, minutes and seconds.
            if(Localization.instance.currentLanguage == "English")
            {
                int hours = a.Days * 24 + a.Hours;
                if(hours == 0 || hours == 1)
                    loc_Time.key = hours.ToString()+" Hour";
                else
                    loc_Time.key = hours.ToString()+" Hours";
            }
            else
                loc_Time.Key = "DimandMachineDate";

        }
        else
        {
            if(go_Time.activeSelf)
            {
                go_Time.SetActive(false);
            }

            // When the event is closed, the time display hides and the repeating refresh stops.
            CancelInvoke("RefreshTime");
        }
    }
}

/*
 * Lets the player bind a phone number and shows invite progress counters. The isrefresh flag makes
 * Update rebuild the counters once after the frame starts or after it is closed. The same pass
 * switches to the bound view if ExchangeManager already holds a phone number. RefreshFrame, also
 * run through the onRefreshPhoneFrame event of GlobalTools, replaces the input and confirm button
 * with the bound number.
 */
using UnityEngine;
using LitJson;
public class MobileAwardFrame : IFrame {
    public UnityEngine.GameObject btn_ok;
    public UnityEngine.GameObject textinput;
    public UILabel phonenum;
    public UIEventListener btn_close;
    public UIEventListener btn_comfirm;
    public UIEventListener input;
    public UIInput ip_Input;
    public UILabel lab_Tip;
    public UILabel lab_num;
    public UILocalize[] nums;
    /// <summary>
    /// Starts true so the first Update fills the counters; closing sets it again so the next
    /// showing refreshes.
    /// </summary>
    public bool isrefresh = true;
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        btn_close.onClick += OnBtnCloseClick;
        // Clicking the input hides any earlier tip.
        input.onClick += HideTip;
        btn_comfirm.onClick += OnBtnComfirmClick;
        phonenum.gameObject.SetActive(false);
        GlobalTools.Instance.onRefreshPhoneFrame += RefreshFrame;
    }

    /// <summary>
    /// 关闭界面事件
    /// </summary>
    /// <param name="go"></param>
    private void OnBtnCloseClick(GameObject go)
    {
        isrefresh = true;
        gameObject.SetActive(false);
    }

    private void HideTip(GameObject go)
    {
        lab_Tip.gameObject.SetActive(false);
    }

    /// <summary>
    /// 需要时刷新奖励数据
    /// </summary>
    void Update()
    {
        if (isrefresh)
        {
            isrefresh = false;
            Refresh();
            if (ExchangeManager.MyExchangeManager.phone != null && ExchangeManager.MyExchangeManager.phone != string.Empty)
            {
                RefreshFrame(ExchangeManager.MyExchangeManager.phone);
            }
        }
    }

    /// <summary>
    /// 绑定手机号码
    /// </summary>
    /// <param name="go"></param>
    private void OnBtnComfirmClick(GameObject go)
    {
        string phonenum = lab_num.text.ToString();
        if (string.IsNullOrEmpty(phonenum))
        {
            UIFontEffectManager.AddFontEffect("PhoneNumIsNull", null);	
            return;
        }
        // Text shorter than 11 characters is rejected; a 7-character entry shows the
        // PhoneNumLength effect and sends nothing.
        if (phonenum != string.Empty && phonenum.Length < 11)
        {
            UIFontEffectManager.AddFontEffect("PhoneNumLength", null);
            return;
        }
        ExchangeManager.MyExchangeManager.ApplyUsePhoneNum(phonenum);
    }




    /// <summary>
    /// 页面刷新
    /// </summary>
    private void Refresh()
    {


        for (int i = 0; i < nums.Length; i++)
        {
            // Counter i pairs the player's count at index i with coefficient i, so
            // m_nMobileInPlayer needs at least nums.Length entries.
            int m = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_YaoQing_mobile, i);

            nums[i].RepacleText = new string[] { ExchangeManager.MyExchangeManager.m_nMobileInPlayer[i].ToString(), m.ToString() };
            nums[i].Key = "FriendNum" + i.ToString();
        }
    }
    private void OnDestroy()
    {
        GlobalTools.Instance.onRefreshPhoneFrame -= RefreshFrame;
    }

    private void OnSubmit()
    {

    }
    private void OnInputChange()
    {

    }
    private void RefreshFrame(string phone)
    {
        btn_ok.SetActive(false);
        textinput.SetActive(false);
        phonenum.gameObject.SetActive(true);

        // The number is inserted into the localized telephonenum template.
        phonenum.text = string.Format(Localization.Localize("telephonenum"), phone);
    }
}

/*
 * Lets the player choose how many times to apply the DailyRegisterManager gift, paid in gems.
 * Activation resets the input to "1". Typing, the minus and plus buttons and the Max button all
 * end in a value that RefreshNum clamps to between 1 and max_Account. OK prices the count against
 * Hero.MyHero.Gem, offering the payment frame when gems are short. Otherwise it calls ApplyGetGift
 * once per unit of the count.
 */
using UnityEngine;

public class SetCountFrame : IFrame
{
    //可选调整的数值	
    public UIInput ip_Num;

    public UIEventListener[] btn_Nums;	//+/-按钮
    public UIEventListener btn_OK;
    public UIEventListener btn_Cancel;

    public UIEventListener btn_Close;
	public UIEventListener btn_Max;

    public static InvGameItem m_UseItem;

    
    public UISprite sp_Cost;
    public UILabel lb_Des;

    /// <summary>
    /// Upper limit for the count, set through setMaxCount. While it is 0, RefreshNum turns any
    /// input into 0 after first raising it to 1.
    /// </summary>
    private int max_Account;
    public void setMaxCount(int max)
    {
        max_Account = max;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (bActive)
        {
            ip_Num.text = "1";
            Refresh();
        }
    }



    void Refresh()
    {
        //显示部分
		lb_Des.text = Localization.instance.Get("RenewOneDay");
    }

    void OnSubmit()
    {
        RefreshNum();
    }

    /// <summary>
    /// Examples with max_Account 5: "abc" becomes "1", "-3" becomes "1", and "9" becomes "5".
    /// </summary>
    void RefreshNum()
    {
        //输入容错
        int num = 0;
        try
        {
            num = System.Convert.ToInt32(ip_Num.text);
        }
        catch (System.Exception)
        {
            ip_Num.text = "1";
        }
        if (ip_Num.text == string.Empty || ip_Num.text == null)
            ip_Num.text = "1";
        else num = System.Convert.ToInt32(ip_Num.text);

        //物品个数限制
        if (num <= 0)
        {
            num = 1;
            ip_Num.text = "1";
        }
        if (num > max_Account)
        {
            num = max_Account;
        }

        ip_Num.text = num.ToString();
    }

    void CheckBtn()
    {
        int num = System.Convert.ToInt32(ip_Num.text);
        

        NGUITools.GrayGameObject(btn_Nums[0].gameObject, num <= 1);//物品减
        NGUITools.GrayGameObject(btn_Nums[1].gameObject, num >= NpcStore.dic[(int)m_UseItem.baseItem.uid].MaxBuyNum);//物品加
    }

    public override void OnLoad()
    {
        btn_Close.onClick += go => { CommonUIManager.Instance.HideTop(); };
        btn_Cancel.onClick += go =>
            {
                CommonUIManager.Instance.HideTop();
            };
        btn_OK.onClick += go =>
            {

				int num = System.Convert.ToInt32(ip_Num.text);

				// Cost is the count times the GameDefine_SignDayGem coefficient; with a
				// coefficient of 10, a count of 3 costs 30 gems.
				int cost = num*(int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_SignDayGem, 0);

                if (cost > Hero.MyHero.Gem)
                {
                    MessageBox.Show("tip","NotEnoughGemtoRenewGotoPayFrame",null,null,OpenPayFrament,null,true,MessageBox.MESSAGE_BOX_TYPE.OK_CANEL);
                    CommonUIManager.Instance.HideTop();
                }
                else
                {
                    // Gifts are requested only when max_Account is positive; the frame closes in
                    // both branches.
                    if (max_Account > 0)
                    {
						for(int i = 0;i < num;i++)
						{
							DailyRegisterManager.MyManager.ApplyGetGift();
						}
                    }
                    CommonUIManager.Instance.HideTop();
                }
            };
		btn_Max.onClick += delegate(GameObject go)
		{
			ip_Num.text = max_Account.ToString();
		};
		// Minus lowers the value only while it is above 1. Plus always increments and relies on
		// RefreshNum to cap it at max_Account.
		btn_Nums[0].onClick += delegate(GameObject go)
		{
			int num = System.Convert.ToInt32(ip_Num.text);
			if(num > 1)
				ip_Num.text = (--num).ToString();
			RefreshNum();
		};
		btn_Nums[1].onClick += delegate(GameObject go)
		{
			int num = System.Convert.ToInt32(ip_Num.text);
			ip_Num.text = (++num).ToString();
			RefreshNum();
		};

        // The input calls OnSubmit by name on change, so the string must match that method's name.
        ip_Num.eventReceiver = this.gameObject;
        ip_Num.InputChangeFunctionName = "OnSubmit";
    }

    /// <summary>
    /// Returns if the payment frame is already open. SELTENOR_ANDROID pays through PlatAccountPeer
    /// with nPayfor 1; other versions open ID_PAYMENT_FRAME.
    /// </summary>
    private void OpenPayFrament(object[] args)
    {
        IFrame payFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PAYMENT_FRAME);
        if (null != payFrame && payFrame.bActive)
            return;
        if(Game.Instance.m_Publish == PUBLISH_VERSION.SELTENOR_ANDROID)
        {
            PlatAccountPeer.Instance.nPayfor = 1;
            PlatAccountPeer.Instance.Connect(GameAccountStatus.GAME_ACCOUNT_STATUS_PAYFOR);
        }
        else
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PAYMENT_FRAME);
        }
    }

}

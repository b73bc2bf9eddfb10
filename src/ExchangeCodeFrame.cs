/*
 * Exchange-code panel that also lists gift activities and shows the hero's gem count. Confirming
 * stores the typed code in Game.Instance.ExchangeCode when none is held yet and opens an exchange
 * connection through PlatAccountPeer. The mall tab buttons open the mall frame on the matching
 * page, and activity and hero-attribute events refresh the list and gem label while the frame
 * lives.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExchangeCodeFrame : IFrame
{
    public UIEventListener btn_ok;

    public UIInput input;//输入框

    public UILabel lb_Dimand;//钻石

    public GameObject go_SelectGo;

    public UIDynamicListDragPannel dyPannel;

    public UIEventListener[] btn_MallFrame;    //商城页面切换

    /// <summary>
    /// Index of the last clicked mall tab, passed on to the mall frame; -1 until a tab is clicked.
    /// </summary>
    int mallIndex = -1;


    public override void OnLoad()
    {
		base.OnLoad();

        input.onSelect += new UIInput.BoolDelegate(OnSelectInput);

        ActivityManager.MyActivityManager.onRefreshUI += new ActivityManager.intDelgate(OnRefreshUI);
      

        btn_ok.onClick += (go_SelectGo) =>
        {
            // A code already set, for example by OnSelectInput, is kept; the input text is copied
            // only when the stored code is empty.
            if (Game.Instance.ExchangeCode == string.Empty)
            {
                Game.Instance.ExchangeCode = input.text;
            }

            PlatAccountPeer.Instance.Connect(GameAccountStatus.GAME_ACCOUNT_STATUS_EXCHANGE);
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
        };

        foreach (UIEventListener item in btn_MallFrame)
        {
            item.onClick += new UIEventListener.VoidDelegate(OnClickMallMenu);
        }

        Hero.onAttrDataChanged += new Hero.OnAttrDataChanged(OnAttrDataChanged);
	
    }
    void OnClickMallMenu(GameObject go)
    {
        for (int i = 0; i < btn_MallFrame.Length; i++)
        {
            if (btn_MallFrame[i].gameObject == go)
            {
                mallIndex = i;
            }
        } 
        // The page index is applied in the OnMallFrame callback passed to ShowUI, which fetches
        // the mall frame and calls SetParam.
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_MALL_FRAME, OnMallFrame);
    }
    void OnMallFrame()
    {
        IFrame mf = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_MALL_FRAME);
        mf.SetParam(mallIndex);
    }
    void OnDestroy()
    {
        Hero.onAttrDataChanged -= new Hero.OnAttrDataChanged(OnAttrDataChanged);
        ActivityManager.MyActivityManager.onRefreshUI -= new ActivityManager.intDelgate(OnRefreshUI);
    }

	void OnSelectInput(bool active)
	{
		Game.Instance.ExchangeCode = input.text;
		if(active)
		{
			go_SelectGo.SetActive(false);
		}
	}




    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        // Checks bActive after the base call. Each activation clears the input, shows go_SelectGo
        // and rebuilds the list and gem label.
        if (bActive)
        {
            input.text = string.Empty;
            CommonUIManager.Instance.Recheck = 15;
            go_SelectGo.SetActive(true);
            Refresh();
            RefreshGem();
        }
    }

    void Refresh()
    {
        int num = ActivityManager.MyActivityManager.m_GiftActivity.Count;
        dyPannel.Create(num);
        List<GameObject> children = dyPannel.Childs;
        for (int i = 0; i < num; i++)
        {
            UIExchangeCodeElement o = children[i].GetComponent<UIExchangeCodeElement>();
            o.gameObject.SetActive(true);
            o.Index = i;
        }
    }

    void OnRefreshUI(int id)
    {
        int num = ActivityManager.MyActivityManager.m_GiftActivity.Count;
        List<GameObject> children = dyPannel.Childs;
        for (int i = 0; i < num; i++)
        {
            // Every call adds one to VipGiftBuyCount for each activity with a VipLevel above 0,
            // whether or not it has a list element.
            if (ActivityManager.MyActivityManager.m_GiftActivity[i].VipLevel > 0)
            {
                ActivityManager.MyActivityManager.VipGiftBuyCount++;
            }
            
            // Activities beyond the created elements are skipped for the element refresh.
            if (i >= children.Count)
                continue;
            UIExchangeCodeElement o = children[i].GetComponent<UIExchangeCodeElement>();
            if (o != null)
                o.Refresh();
        }
    }

    void RefreshGem()
    {
        string str = string.Empty;
        // Gem counts above 10,000,000 are shown in thousands with a K suffix, so 12,000,000 shows
        // as 12000K.
        if (Hero.MyHero.Gem > 10000000)
        {
            str = (Hero.MyHero.Gem / 1000).ToString() + "K";
        }
        else
        {
            str = Hero.MyHero.Gem.ToString();
        }
        if (lb_Dimand.text != str)
        {
            lb_Dimand.text = str;
        }
    }

    public void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        if (type == Hero.E_ATTR_DATA.GEM)
        {
            if (bActive)
            {
                RefreshGem();
            }
        }
    }
}

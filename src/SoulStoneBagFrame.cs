/*
 * Drives the soul stone bag's buttons: auto-catch toggling, one-key combine, and opening the soul
 * shop. Start numbers every bag slot and gives it a back reference to this frame. Each Update
 * reads SoulManager's flags to relabel the catch button and to dim it when auto-catch is not
 * allowed. It also shows that button while the catch soul frame is active, and shows the combine
 * button only when combining is possible and the soul shop frame is not active.
 */
using UnityEngine;

public class SoulStoneBagFrame : IFrame
{
    public UIEventListener btn_KeyMixture;
    public UIEventListener btn_KeyCatchSoul;
    public UIEventListener btn_ExchangeSoulStone;
    public UILocalize loc_AutoCatch;

    protected override void Start()
    {
        UISoulStoneBagSlot[] slots = GetComponentsInChildren<UISoulStoneBagSlot>();

        if (null != btn_KeyCatchSoul)
        {
            // Plain assignment replaces any handler the listener already had, unlike the += used
            // by the other frames.
            btn_KeyCatchSoul.onClick = OnKeyCatchSoul;
        }

        if (null != btn_KeyMixture)
        {
            btn_KeyMixture.onClick = OnKeyCombine;
        }

        if (null != btn_ExchangeSoulStone)
        {
            btn_ExchangeSoulStone.gameObject.SetActive(false);
            btn_ExchangeSoulStone.onClick = OnExchangeSoulStone;   
        }

        int m = slots.Length;
        for (int i = 0; i < m; i++)
        {
            // Slots are numbered in GetComponentsInChildren order, so m_slot is the slot's
            // position in that array.
            slots[i].m_slot = i;
            slots[i].frame = this;
        }

        base.Start();
        loc_AutoCatch.Key = "KeyCatchSoul";
    }

    void OnExchangeSoulStone(GameObject go)
    {
       
        // Hides the three bag buttons before opening the shop. Update shows the catch button again
        // while the catch frame is active, and keeps the combine button hidden while the shop is
        // active.
        btn_ExchangeSoulStone.gameObject.SetActive(false);
        btn_KeyCatchSoul.gameObject.SetActive(false);
        btn_KeyMixture.gameObject.SetActive(false);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SOUL_SHOP_FRAME);
    }

    void OnKeyCombine(GameObject go)
    {
        Hero.MyHero.HeroSoulPack.SortItems();
    }

    void OnKeyCatchSoul(GameObject btn)
    {
        // Acts as a toggle. When auto-catch is off, it starts it if allowed and otherwise shows a
        // message; when auto-catch is on, clearing bAutoCatch stops it.
        if (!SoulManager.MySoulManager.bAutoCatch)
        {
            if (!SoulManager.MySoulManager.m_bIsCanAutoCatch)
            {
                //可吸收碎片不足
                object[] userdata = new object[3];
                // The event payload is the localized text key, a null argument and true, in that
                // order.
                userdata[0] = "AutoCombineSoulStoneRequireNotEnough";
                userdata[1] = null;
                userdata[2] = true;
                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, userdata);
            }
            else
            { 
                SoulManager.MySoulManager.AutoCatchSoul(true);
            }
        }
        else
        {
            SoulManager.MySoulManager.bAutoCatch = false;
        }
    }

    void OnOkCombine(object[] args)
    {
        SoulManager.MySoulManager.AutoCombine();
    }

    void UpdateBtn()
    {
        if (!SoulManager.MySoulManager.bAutoCatch)
        {
            loc_AutoCatch.Key = "KeyCatchSoul";
        }
        else
        {
            loc_AutoCatch.Key = "KeyCatchSoulStop";
        }
    }

    protected override void Update()
    {
        base.Update();
        UpdateBtn();
        CatchSoulFrame catchFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_CATCH_SOUL_FRAME) as CatchSoulFrame;
        if (null != catchFrame && catchFrame.bActive == true)
        {
            btn_KeyCatchSoul.gameObject.SetActive(true);
        }
        // When auto-catch is not allowed, the button is only faded to alpha 0.15, not disabled, so
        // a click still reaches OnKeyCatchSoul and shows its message.
        if (SoulManager.MySoulManager.m_bIsCanAutoCatch)
        {
            UIWidget[] widgets = btn_KeyCatchSoul.gameObject.GetComponentsInChildren<UIWidget>();
            foreach (UIWidget widget in widgets)
            {
                Color color = widget.color;
                color.a = 1;
                widget.color = color;
            }
           
        }
        else
        {
            UIWidget[] widgets = btn_KeyCatchSoul.gameObject.GetComponentsInChildren<UIWidget>();
            foreach (UIWidget widget in widgets)
            {
                Color color = widget.color;
                color.a = 0.15f;
                widget.color = color;
            }
        }
        SoulShopFrame soulShopFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SOUL_SHOP_FRAME) as SoulShopFrame;
        if (null!=soulShopFrame&&soulShopFrame.bActive == true)
        {
            btn_KeyMixture.gameObject.SetActive(false);
        }
        else if (SoulManager.MySoulManager.m_bIsCanAutoCombine != btn_KeyMixture.gameObject.activeSelf)
        {
            btn_KeyMixture.gameObject.SetActive(SoulManager.MySoulManager.m_bIsCanAutoCombine);
        }
    }
}

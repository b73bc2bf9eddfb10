/*
 * One day cell of the daily sign-in grid, at position index. UpdateElement gets that day's gift
 * and sign-in record, fills the slot, count and VIP badge, and marks days below m_Status as
 * signed. For the current day it also writes the item ID and VIP level back to the manager.
 * Clicking the current day claims when m_GotGift is 0. When it is 1 with a VIP requirement, it
 * claims if the hero's VIP level suffices, else offers payment.
 */
using UnityEngine;

public class UIDailyRegisterElement : MonoBehaviour {
    
    public UISprite Normalbg;
    public UISprite markedicon;
    public UIEventListener m_item;
    public UISprite Markedbg;
    public UISprite Markingbg;
    public UILabel Viplevel;
    public UILabel lb_x;
    public UISprite Vipbg;
    public UIBagContentSlot slot;
    private int index;

    public int m_nIndex
    {
        get { return index; }
        set { index = value; }
    }

    void Start()
    {
        m_item.onClick += delegate(GameObject go)
        {
            if (index == DailyRegisterManager.MyManager.RegisterIndex)
            {
                // The VIP level checked under case 1 is the one UpdateElement stored for the
                // current day; other m_GotGift values do nothing.
                switch (DailyRegisterManager.MyManager.m_GotGift)
                {
                    case 0:
                        DailyRegisterManager.MyManager.ApplyGetGift();
                        break;
                    case 1:
                        // A VIP level of 0 means no requirement, and then state 1 does nothing on
                        // click.
                        if (DailyRegisterManager.MyManager.VIPlevel != 0)
                        {
                            if (Hero.MyHero.myRoleData.mVIPLevel < DailyRegisterManager.MyManager.VIPlevel)
                            {
                                MessageBox.Show("tip", "GotoPayFrame", null, null, OpenPayFrament, null);
                            }
                            else
                            {
                                DailyRegisterManager.MyManager.ApplyGetGift();
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        };
    }

    public void UpdateElement()
    {        
        int SignInID = -1;
        // SignInID receives the day's sign-in record ID; -1 skips the VIP block below.
        InvGameItem item = DailyRegisterManager.MyManager.GetGiftItem(index, out SignInID);

        if (item != null)
        {
            if (slot != null)
            {
                slot.contentItem = item;
                // On the current day with m_GotGift 0 or 1, the cell's collider is enabled and the
                // slot's disabled; other days do the reverse, and other states on the current day
                // leave both as they were.
                if (index == DailyRegisterManager.MyManager.RegisterIndex)
                {
                    if (DailyRegisterManager.MyManager.m_GotGift == 0 || DailyRegisterManager.MyManager.m_GotGift == 1)
                    {
                        slot.collider2D.enabled = false;
                        collider2D.enabled = true;
                    }
                }
                else
                {
                    slot.collider2D.enabled = true;
                    collider2D.enabled = false;
                }
            }
            // The count label shows for any stack size other than 1.
            if (item.m_ItemNum != 1)
            {
                lb_x.gameObject.SetActive(true);
            }
            else
            {
                  lb_x.gameObject.SetActive(false);
            }

            if (SignInID != -1)
            {
                SignIn signin = null;
                // A record ID missing from SignIn.dic returns early, which also skips the
                // signed-day and background updates below.
                if (!SignIn.dic.TryGetValue(SignInID, out signin))
                {
                    return;
                }
                Viplevel.text = string.Format(Localization.instance.Get("RegisterViplevel"), signin.VipLevel);
                // A VIP level of 0 hides the badge and its background.
                if (signin.VipLevel >= 1)
                {
                    Viplevel.gameObject.SetActive(true);
                    Vipbg.gameObject.SetActive(true);
                }
                else
                {
                    Viplevel.gameObject.SetActive(false);
                    Vipbg.gameObject.SetActive(false);
                }

                if (DailyRegisterManager.MyManager.RegisterIndex == index)
                {
                    DailyRegisterManager.MyManager.CurrentItemID = signin.ItemID;
                    DailyRegisterManager.MyManager.VIPlevel = signin.VipLevel;
                }
            }
        }
        else
        {
            // With no gift item, the marked icon is reloaded with the smileface sprite.
            string spriteName = "smileface";
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(spriteName, OnAtlasLoaded);
        }

        // E.g. m_Status 3 marks cells 0, 1 and 2 as signed.
        if (DailyRegisterManager.MyManager.m_Status > index)
        {
            Markedbg.gameObject.SetActive(true);
            markedicon.gameObject.SetActive(true);
        }
        else
        {
            Markedbg.gameObject.SetActive(false);
            markedicon.gameObject.SetActive(false);
        }

        // Each refresh resets to the normal background; UpgradeVipRefresh may switch it
        // afterwards.
        Markingbg.gameObject.SetActive(false);
        Normalbg.gameObject.SetActive(true);
    }

    /// <summary>
    /// Switches to the in-progress background only in the state where a VIP-gated claim is pending.
    /// </summary>
    public void UpgradeVipRefresh()
    {
        if (DailyRegisterManager.MyManager.m_GotGift == 1 && DailyRegisterManager.MyManager.VIPlevel != 0)
        {
            Markingbg.gameObject.SetActive(true);
            Normalbg.gameObject.SetActive(false);
            Markedbg.gameObject.SetActive(false);
            markedicon.gameObject.SetActive(false);
        }
    }

    void OnAtlasLoaded(UIAtlas atlas, string spriteName)
    {
        markedicon.atlas = atlas;
        markedicon.spriteName = spriteName;
    }

    void OpenPayFrament(object[] args)
    {
        IFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PAYMENT_FRAME);
        // An already open payment frame is left as is.
        if (null != frame && frame.bActive)
        {
            return;
        }
        // Listed publish versions go through the platform account connection with nPayfor set to
        // 1; any other opens the in-game payment frame.
        if (Game.Instance.m_Publish == PUBLISH_VERSION.SELTENOR_ANDROID)
        {
            PlatAccountPeer.Instance.nPayfor = 1;
            PlatAccountPeer.Instance.Connect(GameAccountStatus.GAME_ACCOUNT_STATUS_PAYFOR);
        }
        else if (Game.Instance.m_Publish == PUBLISH_VERSION.VIETNAM_ANDROID || Game.Instance.m_Publish == PUBLISH_VERSION.VIETNAM_IOS)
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

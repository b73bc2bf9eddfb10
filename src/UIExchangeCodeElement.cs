/*
 * Shows one gift activity as a shop entry: icon, new or hot badge, name, bought/limit count,
 * original and current price, description and VIP tag. Setting Index picks the SingleActivity from
 * ActivityManager.MyActivityManager.m_GiftActivity and redraws through UpdateShow, and Refresh
 * redraws the same entry. The buy button applies for gift 0 unless the hero's VIP level is too
 * low. The item button opens the bag content frame and fills it with this activity.
 */
using UnityEngine;

public class UIExchangeCodeElement : MonoBehaviour
{
	public UISprite sp_Icon;

    public UISprite sp_new;

    public UISprite sp_hot;

    public UILocalize loc_Name;

    public UILocalize loc_Num;

    public UILabel lb_Orign;

    public UILabel lb_Cur;

    public UIEventListener btn_buy;

    public UILocalize loc_Des;

    SingleActivity m_sa;

	public int Index
	{
		set 
        { 
            // UpdateShow runs right away, which may be before Start has wired the buttons; there
            // is no getter.
            m_sa = ActivityManager.MyActivityManager.m_GiftActivity[value]; UpdateShow(); 
        }
	}

    public UIEventListener btn_Item;

    public UILabel lb_vipLevel;

    public UISprite sp_Mark;
    float x;
    float y;
    float z;

	void OnShowBag()
	{
 	     // Callback passed to ShowUI; the frame is filled only if it is a BagContentFrame.
 	     BagContentFrame bagContentFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_BAG_CONTENT_FRAME) as BagContentFrame;
	     if (null != bagContentFrame)
		{
			bagContentFrame.Set(m_sa, 0, null);
		}
		return;
	}

	void Start()
	{
        // Each click re-checks the VIP requirement and shows the NotEnoughVipLevel effect instead
        // of applying when it is not met.
        btn_buy.onClick += (go) => { if (m_sa.VipLevel > Hero.MyHero.myRoleData.mVIPLevel) { UIFontEffectManager.AddFontEffect("NotEnoughVipLevel"); return; } m_sa.ApplyGetGift(0); return; };
        btn_Item.onClick += (go) => { if (m_sa.HaveGiftItem(0) == true) 
            { CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BAG_CONTENT_FRAME, OnShowBag); } return; };

        UpdateShow();
		
	}

	void Awake()
	{
		// Starts with no sprite so that the first UpdateShow sees a changed icon name and requests
		// its atlas.
		sp_Icon.spriteName = string.Empty;
	}

	void UpdateShow()
	{
		if(m_sa == null) return;

        string icon = m_sa.GetGiftIcon(0);
        // The atlas is looked up only when the icon name changes; AtlasLoaded assigns it once
        // found.
        if (sp_Icon.spriteName != icon)
        {
            sp_Icon.spriteName = icon;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(icon, AtlasLoaded);
        }

        // Mark 1 shows the new badge, 2 the hot badge and 0 neither; any other value leaves both
        // as they were.
        switch (m_sa.m_nMark)
        {
            case 0:
                sp_new.enabled = false;
                sp_hot.enabled = false;
                break;
            case 1:
                sp_new.enabled = true;
                sp_hot.enabled = false;
                break;
            case 2:
                sp_new.enabled = false;
                sp_hot.enabled = true;
                break;
        }
        
		loc_Name.Key = m_sa.GetName();
        // The count is red once purchases reach the limit and green otherwise; "[-]" closes the
        // colour after the limit, so both numbers are coloured. The key suffix picks the text for
        // the buy type.
        string numColor = m_sa.ActivityNum() >= m_sa.GiftMaxNum ? "[FF0000]" : "[00FF00]";
        loc_Num.RepacleText = new string[] { numColor + m_sa.ActivityNum().ToString(), m_sa.GiftMaxNum.ToString() + "[-]" };
        loc_Num.Key = "ActivityBuyNum" + m_sa.GiftBuyType.ToString();

        lb_Orign.text = m_sa.GiftFakeCost.ToString();
        ChangeMarkLength(m_sa.GiftFakeCost);

        lb_Cur.text = m_sa.GiftRealCost.ToString();

        loc_Des.Key = m_sa.GetDesc();

        // The button is ungreyed first so each redraw starts clean. VIP gifts grey out on a low
        // VIP level, a reached limit (a limit of 0 means none) or the shared VIP gift cap; other
        // gifts grey out on a reached limit or a LimitType above the hero's level.
        NGUITools.GrayGameObject(btn_buy.gameObject, false);

        if (m_sa.VipLevel > 0)
        {
            if (m_sa.VipLevel > Hero.MyHero.myRoleData.mVIPLevel)
            {
                NGUITools.GrayGameObject(btn_buy.gameObject, true);
            }
            else if (m_sa.GiftMaxNum > 0)
            {
                if (m_sa.ActivityNum() == m_sa.GiftMaxNum)
                {
                    NGUITools.GrayGameObject(btn_buy.gameObject, true);
                }
            }

            int limit = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_VipGiftLimit);
            if (ActivityManager.MyActivityManager.VipGiftBuyCount >= limit)
            {
                NGUITools.GrayGameObject(btn_buy.gameObject, true);
            }
        }
        else
        {
            if (m_sa.GiftMaxNum > 0)
            {
                if (m_sa.ActivityNum() == m_sa.GiftMaxNum)
                {
                    NGUITools.GrayGameObject(btn_buy.gameObject, true);
                }
            }

            if (m_sa.LimitType > Hero.MyHero.Level)
            {
                NGUITools.GrayGameObject(btn_buy.gameObject, true);
            }
        }

        if (m_sa.VipLevel > 0)
        {
            lb_vipLevel.gameObject.SetActive(true);
            lb_vipLevel.text = "VIP" + m_sa.VipLevel.ToString();
        }
        else
            lb_vipLevel.gameObject.SetActive(false);
	}

    void AtlasLoaded(UIAtlas atlas, string spriteName)
    {
        sp_Icon.atlas = atlas;
    }

    public void Refresh()
    {
        UpdateShow();
    }

    void ChangeMarkLength(int beforeCost)
    {
        // Width grows by 10 per digit of the original price, plus 3: a cost of 1280 gives 4 × 10 +
        // 3 = 43; the y and z scale are kept.
        int length = (beforeCost + string.Empty).Trim().Length;
        x = length * 10f + 3f;
        y = sp_Mark.transform.localScale.y;
        z = sp_Mark.transform.localScale.z;
        sp_Mark.transform.localScale = new Vector3(x, y, z);
    }
}

/*
 * Shows the details of one copy and lets the player pick a difficulty, enter, raid or claim a
 * clearance reward. SetFubenFrame takes a CopyStatus, stores it in the static copyStatus, and
 * redraws the panel for the current nDiffLevel: background, difficulty tabs, raid button, cost and
 * limit labels, drop icons, grade and the reward list. The difficulty tabs only change nDiffLevel
 * and call SetFubenFrame again with the stored status, so the enter, raid, claim and tab handlers
 * all rely on SetFubenFrame having run once with a non-null status. Awake builds the per-slot icon
 * and tooltip callbacks. Start attaches the tooltip callbacks to Gift and subscribes to two
 * CopyManager events, and OnDestroy removes those two subscriptions. The reward lists are rebuilt
 * on each redraw and handed to the gift frame through OnShowBag.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINewFuBenFrame : IFrame
{
    public UISprite sp_bk;

    public UISprite sp_pj;

    // 状态物件
    public GameObject m_obj;

    /// <summary>
    /// Set in Awake to the most recently woken instance, so other code can reach the panel without
    /// a reference.
    /// </summary>
    public static UINewFuBenFrame my;

    //难度选项|精英|噩梦
    public UIEventListener btn_0, btn_1, btn_2;

    // 扫荡
    public UIEventListener btn_Raids;

    // 挑战
    public UIEventListener btn_Enter;

    // 英雄技能
    public UIEventListener btn_Star;
    // 奖励

    public UIEventListener Reward;

    // 掉落
    public UIEventListener[] Gift;

    // 领取

    public UIEventListener btn_get;

    // 奖励状态的美术资源
    public GameObject specialeffect;

    public UILabel lb_btnTitle;

    public UILocalize lb_title;

    public UILabel lb_des;

    public UILabel lv_power;

    public UILocalize limit;
    public UILocalize physics;
    // 体力
    public UILocalize lb_gp;

    // 下方掉落，3个格子
    public UISprite[] sp_Icon;

    public UISprite sp_RewardIcon;

    public UILabel lb_TotalStar;

    /// <summary>
    /// Static and shared by every instance; it stays null until SetFubenFrame receives a non-null
    /// status, and most handlers below use it without a null check.
    /// </summary>
    public static CopyStatus copyStatus;

    // strBkX[0] 普通 [1] 精英 [2] 停尸间 
    private string spBk01 = "fuben01";
    /// <summary>
    /// Background sprite names: SetFubenFrame picks 01, 02 or 03 by difficulty, and the
    /// unknown-difficulty default falls back to 01.
    /// </summary>
    private string spBk02 = "fuben02";
    private string spBk03 = "fuben03";
    /// <summary>
    /// Used for experience copies and hero-type copies whatever the difficulty.
    /// </summary>
    private string spBkExpAndHero = "fuben04";

    // 通关难度
    private int nDiffLevel;

    // icon的回调
    private IconSet.AtlasLoaded[] iconSet;

    //掉落的回调
    private UIEventListener.VoidDelegate[] clicks;

    /// <summary>
    /// Per-slot tooltip keys for the drop icons, filled by SetFubenFrame; a slot holding "0" shows
    /// no tooltip.
    /// </summary>
    private string[] m_des;

    private string mRewardDesc = string.Empty;

    /// <summary>
    /// Parallel lists: awardNum[i] is the amount for list[i], because the items themselves are
    /// created with a count of 1.
    /// </summary>
    List<InvGameItem> list = new List<InvGameItem>();
    List<int> awardNum = new List<int>();
     
    public GameObject[] m_btnObjs;
    /// <summary>
    /// Key into GiftConfig.dic for the clearance reward of the shown copy and difficulty.
    /// </summary>
    private int nRewardItemid;
    #region 生命周期相关
    /// <summary>
    /// Index i of both arrays serves slot i (sp_Icon[i] and Gift[i]), so at most three drop slots
    /// are supported.
    /// </summary>
    private void Awake()
    {
        my = this;

        iconSet = new IconSet.AtlasLoaded[] { this.OnLoadIcon0, this.OnLoadIcon1, this.OnLoadIcon2 };
        clicks = new UIEventListener.VoidDelegate[] { this.OnDes0, this.OnDes1, this.OnDes2 };
    }

    /// <summary>
    /// The type argument is ignored. The label shows the sum of both point pools over the sum of
    /// both maxima; for example 30+10 of 60+20 gives "40" and "80".
    /// </summary>
    void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        lb_gp.RepacleText = new[] { "" + (Hero.MyHero.GamePoint01 + Hero.MyHero.GamePoint02), "" + (Hero.MyHero.MaxGamePoint01 + Hero.MyHero.MaxGamePoint02) };
        lb_gp.Key = "fubenGP";
    }

    /// <summary>
    /// Same text as OnAttrDataChanged; registered in Start on CopyManager.onUseGP so the label
    /// follows point spending.
    /// </summary>
    private void UpdateGP()
    {
        lb_gp.RepacleText = new[] { "" + (Hero.MyHero.GamePoint01 + Hero.MyHero.GamePoint02), "" + (Hero.MyHero.MaxGamePoint01 + Hero.MyHero.MaxGamePoint02) };
        lb_gp.Key = "fubenGP";
    }

    /// <summary>
    /// Each activation resets to the normal difficulty and keeps the panel hidden until
    /// SetFubenFrame shows it again. Deactivation clears the way-copy id held by
    /// ItemProduceManager.
    /// </summary>
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            this.nDiffLevel = 0;
            this.gameObject.SetActive(false);
            HideBtnObj(this.nDiffLevel);
            OnAttrDataChanged(Hero.E_ATTR_DATA.GOLD);
        }
        else
        {
            ItemProduceManager.MyItemProduceManager.m_nWayCopyID = 0;
        }
    }

    // Use this for initialization
    private void Start()
    {
        // Removed again in OnDestroy along with onRequestCleanOut.
        CopyManager.MyCopyManager.onUseGP += UpdateGP;

        // Gift must not be longer than clicks (three entries), or the index throws.
        for (int i = 0; i < this.Gift.Length; i++)
        {
            this.Gift[i].onClick += this.clicks[i];
        }

        // Difficulty tabs redraw with the stored copyStatus; the gray state set in SetFubenFrame
        // is the only gate before entering.
        this.btn_0.onClick += delegate(GameObject go)
        {
            this.nDiffLevel = 0;
            this.SetFubenFrame(copyStatus);
        };
        this.btn_1.onClick += delegate(GameObject go)
        {
            this.nDiffLevel = 1;
            this.SetFubenFrame(copyStatus);
        };
        this.btn_2.onClick += delegate(GameObject go)
        {
            this.nDiffLevel = 2;
            this.SetFubenFrame(copyStatus);
        };

        this.btn_Enter.onClick += this.OnBtnEnterCopy;
        this.btn_Raids.onClick += this.OnBtnRaidsCopy;
        this.btn_get.onClick += delegate(GameObject go)
        {
            // Ignores any difficulty outside the range CD_NORMAL to CD_DEVIL, which guards the
            // array index below.
            if (this.nDiffLevel > (int)CopyManager.E_CLEARANCE_DIFFICULTY.CD_DEVIL || this.nDiffLevel < (int)CopyManager.E_CLEARANCE_DIFFICULTY.CD_NORMAL)
            {
                return;
            }
            // Status 0 means the reward cannot be claimed yet, so only a tip is shown. Status 2
            // never reaches here because SetGetBtnStatus turns the collider off.
            if (copyStatus.m_nRewardStatus[this.nDiffLevel] == 0)
            {
                UIFontEffectManager.AddFontEffect("ClearanceCurrDiffCopy", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                return;
            }
            CopyManager.MyCopyManager.ApplyGetCopyClearanceReward(copyStatus.m_nCopyID, this.nDiffLevel);
        };

        this.Reward.onClick += delegate(GameObject go)
        {
			// OnShowBag is passed as the callback, so the gift frame is filled with the lists
			// prepared by the last SetFubenFrame.
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_COPY_GIFT_FRAME, OnShowBag, false);
            
        };
        this.btn_Star.onClick += delegate(GameObject go)
        {
            // The level required to open the skill UI comes from the game define table, not from
            // this class.
            int roleSkillUILevel = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_OpenRoleSkillUILevel, 0);
            if (Hero.MyHero.Level < roleSkillUILevel)
            {
                UIFontEffectManager.AddFontEffect(string.Format(Localization.Localize("ThreeLevelCanOpenRoleSkillUI"), roleSkillUILevel.ToString()), null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                return;
            }
            SkillManager.MySkill.ApplyOpenSkillUI();
        };
        CopyManager.MyCopyManager.onRequestCleanOut += onRequestCleanOut;
    }
    #endregion

	/// <summary>
	/// Hands the current reward items and their amounts to the gift frame if it exists.
	/// </summary>
	private void OnShowBag()
	{
		CopyGiftContentFrame copyGiftContentFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_COPY_GIFT_FRAME) as CopyGiftContentFrame;
		
		if(null != copyGiftContentFrame)
		{
			copyGiftContentFrame.RefrushItem(list,awardNum);
		}
	}

    /// <summary>
    /// A null argument leaves both the panel and copyStatus unchanged. The order matters:
    /// copyStatus and the visible state are set first, and SetCopyStatus, SetGetBtnStatus and the
    /// reward loop all read them.
    /// </summary>
    public void SetFubenFrame(CopyStatus mCopy)
    {
        if (mCopy == null)
        {
            return;
        }

        copyStatus = mCopy;

        this.gameObject.SetActive(true);

        HideBtnObj(this.nDiffLevel);

        string build = string.Empty;
        // Experience and hero copies share one background, so the difficulty switch only applies
        // to other copies.
        if (copyStatus.m_bIsExpFuben == 1 || copyStatus.m_nCopyType == (int)SceneDefine.E_InstanceType.INSTANCE_HERO)
        {
            build = spBkExpAndHero;
        }
        else
        {
            switch (this.nDiffLevel)
            {
                case (int)CopyManager.E_CLEARANCE_DIFFICULTY.CD_NORMAL:
                    build = this.spBk01;
                    break;

                case (int)CopyManager.E_CLEARANCE_DIFFICULTY.CD_ELITE:
                    build = this.spBk02;
                    break;

                case (int)CopyManager.E_CLEARANCE_DIFFICULTY.CD_DEVIL:
                    build = this.spBk03;
                    break;

                default:
                    build = this.spBk01;
                    break;
            }
        }

        //上部图片
        sp_bk.spriteName = build;

        // A copy whose difficulty is normal has no difficulty choice, so all three tabs are
        // hidden.
        if (CopyManager.MyCopyManager.GetCopyDifficulty(copyStatus.m_nCopyID) == (int)CopyManager.E_CLEARANCE_DIFFICULTY.CD_NORMAL)
        {
            this.btn_0.gameObject.SetActive(false);
            this.btn_1.gameObject.SetActive(false);
            this.btn_2.gameObject.SetActive(false);
        }
        else
        {
            this.btn_0.gameObject.SetActive(true);
            this.btn_1.gameObject.SetActive(true);
            this.btn_2.gameObject.SetActive(true);
            // The elite tab is grayed until normal has a recorded level other than -1, and the
            // devil tab until elite does. The dictionary indexer throws if the role data has no
            // entry for this copy id.
            if (Hero.MyHero.myRoleData.m_SingleCopyStatus[copyStatus.m_nCopyID].m_nCopyLevel[0] != -1)
            {
                NGUITools.GrayGameObject(this.btn_1.gameObject, false);
            }
            else
            {
                NGUITools.GrayGameObject(this.btn_1.gameObject, true);
            }
            if (Hero.MyHero.myRoleData.m_SingleCopyStatus[copyStatus.m_nCopyID].m_nCopyLevel[1] != -1)
            {
                NGUITools.GrayGameObject(this.btn_2.gameObject, false);
            }
            else
            {
                NGUITools.GrayGameObject(this.btn_2.gameObject, true);
            }
        }

        // Experience copies never offer raids. The later branches can still change this for other
        // copies.
        if (copyStatus.m_bIsExpFuben == 1)
        {
            this.btn_Raids.gameObject.SetActive(false);
        }
        else
        {
            this.btn_Raids.gameObject.SetActive(true);
        }
        m_obj.SetActive(true);
        // 副本名称
        lb_title.Key = CopyManager.MyCopyManager.GetCopyTitleName(copyStatus.m_nCopyID);

        physics.RepacleText = new string[] { CopyManager.MyCopyManager.CopyNeedGamePoint(copyStatus.m_nCopyID).ToString() };
        physics.Key = "fubenNeedGP";

        // -1 marks an unlimited count, which is shown as the localized infinity text instead of a
        // number.
        if (CopyManager.MyCopyManager.GetCopyLimitTime(copyStatus.m_nCopyID) != -1)
        {
            limit.RepacleText = new string[] { CopyManager.MyCopyManager.GetCopyLimitTime(copyStatus.m_nCopyID).ToString() };
        }
        else
        {
            limit.RepacleText = new[] { Localization.Localize("infinity") };
        }
        limit.Key = "fubenNumLimit";

        this.lv_power.text = CopyManager.MyCopyManager.GetCopyFightPower(copyStatus.m_nCopyID, this.nDiffLevel).ToString();

        this.nRewardItemid = CopyManager.MyCopyManager.GetCopyRewardItemID(copyStatus.m_nCopyID, this.nDiffLevel);

        this.lb_des.text = Localization.Localize(CopyManager.MyCopyManager.GetCopyDesc(copyStatus.m_nCopyID));

        string[] iconsName = CopyManager.MyCopyManager.GetCopyOutPutItems(copyStatus.m_nCopyID, this.nDiffLevel);

        m_des = CopyManager.MyCopyManager.GetCopyOutPutItemDesc(copyStatus.m_nCopyID, this.nDiffLevel);

        // Only slots whose sprite name differs are reloaded, and the matching OnLoadIcon callback
        // sets the atlas and sprite. iconsName must not exceed three entries. Slots past its
        // length keep their previous icon.
        for (int i = 0; i < iconsName.Length; i++)
        {
            if (sp_Icon[i].spriteName != iconsName[i])
            {
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconsName[i], this.iconSet[i]);
            }
        }
        // Raid button rules after the earlier step. On normal and not yet graded it is shown but
        // grayed. On normal with at least one star it is shown and enabled. On any higher
        // difficulty it is hidden. Otherwise it stays as set above; for example, an experience
        // copy on normal stays hidden.
        if (this.nDiffLevel == (int)CopyManager.E_CLEARANCE_DIFFICULTY.CD_NORMAL && 
            copyStatus.m_nCopyLevel[this.nDiffLevel] == (int)SceneDefine.E_ORDER_LEVEL.Order_None && 
            copyStatus.m_bIsExpFuben != 1)
        {
            this.btn_Raids.gameObject.SetActive(true);
            NGUITools.GrayGameObject(this.btn_Raids.gameObject, true);

        }
        else if (copyStatus.m_nStar >= 1 && this.nDiffLevel == (int)CopyManager.E_CLEARANCE_DIFFICULTY.CD_NORMAL && copyStatus.m_bIsExpFuben != 1)
        {
            this.btn_Raids.gameObject.SetActive(true);
            NGUITools.GrayGameObject(this.btn_Raids.gameObject, false);// 已通关其中一难度的副本则出现扫荡按钮

        }
        else if (this.nDiffLevel > (int)CopyManager.E_CLEARANCE_DIFFICULTY.CD_NORMAL)
        {
            this.btn_Raids.gameObject.SetActive(false);
        }

        // For hero copies the VIP threshold alone decides visibility and overrides all branches
        // above.
        if (mCopy.m_nCopyType == (int)SceneDefine.E_InstanceType.INSTANCE_HERO)
        {
            int nPlayerLevel = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_SaodangYingxiongcopy, 1);
            if (Hero.MyHero.myRoleData.mVIPLevel >= nPlayerLevel)
            {
                this.btn_Raids.gameObject.SetActive(true);
            }
            else
            {
                this.btn_Raids.gameObject.SetActive(false);
            }
        }
        // 技能点
        lb_TotalStar.text = (CopyManager.MyCopyManager.nCopyClearanceStarCount - Hero.MyHero.myRoleData.m_nSkillStar).ToString();


        // 是否通关
        if (mCopy.m_nCopyLevel[this.nDiffLevel] != (int)SceneDefine.E_ORDER_LEVEL.Order_None)
        {
            m_obj.SetActive(true);
            SetCopyStatus();
        }
        else
        {
            m_obj.SetActive(false);
        }
        
        // Shows the claim state for the currently selected difficulty.
        SetGetBtnStatus(copyStatus.m_nCopyID,copyStatus.m_nRewardStatus[this.nDiffLevel]);

        // The lists are cleared and rebuilt on every call. Each of the ten award slots is added
        // only when its first id is non-zero. For example, AwardID1[0]=0 and AwardID2[0]=501 with
        // nothing else gives one item, paired with AwardNum2. A missing nRewardItemid key throws.
        list.Clear();
        awardNum.Clear();
        if (GiftConfig.dic[nRewardItemid].AwardID1[0] != 0)
        {
            list.Add(InvGameItem.createNewItem(GiftConfig.dic[nRewardItemid].AwardID1[0], 1));
            awardNum.Add(GiftConfig.dic[nRewardItemid].AwardNum1);
        }
        if (GiftConfig.dic[nRewardItemid].AwardID2[0] != 0)
        {
            list.Add(InvGameItem.createNewItem(GiftConfig.dic[nRewardItemid].AwardID2[0], 1));
            awardNum.Add(GiftConfig.dic[nRewardItemid].AwardNum2);
        }
        if (GiftConfig.dic[nRewardItemid].AwardID3[0] != 0)
        {
            list.Add(InvGameItem.createNewItem(GiftConfig.dic[nRewardItemid].AwardID3[0], 1));
            awardNum.Add(GiftConfig.dic[nRewardItemid].AwardNum3);
        }
        if (GiftConfig.dic[nRewardItemid].AwardID4[0] != 0)
        {
            list.Add(InvGameItem.createNewItem(GiftConfig.dic[nRewardItemid].AwardID4[0], 1));
            awardNum.Add(GiftConfig.dic[nRewardItemid].AwardNum4);
        }
        if (GiftConfig.dic[nRewardItemid].AwardID5[0] != 0)
        {
            list.Add(InvGameItem.createNewItem(GiftConfig.dic[nRewardItemid].AwardID5[0], 1));
            awardNum.Add(GiftConfig.dic[nRewardItemid].AwardNum5);
        }
        if (GiftConfig.dic[nRewardItemid].AwardID6[0] != 0)
        {
            list.Add(InvGameItem.createNewItem(GiftConfig.dic[nRewardItemid].AwardID6[0], 1));
            awardNum.Add(GiftConfig.dic[nRewardItemid].AwardNum6);
        }
        if (GiftConfig.dic[nRewardItemid].AwardID7[0] != 0)
        {
            list.Add(InvGameItem.createNewItem(GiftConfig.dic[nRewardItemid].AwardID7[0], 1));
            awardNum.Add(GiftConfig.dic[nRewardItemid].AwardNum7);
        }
        if (GiftConfig.dic[nRewardItemid].AwardID8[0] != 0)
        {
            list.Add(InvGameItem.createNewItem(GiftConfig.dic[nRewardItemid].AwardID8[0], 1));
            awardNum.Add(GiftConfig.dic[nRewardItemid].AwardNum8);
        }
        if (GiftConfig.dic[nRewardItemid].AwardID9[0] != 0)
        {
            list.Add(InvGameItem.createNewItem(GiftConfig.dic[nRewardItemid].AwardID9[0], 1));
            awardNum.Add(GiftConfig.dic[nRewardItemid].AwardNum9);
        }
        if (GiftConfig.dic[nRewardItemid].AwardID10[0] != 0)
        {
            list.Add(InvGameItem.createNewItem(GiftConfig.dic[nRewardItemid].AwardID10[0], 1));
            awardNum.Add(GiftConfig.dic[nRewardItemid].AwardNum10);
        }
    }


    /// <summary>
    /// Atlas-load callbacks for drop slots 0, 1 and 2, requested in SetFubenFrame.
    /// </summary>
    private void OnLoadIcon0(UIAtlas atlas, string spName)
    {
        this.sp_Icon[0].atlas = atlas;
        this.sp_Icon[0].spriteName = spName;
    }


    private void OnLoadIcon1(UIAtlas atlas, string spName)
    {
        this.sp_Icon[1].atlas = atlas;
        this.sp_Icon[1].spriteName = spName;
    }


    private void OnLoadIcon2(UIAtlas atlas, string spName)
    {
        this.sp_Icon[2].atlas = atlas;
        this.sp_Icon[2].spriteName = spName;
    }


    /// <summary>
    /// Shows a tooltip at the touch position only when slot 0 has a key that is not "0" and not
    /// empty; OnDes1 and OnDes2 do the same for slots 1 and 2.
    /// </summary>
    private void OnDes0(GameObject go)
    {
        if (m_des == null)
        {
            return;
        }

        if (m_des.Length > 0 && m_des[0] != "0")
        {
            string desc = m_des[0];
			if(!string.IsNullOrEmpty(desc))
			{
				ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(desc));
			}
        }

    }


    private void OnDes1(GameObject go)
    {
        if (m_des == null)
        {
            return;
        }
        if (m_des.Length > 1 && m_des[1] != "0")
        {
            string desc = m_des[1];
            if(!string.IsNullOrEmpty(desc))
			{
				ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(desc));
			}
            
        }
    }


    private void OnDes2(GameObject go)
    {
        if (m_des == null)
        {
            return;
        }
        if (m_des.Length > 2 && m_des[2] != "0")
        {
            string desc = m_des[2];
			if(!string.IsNullOrEmpty(desc))
			{
				ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(desc));
			}
        }
    }


    /// <summary>
    /// Calls for any copy other than the shown one are ignored, and copyStatus must already be set.
    /// State 0 leaves the button grayed but clickable so the click handler can show its tip. State
    /// 1 lights the effect. State 2 disables the collider. Any other value changes nothing.
    /// </summary>
    public void SetGetBtnStatus(int nCopyID, int nStatus)
    {
        if (nCopyID != copyStatus.m_nCopyID)
        {
            return;
        }
        switch (nStatus)
        {
            //不可领取
            case 0:
                btn_get.collider2D.enabled = true;
                specialeffect.SetActive(false);
                NGUITools.GrayGameObject(this.btn_get.gameObject, true);
                lb_btnTitle.text = Localization.Localize("CanGet");
                break;

            //可领取
            case 1:
                btn_get.collider2D.enabled = true;
                specialeffect.SetActive(true);
                NGUITools.GrayGameObject(this.btn_get.gameObject, false);
                lb_btnTitle.text = Localization.Localize("CanGet");
                break;

            //已领取
            case 2:
                btn_get.collider2D.enabled = false;
                specialeffect.SetActive(false);
                NGUITools.GrayGameObject(this.btn_get.gameObject, true);
                lb_btnTitle.text = Localization.Localize("Obtained");
                break;
        }
    }


    /// <summary>
    /// args comes from IsNeedBuyTip: [0] is the copy id and [1] is the gem cost. A shortfall only
    /// shows a tip. Without a network connection nothing happens and no message appears.
    /// </summary>
    private void OnBuyCopyTime(object[] args)
    {
        if ((int)args[1] > Hero.MyHero.Gem)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            int nCopyID = (int)args[0];
            NetLogic.Instance.CostMoneyAndOther(41, nCopyID);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }

    }


    /// <summary>
    /// Returns true, and opens a confirm box that buys more entries, only when buying is allowed,
    /// no entries remain and purchases remain. A true result stops OnBtnEnterCopy.
    /// </summary>
    private bool IsNeedBuyTip()
    {
        if (Hero.MyHero.myRoleData.m_SingleCopyStatus[copyStatus.m_nCopyID].m_nMaxBuyTime > 0
            && Hero.MyHero.myRoleData.m_SingleCopyStatus[copyStatus.m_nCopyID].m_nLeftTime <= 0
            && Hero.MyHero.myRoleData.m_SingleCopyStatus[copyStatus.m_nCopyID].m_nBuyLeftTime > 0)
        {
            string[] paras = new string[1];
            paras[0] = CopyConfig.dic[copyStatus.m_nCopyID].m_nBuyMaxTime[1].ToString();
            object[] args = new[] { (object)copyStatus.m_nCopyID, (object)CopyConfig.dic[copyStatus.m_nCopyID].m_nBuyMaxTime[1] };
            MessageBox.Show("tip", "OnBuyTimeTip", paras, args, OnBuyCopyTime, null, false, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP);
            return true;
        }
        return false; 
    }


    /// <summary>
    /// Checks run in order: buying entries, then clearance of the previous difficulty. Group and
    /// difficulty are written to CopyManager before EnterCopy.
    /// </summary>
    private void OnBtnEnterCopy(GameObject go)
    {
        if (IsNeedBuyTip())
        {
            return;
        }
        // 进入此副本难度不低于此副本已通关的最高难度
        if (this.nDiffLevel == (int)CopyManager.E_CLEARANCE_DIFFICULTY.CD_ELITE)
        {
            if (Hero.MyHero.myRoleData.m_SingleCopyStatus[copyStatus.m_nCopyID].m_nCopyLevel[(int)CopyManager.E_CLEARANCE_DIFFICULTY.CD_NORMAL] == -1)
            {
                UIFontEffectManager.AddFontEffect("NotCompletEasyLevel", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                return;
            }
        }
        else if (this.nDiffLevel == (int)CopyManager.E_CLEARANCE_DIFFICULTY.CD_DEVIL)
        {
            if (Hero.MyHero.myRoleData.m_SingleCopyStatus[copyStatus.m_nCopyID].m_nCopyLevel[(int)CopyManager.E_CLEARANCE_DIFFICULTY.CD_ELITE] == -1)
            {
                UIFontEffectManager.AddFontEffect("NotCompletHardLevel", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                return;
            }
        }
        CopyManager.MyCopyManager.m_nCurrentGroup = copyStatus.m_nGroupID;
        CopyManager.MyCopyManager.m_nCurrentDifficulty = this.nDiffLevel;
        CopyManager.MyCopyManager.EnterCopy(copyStatus.m_nCopyID, true);
    }


    /// <summary>
    /// Raid requests send a one-id list to CopyManager; the answer arrives later through
    /// onRequestCleanOut. Copy types other than the two handled do nothing.
    /// </summary>
    private void OnBtnRaidsCopy(GameObject go)
    {
        List<int> cleanoutCopy = new List<int>();
        // 扫荡副本
        switch ((FubenFrameType)copyStatus.m_nCopyType)
        {
            // 普通副本
            case FubenFrameType.SINGLE_MAN:
                if (Hero.MyHero.EnableSaoDang())
                {
                    cleanoutCopy.Add(copyStatus.m_nCopyID);
                    CopyManager.MyCopyManager.GetCopyCanCleanout(cleanoutCopy);
                }
                else
                {
                    object[] os = {"CleanoutFail", null, true };
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, os);
                }
                break;
            // 英雄副本
            case FubenFrameType.SINGLE_HERO:
                // 等级限制，3阶， vip3
                if (Hero.MyHero.EnableSaoDang())
                {
                    int roleLevel = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_SaodangYingxiongcopy, 0);//RoleLevel
                    int playerVip = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_SaodangYingxiongcopy, 1);// VIP
                    bool isVip = Hero.MyHero.myRoleData.mVIPLevel >= playerVip ? true : false;
                    bool isRole = Hero.MyHero.Level >= roleLevel ? true : false;
                    // Either threshold is enough: a VIP level of at least playerVip or a role
                    // level of at least roleLevel.
                    if (isVip || isRole)
                    {
                        cleanoutCopy.Add(copyStatus.m_nCopyID);
                        CopyManager.MyCopyManager.GetCopyCanCleanout(cleanoutCopy);
                    }
                    else
                    {
                        UIFontEffectManager.AddFontEffect("CleanoutHeroFail", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                    }
                }
                else
                {
                    object[] os = { "CleanoutFail", null, true };
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, os);
                }
                
                break;
        }
    }

    #region 处理副本刷新消息
    private void OnDestroy()
    {
        CopyManager.MyCopyManager.onRequestCleanOut -= onRequestCleanOut;
        CopyManager.MyCopyManager.onUseGP -= UpdateGP;
    }

    /// <summary>
    /// An empty m_CopyCanCleanout means nothing can be raided, so no frame opens.
    /// </summary>
    void onRequestCleanOut()
    {
        if (CopyManager.m_CopyCanCleanout.Count == 0)
        {
            // 扫荡失败
            return;
        }

        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FUBEN_DETIAL_FRAME);
    }

    /// <summary>
    /// True when every copy in the group exists in role data and either is an experience copy
    /// cleared on normal or has at least one star. A missing entry returns false, and an empty
    /// group returns true.
    /// </summary>
    bool Btn1IsActivate()
    {
        bool tag = true;
        List<int> l = CopyManager.MyCopyManager.GetCopysByGroupID(copyStatus.m_nGroupID);
        for (int i = 0; i < l.Count; i++)
        {
            CopyStatus cs = null;
            if (!Hero.MyHero.myRoleData.m_SingleCopyStatus.TryGetValue(l[i], out cs))
            {
                return false;
            }
            if (cs.m_bIsExpFuben == 1)
            {
                if (cs.m_nCopyLevel[(int)CopyManager.E_CLEARANCE_DIFFICULTY.CD_NORMAL] == -1)
                {
                    tag = false;
                    break;
                }
            }
            else if (cs.m_nStar < 1)
            {
                tag = false;
                break;
            }
        }
        return tag;
    }

    /// <summary>
    /// Same check as Btn1IsActivate, but non-experience copies need at least two stars.
    /// </summary>
    bool Btn2IsActivate()
    {
        bool tag = true;
        List<int> l = CopyManager.MyCopyManager.GetCopysByGroupID(copyStatus.m_nGroupID);
        for (int i = 0; i < l.Count; i++)
        {
            CopyStatus cs = null;
            if (!Hero.MyHero.myRoleData.m_SingleCopyStatus.TryGetValue(l[i], out cs))
            {
                return false;
            }
            if (cs.m_bIsExpFuben == 1)
            {
                if (cs.m_nCopyLevel[(int)CopyManager.E_CLEARANCE_DIFFICULTY.CD_NORMAL] == -1)
                {
                    tag = false;
                    break;
                }
            }
            else if (cs.m_nStar < 2)
            {
                tag = false;
                break;
            }
        }
        return tag;
    }
    #endregion

    /// <summary>
    ///  设置副本状态
    /// </summary>
    private void SetCopyStatus()
    {
        if (copyStatus == null)
        {
            return;
        }

        // The grade for the shown difficulty maps to a sprite named by its letter, D to S; any
        // other value hides the badge.
        int level = copyStatus.m_nCopyLevel[this.nDiffLevel];

        string str = string.Empty;

        switch (level)
        {
            case (int)SceneDefine.E_ORDER_LEVEL.Order_D:
                str = "D";
                break;

            case (int)SceneDefine.E_ORDER_LEVEL.Order_C:
                str = "C";
                break;

            case (int)SceneDefine.E_ORDER_LEVEL.Order_B:
                str = "B";
                break;

            case (int)SceneDefine.E_ORDER_LEVEL.Order_A:
                str = "A";
                break;

            case (int)SceneDefine.E_ORDER_LEVEL.Order_S:
                str = "S";
                break;

            default:
                str = string.Empty;
                break;

        }

        if (str == string.Empty)
        {  
            m_obj.SetActive(false);
        }
        else
        {
            m_obj.SetActive(true);
            sp_pj.spriteName = str;
        }
    }


    /// <summary>
    /// Only m_btnObjs[nIndex] stays active; an index out of range hides all of them.
    /// </summary>
    private void HideBtnObj(int nIndex)
    {
        for (int i = 0; i < m_btnObjs.Length;i++)
        {
            m_btnObjs[i].SetActive(i==nIndex);
        }
    }
}

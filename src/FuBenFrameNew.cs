/*
 * Shows one page of copy groups, with the copies of the current group, that group's hero copy, the
 * star count and paging buttons. OnActive hides the frame and fills the point and exp labels.
 * SetType either asks the network for copy info or calls OnRefresh directly. Because OnLoad
 * subscribes OnRefresh to CopyManager.onRefreshCopy, a refresh event shows the frame, picks the
 * current group and calls SetItems to fill the page. The chosen group and the star baseline are
 * written back into CopyManager, so they carry over to the next opening.
 */
using UnityEngine;
using System.Collections.Generic;

public class FuBenFrameNew : IFrame
{

    /// <summary>
    /// Static, so the last type passed to SetType is shared by every instance and kept between
    /// openings.
    /// </summary>
    public static FubenFrameType m_fubenType = FubenFrameType.COPY;
    
    public UIEventListener btn_Star;  //技能树按钮
    public UILabel lb_StarNum;
    public UILocalize lb_gp;              //耐力值
    public UILocalize lb_title;           //卷轴名称
    public UIEventListener btn_left;      //上一页按钮
    public UIEventListener btn_right;     //下一页按钮
    public UIFubenElement[] elems;        //每页的副本
    public UIFubenElement elem_Hero;       //英雄副本

    public UILocalize expLimitTimes;

  
    public GameObject m_Obj;
    public UISprite sp_bk;

    private static UIEventListener.VoidDelegate km;

    /// <summary>
    /// One-based group index, -1 until OnRefresh sets it; SetItems reads hero copies at
    /// nCurrGroupId - 1.
    /// </summary>
    int nCurrGroupId = -1;
    /// <summary>
    /// Set in OnRefresh from the size of getCopyGroup(1); the right button stops at this value.
    /// </summary>
    int nGroupCount = -1;
    /// <summary>
    /// Kept from the previous SetItems so its "FirstFuben" hint can be removed before the page
    /// changes.
    /// </summary>
    List<CopyConfig> m_HeroCopy = new List<CopyConfig>();
    /// <summary>
    /// Copy ids shown on the current page, kept so the next SetItems can remove their "FirstFuben"
    /// hints.
    /// </summary>
    List<int> list = new List<int>();

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            m_Obj.SetActive(false);       //激活界面默认不显示发光效果
            gameObject.SetActive(false);  //先隐藏界面，在查询到玩家通关副本信息后会打开界面

            OnAttrDataChanged(Hero.E_ATTR_DATA.GOLD);
            // The remaining count is 3 minus expUseTime, so 1 use shows 2 in the "ExpFB_limittime"
            // text.
            expLimitTimes.RepacleText = new string[1] { (3 - CopyManager.MyCopyManager.expUseTime).ToString() };
            expLimitTimes.Key = "ExpFB_limittime";
        }
    }


    protected override void Start()
    {
        base.Start();


        btn_left.onClick += (GameObject go) =>
        {
            // Group 1 is the lowest page, so the click does nothing there.
            if (nCurrGroupId <= 1) return;
            nCurrGroupId--;
            SetItems();
        };

        btn_right.onClick += (GameObject go) =>
        {
            // Paging right stops at the last group counted by OnRefresh.
            if (nCurrGroupId >= nGroupCount) return;
            nCurrGroupId++;
            SetItems();
        };

        btn_Star.onClick += (GameObject go) =>
        {
            // The level needed comes from a scene coefficient; below it, floating text with that
            // level is shown instead of opening the skill UI.
            int iLevel = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_OpenRoleSkillUILevel, 0);
            if (Hero.MyHero.Level < iLevel)
            {
                string str = string.Format(Localization.Localize("ThreeLevelCanOpenRoleSkillUI"), iLevel.ToString());
                UIFontEffectManager.AddFontEffect(str, null);
                return;
            }
            SkillManager.MySkill.ApplyOpenSkillUI();               //进入技能树UI界面
        };



    }


    public override void OnLoad()
    {
        base.OnLoad();

        // OnRefresh runs whenever CopyManager raises onRefreshCopy; OnDestroy removes the handler
        // again.
        CopyManager.MyCopyManager.onRefreshCopy += OnRefresh;
    }


    void OnDestroy()
    {
        CopyManager.MyCopyManager.onRefreshCopy -= OnRefresh;
    }


    void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        // Sums both point pools over both maxima, e.g. 30+20 of 60+40 fills the "fubenGP" text
        // with 50 and 100.
        lb_gp.RepacleText = new string[2] {
            (Hero.MyHero.GamePoint01 + Hero.MyHero.GamePoint02).ToString(),
            (Hero.MyHero.MaxGamePoint01 + Hero.MyHero.MaxGamePoint02).ToString()};
        lb_gp.Key = "fubenGP";
    }

    public void SetType(FubenFrameType type)
    {
        m_fubenType = type;
        // With a network the hourglass callback is turned on and copy info is requested, and
        // OnRefresh follows from the refresh event; without one, the page is built at once.
        if (Game.Instance.NetWorkOk())
        {
            if (null != GlobalTools.Instance.onShaLou)
                GlobalTools.Instance.onShaLou(true);
            Game.Instance.GetCopyInfo(true);
        }
        else
            OnRefresh();
    }

    void OnRefresh()
    {
        // Events that arrive while the frame is inactive are ignored, so it is not shown unasked.
        if (!bActive) return;
        if (null != GlobalTools.Instance.onShaLou)
            GlobalTools.Instance.onShaLou(false);
        gameObject.SetActive(true);

        List<int> copyids = CopyManager.MyCopyManager.getCopyGroup(1);

        // Reopens on the group cached by the last SetItems, or else on the last group.
        if (CopyManager.MyCopyManager.m_nCurrentGroupID > 0)
        {
            nCurrGroupId = CopyManager.MyCopyManager.m_nCurrentGroupID;
        }
        else
        {
            nCurrGroupId = copyids.Count;
        }


        // When opened from a task, the task's copy decides the group, and the flag is cleared so
        // later openings fall back to the cached group.
        if (CopyManager.MyCopyManager.IsOpenFrameWithTask)
        {
            int copyID = 0;
            if (MissionPlane.Instance.MissionCopyInfo(ref copyID))
            {
   
                int groupID = nCurrGroupId;
                if (CopyConfig.dic.ContainsKey(copyID))
                {
                    var copyConfig = CopyConfig.dic[copyID];
                    if (copyConfig.m_nCopyType == (int)CopyTypeEx.Hero)
                    {
                        // Hero copies map to a group by id, e.g. copy 105 opens group 5; other
                        // copies use their configured group id.
                        groupID = copyID - 100;
                    }
                    else
                    {
                        groupID = copyConfig.m_nGroupid;
                    }
                }
                nCurrGroupId = groupID;
          
            }

            CopyManager.MyCopyManager.IsOpenFrameWithTask = false;
        }       

        nGroupCount = copyids.Count;
        SetItems();
    }

    /// <summary>
    /// Maps hero level to a group: below 15 gives 1, 15-19 gives 2, 20-24 gives 3, on to 70-74
    /// giving 13; level 75 or more leaves -1.
    /// </summary>
    int GetCurrentGroup()
    {
        int nLevel = Hero.mInstance.Level;
        int nGroupid = -1;


        for (int i = 0; i < 13; i++)
        {
            if (nLevel < 15)
            {
                nGroupid = 1;
                break;
            }

            if (i != 0
                && nLevel < 15 + i * 5
                && nLevel >= 15 + (i - 1) * 5)
            {
                nGroupid = i + 1;
                break;
            }
        }

        return nGroupid;
    }

    void SetItems()
    {
        // The old page's hints are removed first, before list and m_HeroCopy are replaced below.
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                UIHintManager.RemoveHintBtn("FirstFuben" + list[i]);
            }
        }
        if (m_HeroCopy.Count > 0)
        {
            UIHintManager.RemoveHintBtn("FirstFuben" + m_HeroCopy[0].m_nCopyID);
        }
        UIHintManager.instance.go_Fx.SetActive(false);

        // Stars earned from clearances minus stars spent on skills, e.g. 12 - 5 shows 7.
        lb_StarNum.text = (CopyManager.MyCopyManager.nCopyClearanceStarCount - Hero.MyHero.myRoleData.m_nSkillStar).ToString();
        list.Clear();
        list = CopyManager.MyCopyManager.GetCopysByGroupID(nCurrGroupId);

        // Ids beyond elems.Length are not shown; elems beyond the id count keep their old content.
        for (int i = 0; i < list.Count; i++)
        {
            if (i < elems.Length)
            {
                elems[i].SetFubenElem(nCurrGroupId, list[i]);
            }
        }

        m_HeroCopy = GetHeroCopys();
        // A hero element is filled only when a hero copy exists for this group index.
        if (m_HeroCopy.Count >= nCurrGroupId)
        {           
            elem_Hero.SetFubenElem(nCurrGroupId, m_HeroCopy[nCurrGroupId-1].m_nCopyID);
        }
      
        lb_title.Key = CopyManager.MyCopyManager.GetCopyGroupNameKey(nCurrGroupId);

        // With a single group the first branch runs, so the right button stays visible even though
        // it does nothing.
        if (nCurrGroupId == 1)
        {
            btn_left.gameObject.SetActive(false);
            btn_right.gameObject.SetActive(true);
        }
        else if (nCurrGroupId == nGroupCount)
        {
            btn_left.gameObject.SetActive(true);
            btn_right.gameObject.SetActive(false);
        }
        else
        {
            btn_left.gameObject.SetActive(true);
            btn_right.gameObject.SetActive(true);
        }

        //缓存玩家当前的英雄副本组
        CopyManager.MyCopyManager.m_nCurrentGroupID = nCurrGroupId;



        // The first opening only records a star baseline; later openings replay the m_Obj effect
        // only when the star count has risen since that record.
        if (!CopyManager.MyCopyManager.IsFirstOpenFubenUI)   //不是第一次打开
        {
            if (CopyManager.MyCopyManager.nCopyClearanceStarCount > CopyManager.MyCopyManager.nCopyClearancePreviousStarCount)
            {
                CopyManager.MyCopyManager.nCopyClearancePreviousStarCount = CopyManager.MyCopyManager.nCopyClearanceStarCount;
                NGUITools.ResetGameObject(m_Obj);
            }
        }
        else    //第一次打开
        {
            CopyManager.MyCopyManager.nCopyClearancePreviousStarCount = CopyManager.MyCopyManager.nCopyClearanceStarCount;
            CopyManager.MyCopyManager.IsFirstOpenFubenUI = false;
        }

        // The background tint comes from the page's first copy, scaled from 0-255 to 0-1, e.g.
        // 255,128,0 gives 1, about 0.502, 0.
        int[] BkColor = CopyManager.MyCopyManager.GetBkColor(list[0]);

        Color newColor = new Color(); //改变当前副本背景颜色

        newColor.r = 1f * BkColor[0] / 255f;
        newColor.g = 1f * BkColor[1] / 255f;
        newColor.b = 1f * BkColor[2] / 255f;
        newColor.a = 1 * 255f;

         sp_bk.color = newColor;


    }

    /// <summary>
    /// Collects hero copies in dictionary order; SetItems uses entry n-1 for group n, so that order
    /// decides which copy each group shows.
    /// </summary>
    List<CopyConfig> GetHeroCopys()
    {
        List<CopyConfig> copys = null;
        foreach (var config in CopyConfig.dic.Values)
        {
            if (copys == null) copys = new List<CopyConfig>();

            if (config.m_nCopyType == (int)CopyTypeEx.Hero)
            {
                copys.Add(config);
            }
        }
        return copys;
    }

}

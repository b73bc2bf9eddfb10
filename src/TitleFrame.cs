/*
 * Shows the hero's current and next peerage title, the exp toward the next one, a list of titles,
 * and three contribution tiers with their costs. Opening the frame refreshes costs, resets the
 * list, asks Game for the peerage reward when the network is up, and flags Refresh to run in the
 * next Update. PeeragesManager's OnRefresh event also calls Refresh. Each tier button opens a
 * MessageBox, and on confirm its tier 0, 1 or 2 goes to SetPeerageExp.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitleFrame : IFrame
{
    public UILocalize loc_curTitle;
    public UILocalize loc_nextTitle;

    public UISlider sli_exp;
    public UILabel lb_exp;

    public GameObject nextGo;
    public UIDynamicListDragPannel contentPannel;

    /// <summary>
    /// OnActive sets this, and Update clears it after one Refresh, which defers the redraw to the
    /// next frame.
    /// </summary>
    private bool bRefresh = false;

    public UIEventListener[] btn_ctrs;
    public UILocalize[] loc_des;
    public UILabel[] lb_Cost;

    public UISprite[] sp_costType;

    /// <summary>
    /// Indexed by the costIndex that GetPeerageAddExp returns: 0 picks the first key and 1 the
    /// second.
    /// </summary>
    private string[] tipKeys = new string[] { "Contribute_Tip_God", "Contribute_Tip_Dimand" };


	protected override void Start () 
    {
        btn_ctrs[0].onClick += OnNorCbt;
        btn_ctrs[1].onClick += OnHightCbt;
        btn_ctrs[2].onClick += OnSuperCbt;
        PeeragesManager.MyPeeragesManager.OnRefresh += Refresh;
        base.Start();
	}

    private void OnDestroy()
    {
        PeeragesManager.MyPeeragesManager.OnRefresh -= Refresh;
    }

    private void OnNorCbt(GameObject go)
    {
        // Blocks contribution at the last configured level; for example, with 18 entries in
        // PeeragesConfig.dic, level 17 or above shows PeeragMax.
        if (Hero.MyHero.myRoleData.mHeroPeerage.m_nLevel >= PeeragesConfig.dic.Count - 1)
        {
            UIFontEffectManager.AddFontEffect("PeeragMax");
            return;
        }

        int index=0;
        int gold = 0;
        int costIndex = 0;
        // GetPeerageAddExp fills gold, index and costIndex through ref for tier 0. The tip
        // receives index first and gold second as fill-in values.
        PeeragesManager.MyPeeragesManager.GetPeerageAddExp(0,ref gold,ref index,ref costIndex);
        string[] strs=new string[]{index.ToString(),gold.ToString()};
        // The tier travels through MessageBox and returns as args[0], so all three buttons share
        // OnContribute.
        object[] obj = new object[] { 0 };
        MessageBox.Show("tip", tipKeys[costIndex], strs, obj, OnContribute);
    }

    private void OnContribute(object[] args)
    {
        // Unboxes the tier the button handler put in, which has to be a boxed int.
        int nIndex = (int)args[0];
        PeeragesManager.MyPeeragesManager.SetPeerageExp(nIndex);
    }

    private void OnHightCbt(GameObject go)
    {
        if (Hero.MyHero.myRoleData.mHeroPeerage.m_nLevel >= PeeragesConfig.dic.Count - 1)
        {
            UIFontEffectManager.AddFontEffect("PeeragMax");
            return;
        }

        int index = 0;
        int gold = 0;
        int costIndex = 0;
        PeeragesManager.MyPeeragesManager.GetPeerageAddExp(1,ref gold, ref index, ref costIndex);
        string[] strs = new string[] { index.ToString(),gold.ToString() };
        object[] obj = new object[] { 1 };
        MessageBox.Show("tip", tipKeys[costIndex], strs, obj, OnContribute);
    }

    private void OnSuperCbt(GameObject go)
    {
        if (Hero.MyHero.myRoleData.mHeroPeerage.m_nLevel >= PeeragesConfig.dic.Count - 1)
        {
            UIFontEffectManager.AddFontEffect("PeeragMax");
            return;
        }

        int index = 0;
        int gold = 0;
        int costIndex = 0;
        PeeragesManager.MyPeeragesManager.GetPeerageAddExp(2,ref gold, ref index, ref costIndex);
        string[] strs = new string[] { index.ToString(), gold.ToString() };
        object[] obj = new object[] { 2 };
        MessageBox.Show("tip", tipKeys[costIndex], strs,obj,OnContribute);
    }
    
    public void Refresh()
    {
        // Does nothing while the frame is hidden, so OnRefresh events then have no effect until
        // OnActive sets bRefresh again.
        if (!bActive)
            return;

        // 初始化爵位
        if (PeeragesManager.MyPeeragesManager.m_Peerages == null)
        {
            // Peerage data is built before m_Peerages is indexed below.
            PeeragesManager.MyPeeragesManager.Init();
        }
        int nindex = Hero.MyHero.myRoleData.mHeroPeerage.m_nLevel;
        int maxCl = 18;
        nindex++;
        // nindex is the next level here. At level 3, nindex 4 is below 18, so the next title is
        // level 4's name, nindex becomes 5 and five rows are created. At level 17, nindex 18 hides
        // nextGo and 18 rows are created.
        if (nindex < maxCl)
        {
            if (!nextGo.activeSelf)
            {
                nextGo.SetActive(true);
            }
            loc_nextTitle.Key = PeeragesManager.MyPeeragesManager.GetPeerageName(nindex);
            nindex++;
            // Cast to float so the exp fraction is not cut to a whole number.
            float lv = (float)PeeragesManager.MyPeeragesManager.GetCurrentExp() / (float)PeeragesManager.MyPeeragesManager.GetPeerageNeedEXP();
            string s = PeeragesManager.MyPeeragesManager.GetCurrentExp() + "/" + PeeragesManager.MyPeeragesManager.GetPeerageNeedEXP();
            sli_exp.sliderValue = lv;
            lb_exp.text = s;
        }
        else
        {
            if (nextGo.activeSelf)
            {
                nextGo.SetActive(false);
            }
        }

        string curStr = PeeragesManager.MyPeeragesManager.GetPeerageName(Hero.MyHero.myRoleData.mHeroPeerage.m_nLevel);
        if (string.IsNullOrEmpty(curStr))
        {
            loc_curTitle.Key = "Not";
        }
        else
        {
            loc_curTitle.Key = curStr;
        }

        contentPannel.Create(nindex);
        List<GameObject> childs = contentPannel.Childs;

        // Rows are filled in reverse: the first child gets m_Peerages[count-1] and the last gets
        // m_Peerages[0]. m_Peerages therefore needs at least as many entries as there are rows.
        int j=childs.Count - 1;
        for (int i = 0; i < childs.Count; i++)
        {
            GameObject go = childs[i];
            UITitleFrameElement eltm = go.GetComponent<UITitleFrameElement>();
            Peerages prg=PeeragesManager.MyPeeragesManager.m_Peerages[j];
            eltm.SetTitle(prg);
            j--;
        }

        // While Peeraged is true, every widget under the three buttons drops to alpha 0.15;
        // otherwise they are fully opaque.
        float f = PeeragesManager.MyPeeragesManager.Peeraged ? 0.15f : 1f;
        foreach (UIEventListener btn in btn_ctrs)
        {
            UIWidget[] widgets = btn.gameObject.GetComponentsInChildren<UIWidget>();
            foreach (UIWidget widget in widgets)
            {
                Color c = widget.color;
                c.a = f;
                widget.color = c;
            }
        }
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            bRefresh = true;
            RefreshCost();
            contentPannel.ResetPosition();
            if (Game.Instance.NetWorkOk())
            {
                Game.Instance.GetPeerageWard();
            }

        }
    }
    protected override void Update()
    {
        if (bRefresh)
        {
            Refresh();
            bRefresh = false;
        }
        base.Update();
    }

    private void RefreshCost()
    {
        // The loop index doubles as the tier, so loc_des, lb_Cost and sp_costType are read in
        // parallel and each needs at least loc_des.Length entries.
        for (int i = 0; i < loc_des.Length; i++)
        {
            int index = 0;
            int gold = 0;
            int costIndex = 0;
            PeeragesManager.MyPeeragesManager.GetPeerageAddExp(i,ref gold, ref index, ref costIndex);
            string[] strs=new string[]{gold.ToString()};
            loc_des[i].RepacleText=strs;
            loc_des[i].Key = "Contribute_Des_Gold";
            lb_Cost[i].text = index.ToString();
            // costIndex 0 shows the Gold sprite, and any other value shows Diamond.
            switch (costIndex)
            {
                case 0:
                    sp_costType[i].spriteName = "Gold";
                    break;
                default:
                    sp_costType[i].spriteName = "Diamond";
                    break;
            }
        }
    }
}

/*
 * Shows the branch mission list with an experience bar and a rank icon, and pops up a tooltip
 * listing attribute bonuses. Start wires the close and attribute buttons and subscribes Refresh
 * and refrushExp to BranchMissionManager events, and OnDestroy removes both subscriptions. Refresh
 * runs when the frame turns active or when the manager raises its refresh event. It fills the
 * dynamic list and then calls refrushExp. refrushExp updates the slider, the label and the icon,
 * and calls the manager's Init for the current group when the config table has an entry for it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class ActionFrame : IFrame {
    
    public UIDynamicListDragPannel contentPannel;
    public UIEventListener btn_Close;
	public UISlider m_slider;
	public UILabel lb_data;
    public UIEventListener btn_CurAttr;
    public UISprite sp_icon;
    /// <summary>
    /// Filled by the TryGetValue in refrushExp with the config entry for the current branch group.
    /// </summary>
    PeeragesConfig config;
	
	protected override void Start () {
		base.Start();
		this.btn_Close.onClick += delegate(GameObject ob) {
			CommonUIManager.Instance.HideAll();
		};
        btn_CurAttr.onClick += OnClickBtnAttr;
        // These handlers are removed again in OnDestroy, so the manager stops invoking them on a
        // destroyed frame.
        BranchMissionManager.MyManager.onRefreshMissionUI += Refresh;
		BranchMissionManager.MyManager.RefrushAttr += refrushExp;
	}

    void OnClickBtnAttr(GameObject go)
    {
        ShowAttr();
    }
	
	public override void OnLoad()
	{
		base.OnLoad();
	}
    private void OnDestroy()
    {
        BranchMissionManager.MyManager.onRefreshMissionUI -= Refresh;
		BranchMissionManager.MyManager.RefrushAttr -= refrushExp;
    }
    void Refresh()
    {
        // Events that arrive while the frame is hidden are ignored, because OnActive(true) calls
        // Refresh again anyway.
        if (!bActive)
            return;
		//开启爵位成就的时候不需要显示沙漏
		if(GlobalTools.Instance.onShaLou!=null){
			GlobalTools.Instance.onShaLou(false);
		}
        this.gameObject.SetActive(true);
        int elemNum = BranchMissionManager.MyManager.m_MissionShow.Count;
        // The loop below indexes childs[i] and MissionShow[i] up to elemNum, so Create must leave
        // at least that many children.
        contentPannel.Create(elemNum);
        List<GameObject> childs = contentPannel.Childs;
        for (int i = 0; i < elemNum; i++)
        {
            UIActionElement m_mission = childs[i].GetComponent<UIActionElement>();
            m_mission.m_nMissionID = BranchMissionManager.MyManager.MissionShow[i].m_MissionID;
            m_mission.m_nIndex = i;
            // Only the last row's Goto button becomes the hint target. With 3 missions, that is
            // the row at index 2.
            if (i == elemNum - 1)
            {
                this.RefreshElementHint(m_mission.btn_Goto.gameObject);
            }
        }

        //exp显示
        refrushExp();
    }
    void OnAtlasLoaded(UIAtlas atlas, string spriteName)
    {
        sp_icon.atlas = atlas;
        sp_icon.spriteName = spriteName;
    }
    void ShowAttr()
    {
        // A null or empty attribute array shows no tooltip at all.
        if (BranchMissionManager.MyManager.m_Peerages.m_Attr != null
            && BranchMissionManager.MyManager.m_Peerages.m_Attr.Length > 0)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < BranchMissionManager.MyManager.m_Peerages.m_Attr.Length; i++)
            {
                ExtraAttr s = BranchMissionManager.MyManager.m_Peerages.m_Attr[i];
                if (s.m_Attr > 0)
                {
                    // Each kept entry becomes the localized property name, two spaces, then the
                    // value. Entries whose m_Attr is zero or negative are left out.
                    string attrDes = EquipPropertyDefine.Instance.getEquipPropertyName((int)s.m_Index);
                    string attrDesName = Localization.instance.Get(attrDes);
                    sb.Append(attrDesName);
                    sb.Append("  ");
                    sb.Append(s.m_Attr.ToString());
                    if (i < BranchMissionManager.MyManager.m_Peerages.m_Attr.Length - 1)
                        sb.Append("\n");
                }
            }
            string attrAward = sb.ToString();
            // If every entry was skipped, the text is empty and no tooltip is shown.
            if (!string.IsNullOrEmpty(attrAward))
            {
                string str = Localization.instance.Get("AttrAddtionAward");
                System.Text.StringBuilder sb1 = new System.Text.StringBuilder();
                // These are NGUI colour tags: a yellow header and a green body, each closed with
                // [-].
                sb1.Append("[ffff00]");
                sb1.Append(str);
                sb1.Append("[-]\n");
                sb1.Append("[00ff00]");
                sb1.Append(attrAward);
                sb1.Append("[-]");
               
				// The tooltip is anchored at the current touch position, so it is meant to be
				// called from the click handler.
				ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, sb1.ToString());
            }

        }
    }

	/// <summary>
	/// The experience target is (group+1)*150, and group 0 gives the same 150. For example, group 2
	/// with 300 exp shows "300/450" and a slider value of about 0.667. The * 1.0f forces float
	/// division; integer division would give 0.
	/// </summary>
	void refrushExp()
	{
		//刷新经验值
		if(BranchMissionManager.MyManager.curBranchGroup==0)
		{
			//第一组每发的是150
			m_slider.sliderValue = ( BranchMissionManager.MyManager.curBranchEXP * 1.0f ) / 150;
			lb_data.text = BranchMissionManager.MyManager.curBranchEXP.ToString() + "/" + "150";
		}
		else
		{
			m_slider.sliderValue = ( BranchMissionManager.MyManager.curBranchEXP * 1.0f ) / ((BranchMissionManager.MyManager.curBranchGroup+1) * 150);
			lb_data.text = BranchMissionManager.MyManager.curBranchEXP.ToString() + "/" + ( (BranchMissionManager.MyManager.curBranchGroup+1) * 150 ).ToString();
		}
        //绘制图标
        if (PeeragesConfig.dic.TryGetValue(BranchMissionManager.MyManager.curBranchGroup, out config))
        {
            // The sprite name is set at once. The atlas arrives through the OnAtlasLoaded
            // callback, which sets the atlas and the name together.
            sp_icon.spriteName = config.Icon1;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(config.Icon1, OnAtlasLoaded);
        }

		//如果请求的界面到当前爵位的下一级的时候重新进行拉取界面信息
		if(PeeragesConfig.dic.ContainsKey(BranchMissionManager.MyManager.curBranchGroup))
			BranchMissionManager.MyManager.Init(BranchMissionManager.MyManager.curBranchGroup);
	}

	private void RefreshElementHint(GameObject ob)
	{
		string key = "btn_GoTo";
		UIEventListener listener = ob.GetComponent<UIEventListener>();
		if( listener != null )
		{
			// Removing the key before adding it keeps a single registration when Refresh runs more
			// than once.
			UIHintManager.RemoveHintBtn(key);
			UIHintManager.AddHintBtn(key,listener);
		}
	}
	
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if(active)
		{
			Refresh();
		}
	}
}

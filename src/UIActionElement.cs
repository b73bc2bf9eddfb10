/*
 * Displays one mission row in a list. Setting m_nMissionID and then m_nIndex picks the mission
 * from BranchMissionManager.MyManager.m_MissionShow and fills the title, description, progress,
 * icon and button state, and a null mission destroys the row. Start wires the gift-bag and goto
 * buttons and greys or labels the obtain button by reward status. When the reward can be taken,
 * clicking obtain tweens the row away, and RepositionImme then hides it, claims the gift, clears
 * the content panel and asks the manager to refresh the mission UI.
 */
using UnityEngine;

public class UIActionElement : MonoBehaviour {
    public UILabel lb_Title;
    public UILabel lb_Desc;
    public UILocalize loc_Progress;
    public UIEventListener btn_Goto;
    public UIEventListener btn_Obtain;
	public UIEventListener btn_GiftBag;
    public UILocalize loc_Obtain;
    SingleBranchMission mission;
    public UISprite sp_Completed;
	
	public UIGrid grid;
	
	public UISprite sp_Icon;
	
	public UIDynamicListDragPannel contentPannel;

    int missiID;
    /// <summary>
    /// Must be set before m_nIndex, because the m_nIndex setter reads it to look up the mission.
    /// </summary>
    public int m_nMissionID
    {
        get { return missiID; }
        set { missiID = value; }
    }

    int index;
    public int m_nIndex
    {
        get { return index; }
        set
        {
            index = value;
            // The stored index plays no part in the lookup; the mission comes from m_nMissionID,
            // and the display is rebuilt at once.
            mission = BranchMissionManager.MyManager.m_MissionShow[m_nMissionID];
            UpdateShow();
        }
    }

    /// <summary>
    /// True shrinks the row to zero scale when the reward is claimed. False slides it along local x
    /// by offset units, for example 1000 to the right with the default.
    /// </summary>
    public bool TweenScaleOrPositon = true;
    public float offset = 1000f;
	
	// Use this for initialization
	void Start () {
		// OnOpenContent is passed to ShowUI so the bag-content frame can be filled with this
		// mission's gift items.
		btn_GiftBag.onClick += (a) => {
			if(mission != null)
            {
				CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BAG_CONTENT_FRAME, OnOpenContent);
            }
		};
		
		btn_Goto.onClick += (a)=>{
			if(mission != null && mission.ActionButtonExist)
				mission.ClickButtonAction();
		};
		
		
		// Greys or enables the obtain button by reward status. Gift_None leaves the label key
		// unchanged.
		if(mission != null)
		{
			switch(mission.m_RewardStatus)
			{
			case GiftStatus.Gift_None:
                NGUITools.GrayGameObject(btn_Obtain.gameObject, true);
				break;
			case GiftStatus.Gift_Got:
                NGUITools.GrayGameObject(btn_Obtain.gameObject, true);
				loc_Obtain.Key = "Obtained";
				break;
			case GiftStatus.Gift_CanGet:
                NGUITools.GrayGameObject(btn_Obtain.gameObject, false);
				loc_Obtain.Key = "Obtain";
				break;
			}
		}
	}

    private void OnOpenContent()
    {
        BagContentFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_BAG_CONTENT_FRAME) as BagContentFrame;
        frame.Set(mission.GiftItem(),null,0);
    }

    void UpdateShow()
    {
        if (mission != null)
        {
            lb_Title.text = mission.Name;
            lb_Desc.text = mission.Desc;
            loc_Progress.RepacleText = mission.TargetDesc;
			loc_Progress.Key = "ActionProgress";
			
			// An atlas lookup happens only when the icon changes. The sprite name is set first and
			// set again in OnAtlasLoaded once the atlas arrives.
			if(sp_Icon.spriteName != mission.Icon)
			{
				sp_Icon.spriteName = mission.Icon;
				GameConfig.Instance.IconSet.FindAtlasBySpriteName(mission.Icon, OnAtlasLoaded);
			}
			

            UpdateBtnStat();
        }
        else
        {
            Destroy(this.gameObject);
        }


    }
	
	void OnAtlasLoaded(UIAtlas atlas,string spriteName)
	{
		sp_Icon.atlas = atlas;
		// Uses mission.Icon rather than the callback's spriteName, so the mission current at load
		// time decides the sprite.
		sp_Icon.spriteName = mission.Icon;
	}

    void UpdateBtnStat()
    {
        if (mission != null)
        {
            switch (mission.m_RewardStatus)
            {
                case GiftStatus.Gift_None:
					// Gift_None and Gift_CanGet re-activate the row. Gift_Got leaves its active
					// state and the goto button as they are.
					this.gameObject.SetActive(true);
				
                    btn_Goto.gameObject.SetActive(true);
                    NGUITools.GrayGameObject(btn_Obtain.gameObject, true);
                    sp_Completed.gameObject.SetActive(false);

                    break;
                case GiftStatus.Gift_Got:
                    NGUITools.GrayGameObject(btn_Obtain.gameObject, true);
                    loc_Obtain.Key = "Obtained";
                    break;
                case GiftStatus.Gift_CanGet:
					this.gameObject.SetActive(true);
                    btn_Goto.gameObject.SetActive(false);
                    NGUITools.GrayGameObject(btn_Obtain.gameObject, false);
                    loc_Obtain.Key = "Obtain";

                    sp_Completed.gameObject.SetActive(true);

                    // Once the mission is completed, the progress text keeps only the first
                    // TargetDesc entry.
                    if (mission.TargetDesc != null)
                    {
                        loc_Progress.RepacleText = new string[] { mission.TargetDesc[0] };
                    }
                    loc_Progress.Key = "ActionCompleted";

                    // Subscribes only while onClick has no handler, so repeated UpdateShow calls
                    // do not stack claim handlers.
                    if (btn_Obtain.onClick == null)
                    {
                        btn_Obtain.onClick += (a) =>
						{
							// The claim proceeds only while the goto button is hidden, which the
							// Gift_CanGet branch above sets up.
							if(!btn_Goto.gameObject.activeSelf)
							{
								if (TweenScaleOrPositon)
								{
									TweenScale scale = TweenScale.Begin(this.gameObject,0.5f,new Vector3(0,0,0));
									scale.eventReceiver = this.gameObject;
									// The tween calls RepositionImme by name on this GameObject
									// when it ends. Renaming that method stops the claim from
									// completing.
									scale.callWhenFinished = "RepositionImme";
								}
								else
								{
									TweenPosition pos = TweenPosition.Begin(this.gameObject,0.5f,new Vector3(this.gameObject.transform.localPosition.x+offset,this.gameObject.transform.localPosition.y,this.gameObject.transform.localPosition.z));
									pos.eventReceiver = this.gameObject;
									pos.callWhenFinished = "RepositionImme";
								}
							}
						};
                    }

                    break;
            }
        }
    }
	
	void RepositionImme()
	{				
		// The row is hidden and the grid is told to reposition so it can close the gap. The object
		// itself is destroyed one second later.
		this.gameObject.SetActive(false);
		grid.repositionNow = true;
		
		Destroy(this.gameObject,1);
		
		// The gift is claimed only after the tween finishes, not at the moment of the click.
		if(mission != null) mission.ApplyGetGift();
		
		if(null != contentPannel)
			contentPannel.RemoveAll();
		
		if(null != BranchMissionManager.MyManager.onRefreshMissionUI)
			BranchMissionManager.MyManager.onRefreshMissionUI();
	}
}

/*
 * Arena pre-fight screen for buying and resetting fight bonuses, and for starting or leaving the
 * duel. It also has a screen-recording toggle. For PK_Rank the bonus panel stays up until the
 * player starts. For guild, angel and mine duels the fight starts at once, from OnActive or from
 * Update. pkbegin is set by EnterPK and stops Update from starting the fight again on every frame.
 * Update also refreshes the remaining-time and cost labels each frame.
 */
using UnityEngine;

public class FightAttrAddFrame : IFrame {
	public UIEventListener btn_Reset;
	public UILabel lb_cost;
	public UIEventListener btn_start;
	public UIEventListener btn_end;
	public UIEventListener btn_close;
	
	public UICurAttrAddSlot[] curSlots;
	public UIRadomAtrrAddSlot[] randomSlots;
	
	public UIEventListener btn_Left;
	public UIEventListener btn_right;
	public UIDraggablePanel curDragPannel;
	
	public GameObject go_trr;
	public GameObject go_HPRecover;

	/// <summary>
	/// Cleared on every activation and set by EnterPK. While it is false, Update keeps checking the
	/// PK type.
	/// </summary>
	bool pkbegin = false;
	
	//录制部分
	public UIEventListener btn_on_off;
	public GameObject btn_parent;
	public UIEventListener btn_StartREC;
	public UIEventListener btn_Share;
	bool startRecord;
	public UILabel lb_Time;
	
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if(active)
		{
			pkbegin = false;
			
			if(ArenaManager.MyArenaManager.m_PkType == PKType.PK_Rank)
			{
				// Rank duels wait on this screen until start or close is pressed.
				ArenaManager.MyArenaManager.bcantmove = true;
				go_trr.SetActive(true);
				go_HPRecover.SetActive(true);
			}
			else if(ArenaManager.MyArenaManager.m_PkType == PKType.PK_Guild||ArenaManager.MyArenaManager.m_PkType == PKType.PK_Angell || ArenaManager.MyArenaManager.m_PkType == PKType.PK_Mine)
			{
				go_trr.SetActive(false);
				go_HPRecover.SetActive(false);
				EnterPK();
			}
			//录制部分
			startRecord = false;
			btn_StartREC.gameObject.SetActive(false);
		}
	}
	// Use this for initialization
	public override void OnLoad () {
		base.OnLoad ();
		
		btn_close.onClick += delegate(GameObject go) {
			go_trr.SetActive(false);
			EnterPK();
		};
		
		btn_Reset.onClick += delegate(GameObject go) {
			ArenaManager.MyArenaManager.ApplyRefreshBuff();
		};
		
		btn_start.onClick += delegate(GameObject go) {
			EnterPK();
			go_trr.SetActive(false);
		};
		
		btn_end.onClick += delegate(GameObject go) {
			go_trr.SetActive(false);
			ArenaManager.MyArenaManager.LeavePK();
		};
		
		btn_Left.onClick += delegate(GameObject go) {
			// Scrolling moves three grid cells at a time. Left works only from index 3 upward, and
			// right only up to index 9.
			if(curDragPannel.curGridIndex >= 3)
				curDragPannel.SpringTo(-3);
		};
		btn_right.onClick += delegate(GameObject go) {
			if(curDragPannel.curGridIndex <= 9)
				curDragPannel.SpringTo(3);
		};
		//录制部分
		btn_StartREC.onClick += 	new	UIEventListener.VoidDelegate(OnClickBtnStartREC);
		ArenaManager.MyArenaManager.onEnterArena += OnEnterArena;
	}

	void OnDestroy()
	{
		ArenaManager.MyArenaManager.onEnterArena -= OnEnterArena;
	}

	/// <summary>
	/// The duels fought against a list of opponents (rank, guild, angel, mine) start from this
	/// screen once their fighters stand (ArenaManager.PKReady); the others start by themselves.
	/// </summary>
	void OnEnterArena()
	{
		if (ArenaManager.MyArenaManager.IsControlPK)
		{
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ATTR_ADD_FRAME, null, false);
		}
	}
	//录制部分
	private void  OnClickBtnStartREC(GameObject go)
	{
		// Starting a recording first asks for confirmation, with OnOK as the OK callback. Stopping
		// toggles the state directly.
		if(startRecord==false)
		{
			MessageBox.Show("tip","Do not record more than 3 minute!!!",null,null,OnOK,null,false,MessageBox.MESSAGE_BOX_TYPE.OK_CANEL,MessageBox.MESSAGE_TYPE.TIP);
		}
		else
		{
			OnOK(null);
		}
	}
	
	private void OnOK(params object[] args)
	{
		// Flips the recording state; UpdateDes then sets the button sprite and starts or stops
		// SKBonjour recording to match it.
		startRecord=!startRecord;
		UpdateDes();
	}
	private void UpdateDes()
	{
		if(startRecord == false)
		{
			btn_StartREC.transform.FindChild("sprite").GetComponent<UISprite>().spriteName = "kaishi";
			SKBonjour.StopRecord();
		}
		else
		{
			btn_StartREC.transform.FindChild("sprite").GetComponent<UISprite>().spriteName = "tingzhi";
			SKBonjour.StartRecord();
		}
	}
	
	private void OnEnterPKCallBack()
	{
		TournamentStatusFrame	frame = (TournamentStatusFrame)CommonUIManager.Instance.GetFrame(ID_FRAME.ID_TOURNAMENT_STATUS);
		frame.begin = true;
		frame.go_Result.SetActive(false);
		frame.lb_Count.gameObject.SetActive(true);
		// The status frame's count starts at 3. Its label tweens from up to down over one second,
		// and then OnTimeEnd is sent to the status frame's object.
		frame.CurTime = 3;
		frame.lb_Count.text = "3";
		frame.lb_Count.transform.localPosition = frame.up;
		TweenPosition	tp = TweenPosition.Begin(frame.lb_Count.gameObject,1f,frame.down);
		tp.method = UITweener.Method.EaseIn;
		tp.callWhenFinished = "OnTimeEnd";
		tp.eventReceiver = frame.gameObject;
	}
	
	private void EnterPK()
	{
		pkbegin = true;
		CommonUIManager.Instance.ShowUI(ID_FRAME.ID_TOURNAMENT_STATUS, OnEnterPKCallBack, false);
		// The hero controller's OnBeginPK runs 3 seconds later, matching the 3 count shown in the
		// status frame.
		Hero.MyHero.m_Controller.Invoke("OnBeginPK",3f);
	}
	
	void UpdateCost()
	{
		int cost = ArenaManager.MyArenaManager.AddSlotCost;
		// Shows the cost as a number when it is positive; zero or less shows the localized "Not"
		// text.
		if (cost > 0)
		{
			lb_cost.text = cost.ToString();
		}
		else
		{
			lb_cost.text =Localization.instance.Get("Not");
		}
	}
	
	private void UpdateOther()
	{
		// A negative remaining time shows the fixed text 01:40.
		if((int)ArenaManager.MyArenaManager.m_fPKLeftTime<0)
		{
			lb_Time.text = "01:40";
			return;
		}
		System.TimeSpan	time = new System.TimeSpan(0,0,(int)ArenaManager.MyArenaManager.m_fPKLeftTime);
		
		// The seconds are formatted through a TimeSpan and then a DateTime. For example, 95
		// seconds gives "00:01:35", which prints as "01:35".
		lb_Time.text = System.Convert.ToDateTime( time.ToString()).ToString("mm:ss");
	}
	void Update () 
	{
		UpdateOther();
		UpdateCost();
		if(!pkbegin)
		{
			if(ArenaManager.MyArenaManager.m_PkType == PKType.PK_Rank)
			{
				if(!go_trr.activeSelf)
					go_trr.SetActive(true);
				if(!go_HPRecover.activeSelf)
					go_HPRecover.SetActive(true);
			}
			else if(ArenaManager.MyArenaManager.m_PkType == PKType.PK_Guild||ArenaManager.MyArenaManager.m_PkType == PKType.PK_Angell)
			{
				if(go_trr.activeSelf)
					go_trr.SetActive(false);
				if(go_HPRecover.activeSelf)
					go_HPRecover.SetActive(false);
				EnterPK();
			}
		}
		else
		{
			// Once the fight has started, the bonus panel is kept hidden.
			if(go_trr.activeSelf)
				go_trr.SetActive(false);
		}
	}
}

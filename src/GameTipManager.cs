/*
 * Queues configured game tips and shows them one at a time. Push adds an entry only if its id
 * exists in GameTipConfig.dic, then ShowQeque takes the first queued entry whose scene matches the
 * hero's location. A tip of type 0 shows a moving icon, and type 1 shows a tip frame. On click,
 * OnClickTip either moves the icon, ending in OnMoveEnd, or opens the configured frames, which
 * call back into OnShowFrame. The active id, its callback and its arguments live in shared fields
 * until that flow finishes. A separate list holds tip reasons without duplicates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameTipManager
{
	public static GameTipManager instance = new GameTipManager();
	
	public delegate void Callback(params object[] args);
	public class Params
	{
		public int id;
		public GameTipManager.Callback m_callBck;
		public object[] m_args;

	}
	public enum TIP_RESON
	{
		DEATH,
	}
	private Dictionary<int,Transform> m_Btns = new Dictionary<int,Transform>();
	private List<TIP_RESON> m_TipThing = new List<TIP_RESON>();
	
	private GameTipManager.Callback m_Call;
	private object[] m_args;

	/// <summary>
	/// Id of the tip now on screen, or -1 when none is shown; while it is 0 or more, ShowQeque
	/// shows nothing new.
	/// </summary>
	private int curId = -1;
	
	private UIBtnIconMove iconMove;
	private UIBtnTipFrame tipFrame;
	
	private LevelTipManager TipMnager = new LevelTipManager();
	
	private List<Params> m_Queqe = new List<Params>();
	
	/// <summary>
	/// Static resume point into the config's m_Op list; OnClickTip sets it to 0 and Clear does not
	/// reset it.
	/// </summary>
	private static int s_CurIndex = -1;

	public UIBtnTipFrame TipFrame
	{
		// Assigning the frame also hides it, so it stays hidden until ShowQeque activates it.
		set {tipFrame = value; if (null != tipFrame) tipFrame.gameObject.SetActive(false);}
	}
	
	public void PushTipReson(TIP_RESON reson)
	{
		if (!m_TipThing.Contains(reson)) 
		{
			m_TipThing.Add(reson);
		}

	}

	public bool IsContain(TIP_RESON reson)
	{
		return m_TipThing.Contains(reson);
	}
	public void RemoveReson(TIP_RESON reson)
	{
		if (m_TipThing.Contains(reson))
		{
			m_TipThing.Remove(reson);
		}
	}

	public UIBtnIconMove IconMove
	{
		set {iconMove = value; if (null != iconMove) iconMove.gameObject.SetActive(false);}
	}
	public void Init()
	{
		TipMnager.Init();

	}

	/// <summary>
	/// Resets the active tip, its callback and the queue, and hides both widgets; a pending
	/// callback is dropped without running.
	/// </summary>
	public void Clear()
	{
		curId = -1;
		m_args = null;
		m_Call = null;
		m_Queqe.Clear();
		
		if (null != iconMove) iconMove.gameObject.SetActive(false);
		if (null != tipFrame) tipFrame.gameObject.SetActive(false);

		m_TipThing.Clear();
	}

	
	public Transform GetMainTrs(int id)
	{
		foreach (UIBtnID btn in CommonUIManager.Instance.MainFrame.m_BtnIds)
		{
			if (null != btn && btn.m_ID == id) return btn.transform;
				
		}

		return null;
		
	}
	
	/// <summary>
	/// Completes a type-0 tip. It runs the stored callback, clears the stored state and then tries
	/// the next queued tip.
	/// </summary>
	public void OnMoveEnd()
	{
		curId = -1;
		iconMove.gameObject.SetActive(false);
		if (m_Call != null)
		{
			m_Call(m_args);
		}
		m_Call = null;
		m_args = null;
		ShowQeque();
	}

	
	private void OnShowFrame()
	{
		GameTipConfig config;
		if (false == GameTipConfig.dic.TryGetValue(curId, out config))
		{
			return;
		}
		// Each configured frame is opened with OnShowFrame as its callback, so this loop may run
		// several times. It resumes at s_CurIndex and advances past each frame found. For example,
		// with m_Op {A, B}, if B's frame is not found yet, s_CurIndex stays 1, and a later call
		// resumes at B.
		for (int i = s_CurIndex; i < config.m_Op.Length; i++)
		{
			ID_FRAME frameId = (ID_FRAME)config.m_Op[i];
			// These two frames send a request and return without advancing s_CurIndex, so the
			// callback below is not run on this pass.
			if (frameId == ID_FRAME.ID_SERVICE_ACTION_FRAME)  
			{
				ActivityManager.MyActivityManager.ApplyActivitiesInfo();
				return;
			}

			if (frameId == ID_FRAME.ID_GUILD_LIST_FRAME)  
			{
				MainFrame.MyFrame.ApplyGuidList();
				return;
			}
			
			//查找当前的调用Frame 也就是传进来的Frame并且根据参数来设置
			IFrame frame = CommonUIManager.Instance.GetFrame(frameId);
			if (null != frame)
			{
				s_CurIndex = i + 1;
				frame.SetParam(config.m_Params[i]);
			}
		}
		// Once every op has been handled, the tip is complete. Unlike OnMoveEnd, this does not
		// call ShowQeque, so the next tip waits for a later Push or ShowQeque call.
		if (s_CurIndex >= config.m_Op.Length)
		{
			curId = -1;
			if (m_Call != null)
			{
				m_Call(m_args);
			}
			m_Call = null;
			m_args = null;
			
		}
	}
		
	public void OnClickTip()
	{
		// Indexes the dictionary directly, so curId must name a configured tip.
		GameTipConfig info = GameTipConfig.dic[curId];
		UTools.__LogInfo("GameTipConfigID :" + curId + "********************");
		switch (info.m_Type)
		{
		case 0:
			UTools.__LogInfo("move to ID :" + info.m_Op[0] + "====================");
			// m_Op[0] is taken as a main-frame button id, and GetMainTrs returns null if no button
			// has that id.
			iconMove.MoveTo(GetMainTrs(info.m_Op[0]));
			break;
		case 1:
			s_CurIndex = 0;
			tipFrame.gameObject.SetActive(false);
			if (info.m_Op != null)
			{
				foreach (int ctrl in info.m_Op)
				{
					CommonUIManager.Instance.ShowUI((ID_FRAME)ctrl, OnShowFrame, false);
				}
				if (info.m_Menu >= 0)
				{
					CommonUIManager.Instance.Recheck = info.m_Menu;
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Returns the first queued entry whose config scene matches: m_Scene 0 requires the hero in
	/// the city, and 1 requires the hero out of it. Entries with other scene values, or ids no
	/// longer configured, are never chosen.
	/// </summary>
	private Params CurParam
	{
		get
		{
			foreach (Params param in m_Queqe)
			{
				if (GameTipConfig.dic.ContainsKey(param.id))
				{

					GameTipConfig config = GameTipConfig.dic[param.id];
					
					if (0 == config.m_Scene && Hero.MyHero.InCity)
					{
						return param;
					}
					if (1 == config.m_Scene && !Hero.MyHero.InCity)
					{
						return param;
					}
				}
			}
			
			return null;
		}
	}

	public bool IsShow
	{
		get { return tipFrame.gameObject.activeSelf || iconMove.gameObject.activeSelf;}
	}
	public void ShowQeque()
	{
		// Every early return leaves the queue intact, so a later call can still show the entry.
		if (UIStoryManager.IsStroy) return ;
		if (curId >= 0)
		{
			return;
		}
		
		
		if (CommonUIManager.Instance.IsAttachFrameActive) return;

		if (null == tipFrame || null == iconMove) return;
	
			
		if (m_Queqe.Count <= 0) return;
		
		
		Params param = CurParam;
		if (null == param) 
		{
			return ;
		}

		curId = param.id;
		
		m_Call = param.m_callBck;
		m_args = param.m_args;
		
		// The entry is removed once it becomes current, so only waiting tips remain in the queue.
		m_Queqe.Remove(param);
		
		GameTipConfig info = GameTipConfig.dic[curId];
		
		switch (info.m_Type)
		{
			case 0:
				iconMove.gameObject.SetActive(true);
				
				iconMove.SpName = info.m_Icon;
				iconMove.loc_Des.Key = info.m_des;
				iconMove.ToOrign();
				break;
			case 1:

				tipFrame.gameObject.SetActive(true);
				tipFrame.SpName = info.m_Icon;
				tipFrame.loc_Des.Key = info.m_des;
				break;

		}
	}

	public void Push(int id, Callback callBck, object[] args)
	{
		if (!GameTipConfig.dic.ContainsKey(id))
		{
			return;
		}
		Params param = new Params();
		param.m_args = args;
		param.m_callBck = callBck;
		param.id = id;
		m_Queqe.Add(param);
		ShowQeque();
	}

}

using System;
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// 城堡战管理器
/// </summary>
public class GuildPKManager
{
	public delegate void voidDelgate(); // void 委托
	private static GuildPKManager mInstance; // 实例
	public voidDelgate onOpenGuildCastleFrame;  // 打开城堡战界面委托
	public voidDelgate onGotGuardianList;       // 获取守护者列表委托
	public voidDelgate DefenderStateChangedHandler; // 防守者状态改变委托
	public voidDelgate OnFightOpponentHandler;      // 战斗委托

	/// <summary>
	/// 是否已经达到战斗时间
	/// </summary>
	public bool ReachWarTime = false; // 战斗时间到来的标志

	/// <summary>
	/// 城堡列表
	/// </summary>
	public Dictionary<int, GuildCastle> m_Castles = new Dictionary<int, GuildCastle>(); 

	/// <summary>
	/// 守护者列表
	/// </summary>
	public List<PKPlayerInfo> m_GuardianInfo = new List<PKPlayerInfo>();

	/// <summary>
	/// 公会成员列表
	/// </summary>
	public List<Lite.Guild.GuildMemberInfo> m_Guildmemberinfors = new List<Lite.Guild.GuildMemberInfo>();

	/// <summary>
	/// 是否可以领取奖励
	/// </summary>
	public bool m_bIsCanGetReward = false;

	/// <summary>
	/// 查看城堡时公共城堡ID
	/// </summary>
	public int CastleID = -1;
	/// <summary>
	/// 当前城堡领取奖励的状态
	/// </summary>
	public int giftstatus = -1;
	/// <summary>
	/// 当前选中的守护者在列表里的位置
	/// </summary>
	public int pkplayerinfex = -1;
	/// <summary>
	/// 当前可以攻击城堡的状态
	/// </summary>
	public int CastleStatus = -1;

	public GuildPKManager()
	{
		// Subscribes in the constructor, so the castle list only fills if the instance exists
		// before GuildCastleConfig loads.
		CSVHelper.CsvHelper.onCSVLoaded += new CsvHelper.OnCSVLoaded(OnCSVLoaded);
	}

	/// <summary>
	/// 公会城堡信息管理器
	/// </summary>
	/// <value>My manager.</value>
	public static GuildPKManager MyManager
	{
		get 
		{
			CreateInstance();
			return mInstance; 
		}

	}
	/// <summary>
	/// Creates the instance.
	/// </summary>
	public static void CreateInstance()
	{
		if (mInstance == null)
		{
			mInstance = new GuildPKManager();
		}
	}

	/// <summary>
	/// Raises the CSV loaded event.
	/// </summary>
	/// <param name="name">Name.</param>
	void OnCSVLoaded(String name)
	{
		// Matched by substring, so any CSV name containing "GuildCastleConfig" rebuilds the list.
		if (name.Contains("GuildCastleConfig"))
		{
			// The list is rebuilt from scratch, losing any guild ownership set before the reload.
			m_Castles.Clear();
			foreach(int nid in GuildCastleConfig.dic.Keys)
			{
				m_Castles[nid] = new GuildCastle();
				m_Castles[nid].m_nID = nid;
				m_Castles[nid].Clean();
			}
		}
	}

	/// <summary>
	/// 获得城堡数量
	/// </summary>
	/// <value>The CastleNum.</value>
	public int m_nCastleNum
	{
		get
		{
			return m_Castles.Count;
		}
	}

	/// <summary>
	/// 打开公会城堡信息界面
	/// </summary>
	public void ApplyOpenGuildCastleUI()
	{
		// Each request is sent only while the network is usable and then shows the busy indicator;
		// with no network nothing happens and no error is shown.
		if (Game.Instance.NetWorkOk())
		{
			//向服务器发送 城堡列表请求
			NetLogic.Instance.GetGuildCastleList();
			if (GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(true);
			}
		}
	}
	/// <summary>
	/// 申请领取公会城堡的时时奖励
	/// </summary>
	public void ApplyGetReward()
	{
		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.GetGuildCastleGift();
			if (GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(true);
			}
		}
	}
	/// <summary>
	/// 申请获得守护者列表
	/// </summary>
	public void ApplyGetGuardianList()
	{
		if (Game.Instance.NetWorkOk())
		{
			// Uses the current CastleID, so it must be set to the viewed castle first; while it is
			// -1 that value is sent.
			NetLogic.Instance.GetFangshouRoleList(CastleID);
			if (GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(true);
			}
		}
	}
	/// <summary>
	/// 设置守护者状态
	/// </summary>
	/// <param name="fangshouroldid">守护者角色ID</param>
	/// <param name="ntype">守护者状态</param>
	public void ApplySetDefendState(long fangshouroldid, int ntype)
	{
		// fangshouroldid is the guardian role id and ntype the new state; both are passed through
		// with the current CastleID.
		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.SetFangshouRole(CastleID, fangshouroldid, ntype);
			if (GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(true);
			}
		}
	}

	public void ApplyOpenGuildCastle()
	{
		// 发送打开公会城堡
		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.GetGuildCastleOpen(CastleID);
			if (GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(true);
			}
		}
	}
}

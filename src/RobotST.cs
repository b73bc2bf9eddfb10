/*
 * Per-bot record holding the account name, role type and sex, its Robot_logic, the status
 * Robot.Connect switches on, and the throttle timestamp and counter.
 */
using UnityEngine;
using System.Collections.Generic;

public class RobotST
{
	public string name;
	public long nId;
	public int type;
	public int sex;
	public ExitGames.Client.Photon.Lite.LitePeer peer;
	public GameStatus m_gamestatus;
	public Robot_logic m_Robotlogic;
	public System.Nullable<System.DateTime> dt;
    public int m_MissionId = 1;

	public int status=-1;
	public int DoCount=0;
    public List<InvGameItem> m_RobotBag = new List<InvGameItem>();
}

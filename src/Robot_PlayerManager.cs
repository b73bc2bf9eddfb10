/*
 * Shared singleton holding the RobotST bot list and, keyed by account name, each account's role
 * login data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//角色管理


public class Robot_PlayerManager	
{
	public static 	Robot_PlayerManager Instance=new Robot_PlayerManager();
	public System.Collections.ArrayList m_UserList;
	
		//玩家账户登陆数据
	public Dictionary<string,List<RoleLoginData>> m_UserData;

	public Robot_PlayerManager()
	{
		m_UserList=new System.Collections.ArrayList();
		m_UserData=new Dictionary<string, List<RoleLoginData>>();
	}
}

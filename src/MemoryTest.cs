/*
 * Load test that spawns batches of player models near the hero and registers them in
 * RoleTransformDict. Every ten seconds it sends each one toward a random nearby point. Start
 * stores the singleton and begins the repeating coroutine, while OnGUI adds or removes players.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MemoryTest : MonoBehaviour {

	// Use this for initialization
	void Start () {

		instance = this;
		StartCoroutine(callYieldFunction());
	}
	private static MemoryTest instance =null;
	public static MemoryTest Instance 
	{ 
		get { return instance; }
	}
	public Transform[] PlayerModels;
	/// <summary>
	/// Static count of spawned players, kept in step with m_TransHandle by the add and remove
	/// buttons.
	/// </summary>
	private static int nCount = 0;

	public List<Transform> m_TransHandle;

	void OnGUI()
	{

		if(GUI.Button(new Rect(0,50,100,50), "5 persions + " + nCount))
		{
			CreateLocalPlayerTest(1,1);
		}
		if(GUI.Button(new Rect(0,100,100,50), "5 persions -" ))
		{
			// Removes up to five players, newest first. The key is nCount+5 taken before the
			// decrement, matching the key used at creation: the 20th player was added as 25 and is
			// removed as 25.
			for(int i = 0 ;i < 5 && nCount >0;i++)
			{
				RoleTransformDict.Instance.RemoveLeaveRole(nCount+5);
				nCount--;
				m_TransHandle.RemoveAt(nCount);
			}
		}
        if (GUI.Button(new Rect(0, 150, 100, 50), "Clean"))
        {
        }
	}
	
	IEnumerator callYieldFunction()
	{
		UTools.__LogInfo("print first");
		yield return new WaitForSeconds(10);
		UTools.__LogInfo("print after 2 seconds");
		// Each player gets an offset of -20 to 19 in x and z, which sets its move direction and
		// end point; the coroutine then restarts itself.
		for(int i = 0;i < nCount && i < m_TransHandle.Count;i++)
		{        
			if(m_TransHandle[i] == null) continue;      
			
			Vector3 pos = m_TransHandle[i].position;
			Vector3 newPos = pos;
			newPos.x += Random.Range(-20,20);
			newPos.z += Random.Range(-20,20);
			Vector3 dir = newPos - pos;
			m_TransHandle[i].GetComponent<PlayerController>().SetMoveDirByInput(dir,false);
			
			m_TransHandle[i].GetComponent<PlayerController>().SetEndPoint(newPos);
			
			
		}
		StartCoroutine(callYieldFunction());
	}
	
	void Update()
	{
		callYieldFunction();
	}
	public void CreateLocalPlayerTest(int nRoleType,int nSex)
	{
		// Spawns 20 clones of PlayerModels[1] per call, each offset from the hero by -1 to 4 in x
		// and -2 to 3 in z.
		for(int i = 0 ; i < 20 ;i++)
		{
			nCount++;
			Vector3 v = Hero.MyHero.heroObj.transform.position;
			v.x += Random.Range(-1, 5);
			v.z += Random.Range(-2, 4);
			m_TransHandle.Add((Transform)(MonoBehaviour.Instantiate(Instance.PlayerModels[1], v, Hero.MyHero.heroObj.transform.rotation)));
			
			RoleData roleData = m_TransHandle[nCount-1].gameObject.GetComponent<RoleData>();
			
			roleData.RoleType = nRoleType;
			
			roleData.IsMaster = true;
			
			// 添加状态管理
			PlayerController pController= m_TransHandle[nCount-1].GetComponent<PlayerController>();
			
			PlayerInput m_PlayerInput = (PlayerInput)m_TransHandle[nCount-1].gameObject.AddComponent(typeof(PlayerInput));
			
			m_PlayerInput.m_PlayerCtrl = pController;
		
			RoleTransformDict.Instance.AddRoleTransform(nCount+5,m_TransHandle[nCount-1],false);
		}
	}
	

}

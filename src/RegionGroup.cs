/*
 * Sets up one level region: InstantiateObject activates the node set for the current difficulty,
 * collects monster UIDs from its RegionNodes' reborn points, picks chests through ActiveCases, and
 * turns on switches, monster switches and traps. ActiveCases must run while m_Cases still lists
 * every chest; afterwards m_Cases and m_RegionNodeScripts hold only the chosen chests and
 * collected nodes, and the getters return the filled UID lists.
 */
using System.Collections.Generic;
using UnityEngine;


//town point data
public class RegionGroup : MonoBehaviour
{
	//编号 指向关卡编号数字
	public int m_GroupID;
    public int m_CopyID;
	
	public GameObject[] m_RegionNodes;
	public GameObject[] m_RegionNodeNormal;
	public GameObject[] m_RegionNodeHard;
	public GameObject[] RegionNodeUsed
	{
		get 
		{ 
			// Difficulty 0, 1 and 2 pick the base, normal and hard node sets; any other value
			// falls back to the base set.
			switch(CopyManager.MyCopyManager.m_nCurrentDifficulty)
			{
			case 0:
				return m_RegionNodes;
			case 1:
				return m_RegionNodeNormal;
			case 2:
				return m_RegionNodeHard;
			default:
				return m_RegionNodes;
			}
		}
	}
	
    [HideInInspector]
    public List<int> m_MonsterUIDs = new List<int>();
    [HideInInspector]
    public List<int> m_CaseUIDs = new List<int>();

	public CasePointData[] m_Cases;
    //左边界 最小箱子数量
	public int m_MinCaseNum;
    //又边界 最大箱子数量
	public int m_MaxCaseNum;
	
	public GameObject[] m_Traps; 
    //机关列表
    public GameObject[] m_Switchs;
    //怪物触发的机关列表
    public TrapSwitch_Monster[] m_MonsterSwitchList;
    //在激活的node里寻找的物体列表
    public List<GameObject> m_AutoFindingList;
    
    [HideInInspector]
    public RegionNode[] m_RegionNodeScripts;

    public void InstantiateObject()
    {
    	List<RegionNode> l_scripts = new List<RegionNode>();
		
    	foreach(GameObject go in RegionNodeUsed)
		{
    	    // Activating first matters because GetComponentsInChildren without includeInactive
    	    // skips components under inactive objects.
    	    go.SetActive(true);
			RegionNode[] l_rgScrips = go.GetComponentsInChildren<RegionNode>();
			l_scripts.AddRange(l_rgScrips);
		}
		
		///<summary>
		///检查重复uid
		///</summary>
		List<RebornPointData> l_pointDatas = new List<RebornPointData>();
        foreach(var item in l_scripts)
        {
            l_pointDatas.AddRange(item.m_PointData);
        }
        foreach(var item in l_pointDatas)
        {
            foreach(var item2 in item.m_MonsterUIDs)
            {
                if(m_MonsterUIDs.Contains(item2))
                {
                    UTools.__LogInfo("duplicate monster id " + item2 );
                    // A UID already in the list is logged and skipped, so each monster UID is
                    // stored once.
                    continue;
                }
                this.m_MonsterUIDs.Add(item2);
            }
        }
        List<CasePointData> l_Cases = new List<CasePointData>();
        // Cases starts empty, so the Contains check in ActiveCases only sees chests chosen in this
        // call.
        ActiveCases(ref l_Cases);
        foreach(var item in l_Cases)
        {
            item.m_Obj.SetActive(true);
        }
		
        foreach(var item in m_Switchs)
        {
            item.SetActive(true);
        }
        foreach (var item in m_MonsterSwitchList)
        {
            item.gameObject.SetActive(true);
        }
		
        foreach (var item in m_Traps)
        {
            if (item != null)
                item.SetActive(true);
        }
		
        m_RegionNodeScripts = l_scripts.ToArray();
		// m_Cases is narrowed to the chosen chests, so later code sees only those.
		m_Cases = l_Cases.ToArray();
    }
	
	/// <summary>
	/// Repeats passes over m_Cases until at least m_MinCaseNum are chosen, stopping a pass at
	/// m_MaxCaseNum. Already active chests count first; others win when a roll of 0..99 is at most
	/// m_nPercent, so 50 gives 51 in 100. The minimum is capped at m_MaxCaseNum and the chest count,
	/// and a chest already chosen is skipped in later passes.
	/// </summary>
	private void ActiveCases(ref List<CasePointData> Cases)
	{
		int l_CaseNum = 0;
		// Example: min 5, max 3 and four chests give a minimum of 3, so the loop ends as soon as
		// three are chosen.
		int l_Minnum = Mathf.Min(m_MinCaseNum, m_MaxCaseNum, m_Cases.Length);
        int l_Maxnum = m_MaxCaseNum;
		
		while(l_CaseNum < l_Minnum)
		{
			foreach(var item in m_Cases)
			{
			    // Once the maximum is reached the pass stops; since the minimum never exceeds the
			    // maximum, this also ends the outer loop.
			    if(l_CaseNum >= l_Maxnum)
			    	break;
			
				if(item.m_bActive == true)
				{
					if(Cases.Contains(item))
						continue;
					Cases.Add(item);
					if(!m_CaseUIDs.Contains(item.m_CaseId))
						m_CaseUIDs.Add(item.m_CaseId);
                    else
                        UTools.__LogInfo("duplicate case UID " + item.m_CaseId);
					
					++l_CaseNum;
					continue;
				}
				
				int l_Rand = Random.Range(0, 100);
				if(l_Rand <= item.m_nPercent)
				{
					// Marking the chest active makes later passes treat it as already chosen and
					// skip it through Contains.
					item.m_bActive = true;
					Cases.Add(item);
					if(!m_CaseUIDs.Contains(item.m_CaseId))
						m_CaseUIDs.Add(item.m_CaseId);
                    else
                        UTools.__LogInfo("duplicate case UID " + item.m_CaseId);
					
					++l_CaseNum;
					continue;
				}
				    
			}
		}
	}
	
	public List<int> GetMonsterUIDs()
	{
		return m_MonsterUIDs;
	}
	
	public List<int> GetCaseUIDs()
	{
		return m_CaseUIDs;
	}
}

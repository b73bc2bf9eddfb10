/*
 * Shows every object in m_ObjToControl while a qualifying player is inside the trigger, and hides
 * them on exit. Unless VisOnStart is set, they are hidden 0.1 seconds after Start. When
 * m_KeepVisible is set, as TransPlace does, one exit leaves them shown and clears the flag.
 */
using UnityEngine;
using System.Collections;

public class VisibleController : MonoBehaviour 
{
	public GameObject [] m_ObjToControl;
	public bool VisOnStart = false;
	public bool m_KeepVisible{get;set;}
	
	// Use this for initialization
	void Start () 
	{
		if(!VisOnStart)
		{
			StartCoroutine(UnVisableDelay());
		}
	}

	IEnumerator UnVisableDelay()
	{
		// The objects stay active for the first 0.1 seconds before being hidden.
		yield return new WaitForSeconds(0.1f);
		for( int i=0; i < m_ObjToControl.Length; i++)
		{
			m_ObjToControl[i].SetActive(false);
		}
		yield break;
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if( other.CompareTag("Player") ) 
		{
			bool tFlag = true;
			if (Game.Instance.IsMultiPlayer())
			{
				RoleData data = other.gameObject.GetComponent<RoleData>();
				if (data != null && data.IsMaster == true)
					{          
						tFlag = true;
					}
				else
					{
						tFlag = false;
					}
			}
			if (tFlag)
			{
				for( int i=0; i < m_ObjToControl.Length; i++)
				{
					m_ObjToControl[i].SetActive(true);
				}
			}
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		if( other.CompareTag("Player") ) 
		{
			bool tFlag = true;
			if (Game.Instance.IsMultiPlayer())
			{
				RoleData data = other.gameObject.GetComponent<RoleData>();
				if (data != null && data.IsMaster == true)
					{          
						tFlag = true;
					}
				else
					{
						tFlag = false;
					}
			}
			if (tFlag)
			{
				// Each set of m_KeepVisible spares exactly one exit.
				if(m_KeepVisible)
				{
					m_KeepVisible = false;
				}
				else
				{
					for(int i=0; i < m_ObjToControl.Length; i++)
					{
						m_ObjToControl[i].SetActive(false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Shows all objects one frame after it starts.
	/// </summary>
	IEnumerator VisableObj()
	{
		yield return null;
		for(int i=0; i < m_ObjToControl.Length; i++)
		{
			m_ObjToControl[i].SetActive(true);
		}
	}

    /// <summary>
    /// Hides all objects one frame after it starts.
    /// </summary>
    IEnumerator UnVisableObj()
    {
        yield return null;
        for (int i = 0; i < m_ObjToControl.Length; i++)
        {
            m_ObjToControl[i].SetActive(false);
        }
    }

}

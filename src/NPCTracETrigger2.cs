/*
 * Guides the player toward an NPC. Each enable hides the common UI and shows the click-move hints.
 * Trigger entry adds the other hints and starts story m_StoryId, whose callback sends the NPC to
 * m_EndPos, hides the UI, deactivates this object and sets the auto-fight flag. Destroying it
 * removes both hint sets.
 */
using UnityEngine;

public class NPCTracETrigger2  : MonoBehaviour
{
	public GameObject m_TraceNpc;
	public string[] m_ClickMoveHintKey;
	public string[] m_OtherHintKey;
	public int m_StoryId = 106;
	public Vector3 m_EndPos = new Vector3(21.8f,0,80.0f);

	void Start()
	{
		
	}
	
	void OnEnable()
	{
		CommonUIManager.Instance.HideAll();

		foreach (string hint in m_ClickMoveHintKey)
		{
			if (!string.IsNullOrEmpty(hint))
			{
				UIHintManager.AddHint(hint);
			}
		}
	}
	
	void OnTriggerEnter()
	{
		foreach (string hint in m_OtherHintKey)
		{
			if (!string.IsNullOrEmpty(hint))
			{
				UIHintManager.AddHint(hint);
			}
		}
		
		UIStoryManager.StartStory(m_StoryId, OnTraceStart);
	}
	
	void OnTraceStart(int id, object[] args)
	{
		if (m_TraceNpc != null)
		{
			MonsterAI ai = null;
			ai = m_TraceNpc.GetComponent<MonsterAI>();
			if (ai != null)
			{
			    // Only X and Z of m_EndPos are used; the height is taken from the NPC.
			    m_EndPos.y = m_TraceNpc.transform.position.y ;
				ai.MonsterMoveTo(m_EndPos, 0.5f);
			}
			
		}

        CommonUIManager.Instance.HideAll();
		gameObject.SetActive(false);
        CopyManager.MyCopyManager.m_bIsShowAutoFight = true;
	}
	
	void OnDestroy()
	{
		foreach (string hint in m_ClickMoveHintKey)
		{
			if (!string.IsNullOrEmpty(hint))
			{
				UIHintManager.RemoeKey(hint);
			}
		}
		
		foreach (string hint in m_OtherHintKey)
		{
			if (!string.IsNullOrEmpty(hint))
			{
				UIHintManager.RemoeKey(hint);
			}
		}
	}
}

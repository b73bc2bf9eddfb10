/*
 * List row for a challenge player; setting CPI fills the labels, and a click requests that
 * player's details by name.
 */
using UnityEngine;

public class UIChalengeListSlot : MonoBehaviour {
    public UILabel lb_Rank;
    public UILabel lb_Name;
    public UILabel lb_Num;
    public UIEventListener btn;
    private ChallengePlayerInfo m_CPI;
	public int index;
	void Start()
	{
		btn.onClick+= delegate(GameObject go) {
			if(m_CPI!=null)
                NetLogic.Instance.AskOtherPeopleInfo(m_CPI.m_PlayerName);
		};		
	}
    public ChallengePlayerInfo CPI
    {
        set {
            m_CPI = value;
			// The rank label shows the index field, so index must be set before CPI; lb_Num shows
			// m_nRank. A null value updates only the rank label.
			lb_Rank.text = index.ToString();
            if (m_CPI != null)
            {
                lb_Name.text = m_CPI.m_PlayerName;
                lb_Num.text = m_CPI.m_nRank.ToString();
            }

        }
    }
}

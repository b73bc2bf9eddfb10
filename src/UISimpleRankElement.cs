/*
 * Shows one row of an arena award table. Setting m_nIndex asks ArenaManager for that tier's award
 * score and rank bounds, then fills both labels.
 */
using UnityEngine;

public class UISimpleRankElement : MonoBehaviour
{
	public UILocalize loc_Rank;
	public UILabel lb_AwardScore;
	int nIndex;
	public int m_nIndex
	{
		set
		{
			nIndex = value;
			UpdateText();
		}
		
		get
		{
			return nIndex;
		}
	}
	
	void Start(){
		
	}
	
	void UpdateText(){
		int myRank = 0;
		int myMaxRank = 0;
		int baseScore=ArenaManager.MyArenaManager.ArenaWard(m_nIndex, ref myRank, ref myMaxRank);
		// A zero lower rank, or equal bounds, shows a single rank: bounds 5 and 5 give "5".
		// Otherwise a range is shown, such as "4-10".
		if(myRank==0 || myRank == myMaxRank)
		{		
			loc_Rank.RepacleText = new string[] {myMaxRank.ToString()};
			loc_Rank.Key = "FightAwardRange";
		}
		else{
			loc_Rank.RepacleText = new string[] {myRank+"-"+myMaxRank};
			loc_Rank.Key = "FightAwardRange";
		}
		
		lb_AwardScore.text=baseScore.ToString();
		return;
	}
}

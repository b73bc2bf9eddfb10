/*
 * Holds one challenge opponent's display data and builds an icon name from its type and sex.
 */
using UnityEngine;

public class ChallengePlayerInfo
{
	public string m_PlayerName = string.Empty;

	public int m_nPlayerID;

	public int m_nFightPower;

	public int m_nPlayerType;

	public int m_nPlayerLevel;

	public int m_nSex;
	
	public int m_nRank;

	public string m_PlayerIcon
	{
		get
		{
			string toRet = null;
			// Types 1, 2 and 3 pick a class name; any other value, including 0, falls back to the
			// first.
			switch (m_nPlayerType)
			{
				case 1:
					toRet = "warrior";
					break;
					
				case 2:
					toRet = "ranger";
					break;
					
				case 3:
					toRet = "mage";
					break;
					
				default:
					toRet = "warrior";
					break;
			}
			
			// Only 0 adds the boy suffix; any other value adds the girl one, so type 3 with sex 1
			// gives "mage_girl".
			if (m_nSex == 0)
			{
				toRet += "_boy";
			}
			else
			{
				toRet += "_girl";
			}
			
			return toRet;
		}
	}
}

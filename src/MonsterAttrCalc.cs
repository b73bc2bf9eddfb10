/*
 * Computes monster stats from one shared 20-column role row. GetDataFromConfig copies the row for
 * a type into the static buffer, and every getter reads whichever row was loaded last, so a call
 * for a new monster type must come before its getters.
 */
using UnityEngine;

public static class MonsterAttrCalc
{
	private static int[] m_Data = new int[20];

	public static void Init()
	{
		RoleAttrDatabase.Instance.Init();
	}

	public static bool GetDataFromConfig(int roleTypeID)
	{
		return RoleAttrDatabase.Instance.GetAttrGroupData(roleTypeID, ref MonsterAttrCalc.m_Data);
	}

	public static int GetMonsterMaxHp(int monsterLevel)
	{
		int baseValue = MonsterAttrCalc.m_Data[3];
		int growth = MonsterAttrCalc.m_Data[4];
		int extra = MonsterAttrCalc.m_Data[9];
		// Base 10, growth 2 at level 5 with extra 50 gives 50 + 20 × 4 = 130.
		return extra + (baseValue + growth * monsterLevel) * 4;
	}

	public static int GetMonsterAttackPower(int monsterLevel)
	{
		int baseValue = MonsterAttrCalc.m_Data[1];
		int growth = MonsterAttrCalc.m_Data[2];
		int extra = MonsterAttrCalc.m_Data[14];
		return extra + (baseValue + growth * monsterLevel) * 2;
	}

	public static int GetMonsterDefPower(int monsterLevel)
	{
		int baseValue = MonsterAttrCalc.m_Data[5];
		int growth = MonsterAttrCalc.m_Data[6];
		int extra = MonsterAttrCalc.m_Data[15];
		return extra + (baseValue + growth * monsterLevel) * 2;
	}

	public static int GetMonsterDodgeRate(int monsterLevel)
	{
		int baseValue = MonsterAttrCalc.m_Data[7];
		int growth = MonsterAttrCalc.m_Data[8];
		int extra = MonsterAttrCalc.m_Data[16];
		int total = extra + (baseValue + growth * monsterLevel) * 2;
		// Same curve as the hero dodge: a total of 100 gives 1200.
		float rate = Mathf.Sqrt((float)total) * 0.012f;
		return (int)(rate * 10000f);
	}

	public static int GetMonsterHitRate()
	{
		return MonsterAttrCalc.m_Data[17];
	}

	public static int GetMonsterDropExp()
	{
		int expValue = MonsterAttrCalc.m_Data[18];
		// Integer division keeps only whole ten-thousands: 25000 gives 100 + 50 × 2 = 200.
		return 100 + 50 * (expValue / 10000);
	}
}

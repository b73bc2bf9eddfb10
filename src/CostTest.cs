/*
 * Times code spans: CostStart stores a shared static start time, and CostEnd logs the milliseconds
 * elapsed since the latest stamp under the given label.
 */
using System;
using UnityEngine;

public class typeTest
{
	public int nc;
	public int nd;
}

#region typetest
public class LevelData
{
	int nLevel;
	int nIndexMin;
	int nIndexMax;
}
#endregion typetest

public class CostTest
{
	public static DateTime dt;
	public static void CostStart()
	{
		dt = System.DateTime.Now;
	}
	
	public static void CostEnd(string strFun)
	{
		TimeSpan ts = System.DateTime.Now - dt;
		UTools.__LogInfo(strFun+" :timeCost = "+ts.TotalMilliseconds);
	}
}

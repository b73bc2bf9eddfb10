/*
 * Temporary-join mission type with no behaviour of its own; its shared instance relies entirely on
 * MissionLogic.
 */
using UnityEngine;


/********************************************************************
    created:    2012/03/28
    filename:   TempMission.cs
	
    purpose:    临时加入类型任务处理类
*********************************************************************/

public class TempMission : MissionLogic
{
    public static readonly TempMission instance = new TempMission();
}

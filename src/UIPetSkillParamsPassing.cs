/*
 * Static state shared between pet skill screens: the skill picked for level-up (set by
 * UIPetSkillSlot), an experience total, and lists of chosen items and checked objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPetSkillParamsPassing 
{
    public static List<InvGameItem> choosedItemList = new List<InvGameItem>();

    public static List<GameObject> checkedGameObject = null;

	private static int totalExp=0;

	public static int TotalExp
	{
		get
		{
			return totalExp;
		}
		
		set
		{
			totalExp = value;
		}
	}

	private static InvGameItem passingItem;
	public static InvGameItem PassingItem
	{
		get
		{
			return passingItem;
		}
		
		set
		{
			passingItem = value;
		}
	}
}

/*
 * Holds static state shared by the soul stone passing screens: the item being passed, the
 * accumulated experience, the chosen items and the checked objects. The values stay until code
 * resets them, and checkedGameObject starts as null.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISoulStoneParamsPassing
{
    static int totalExp = 0;

    static InvGameItem passingItem = null;

    public static List<InvGameItem> choosedItemList = new List<InvGameItem>();

    public static List<GameObject> checkedGameObject;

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

/*
 * Serializable data for shop items and UI function entries; FuncContent equality depends only on
 * the name.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class SellItem
{
    public int ItemID;
    public int CostType;
    public int ItemCost;

    public SellItem()
    {
        ItemID = 0;
    }
}

[System.Serializable]
public class FuncContent
{
    public FuncUI m_FuncType;          //功能是什么
    public ID_FRAME[] m_FuncIDs;       //功能的子功能
    public string m_FuncName;          //功能的名字
    public string m_IconName;          //功能的图标
    public int mMissionId = -1;

    /// <summary>
    /// Compares names only; entries with different types but the same name count as equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        FuncContent fc = (FuncContent)obj;
        if (fc.m_FuncName == m_FuncName)
        {
            return true;
        }
        return false;
    }
}

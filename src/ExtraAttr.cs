/*
 * Holds one extra item attribute, keeping its value in obscured fields and mapping its quality
 * tier to display colors. QualityColor, AttrMax and GetQualityColorHex look up m_nItemLv in
 * ItemQuality.dic and treat that entry's nMaxLv minus one as the top tier. If there is no entry,
 * the color falls back to pale white and AttrMax is false.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
// 额外属性组
[Serializable]
public class ExtraAttr
{
    public ItemAddAttr m_Index;
    public ObscuredFloat Attr = 0f;
    public ObscuredInt PureAttr = 0;

    public int m_Attr
    {
        get
        {
            // Truncates Attr to an int, which drops the fraction the setter added, then adds
            // PureAttr. For example, Attr 12.05 and PureAttr 3 gives 15.
            return (int)(float)Attr + (int)PureAttr;
        }
        set
        {
            // Adds a random fraction between 0.01 and 0.09. It stays below 1, so the getter's
            // truncation returns the same value for non-negative input. Only Attr is overwritten;
            // PureAttr is kept.
            float f = UnityEngine.Random.Range(0.01f, 0.09f);
            Attr = (float)value + f;
        }
    }
    public int m_nItemLv = 0;
    public int m_nQuality = 0;

    public Color EexternColor
    {
        get
        {
            uint hex = 0x3BFF22FF;
            // Here m_nQuality is a fixed tier index from 0 to 3, not banded against the item
            // level; any other value, including negatives, gets gold-yellow.
            if (m_nQuality == 0)
                hex = 0x3BFF22FF; // 绿
            else if (m_nQuality == 1)
                hex = 0x05E5DDFF; // 深蓝
            else if (m_nQuality == 2)
                hex = 0x8902F1FF;  // 紫
            else if (m_nQuality == 3)
                hex = 0xE98209FF; // 金
            else
                hex = 0xFFD700FF;

            return NGUIMath.HexToColor(hex);
        }
    }
    public Color QualityColor
    {
        get
        {
            uint hex = 0xF9F9CFFF; // 普通白色
            if (ItemQuality.dic.ContainsKey(m_nItemLv))
            {
                int nmaxLv = ItemQuality.dic[m_nItemLv].nMaxLv - 1;
                if (m_nQuality == nmaxLv)
                    hex = 0xFFD700FF;  // 最高品质
                else if (m_nQuality < nmaxLv && m_nQuality > nmaxLv - 5)
                    hex = 0xE98209FF;  // 金
                else if (m_nQuality < nmaxLv && m_nQuality > nmaxLv - 15)
                    hex = 0x8902F1FF;  // 紫
                else if (m_nQuality < nmaxLv && m_nQuality > nmaxLv - 30)
                    hex = 0x05E5DDFF;  // 深蓝
                else
                    hex = 0x3BFF22FF; // 绿
            }
            return NGUIMath.HexToColor(hex);
        }
    }
    public bool AttrMax
    {
        get
        {
            if (ItemQuality.dic.ContainsKey(m_nItemLv))
            {
                int nmaxLv = ItemQuality.dic[m_nItemLv].nMaxLv - 1;
                if (m_nQuality == nmaxLv)
                    return true;// 最高品质
            }
            return false;
        }
    }
    public string GetQualityColorHex()
    {
        string hex = "F9F9CF"; // 普通白色
        if(ItemQuality.dic.ContainsKey(m_nItemLv))
        {
            int nmaxLv = ItemQuality.dic[m_nItemLv].nMaxLv - 1;
            // Same banding as QualityColor, but returns a six-digit string with no alpha.
            if (m_nQuality == nmaxLv)
                hex = "FFd700";  // 最高品质
            else if (m_nQuality < nmaxLv && m_nQuality > nmaxLv - 5)
                hex = "E98209";  // 金
            else if (m_nQuality < nmaxLv && m_nQuality > nmaxLv - 15)
                hex = "8902F1";  // 紫
            else if (m_nQuality < nmaxLv && m_nQuality > nmaxLv - 30)
                hex = "05E5DD";  // 深蓝
            else
                hex = "3BFF22"; //绿
        }
        return hex;
    }

    public static string GetMaxQualityColorHex(int quality)
    {
        string hex = "FFD700";  // 金

        return hex;
    }
}

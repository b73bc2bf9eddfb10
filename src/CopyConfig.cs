/*
 * Loads the CopyConfig CSV table into a static dictionary of CopyConfig records keyed by
 * m_nCopyID. load hands OnLoaded to CsvHelper.ParseCSV as its callback. OnLoaded empties dic, then
 * builds one record from each non-empty row from the fourth on, reading cells by fixed position
 * from column 0 to column 44. Integer cells go through int.TryParse and the one decimal cell
 * through an invariant-culture float parse. List cells go through CsvHelper.ToIntArray or
 * ToStringArray, and text cells are copied as they are. Other code can find a copy in dic only
 * after that callback has run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using CSVHelper;

[System.Serializable]
public class CopyConfig
{
    /// <summary>
    /// Column 0, which is also the dictionary key; an empty or non-integer cell leaves 0, so such
    /// rows share key 0.
    /// </summary>
    public int m_nCopyID;
    public int m_nGroupid;
    /// <summary>
    /// Column 2, kept as the raw cell text; it is null only when the row has fewer than three
    /// cells.
    /// </summary>
    public string m_nGroupIcon;
    public int m_nCopyType;

    /// <summary>
    /// The m_nCopyType values of the multiplayer copies, as CopyType numbers them.
    /// </summary>
    public enum CopyType
    {
        /// <summary>
        /// Each member takes its number from the top-level CopyType, so the two enums stay in step
        /// when those values change.
        /// </summary>
        CopyType_Multi_Copy_3V3 = (int)global::CopyType.CopyType_Multi_Copy_3V3,
        CopyType_Multi_Copy_Qizi = (int)global::CopyType.CopyType_Multi_Copy_Qizi
    }
    /// <summary>
    /// Columns 4 to 9 fill the six integer fields from here to m_nMinLv, in order.
    /// </summary>
    public int m_nCompleteType;
    public int m_nCompleteCoefficient;
    public int m_nCanCleanout;
    public int m_nNeedMission;
    public int m_nNeedCopy;
    public int m_nMinLv;
    /// <summary>
    /// Columns 10, 11 and 12, copied as text without any check.
    /// </summary>
    public string m_CopyNameKey;
    public string m_CopyDesc;
    public string m_SceneName;
    /// <summary>
    /// Columns 13 to 16, each turned into an int array by CsvHelper.ToIntArray.
    /// </summary>
    public int[] m_nTime;
    public int[] m_nUsePotion;
    public int[] m_nCount;
    public int[] m_nDamage;
    public int m_nRegionGroup;
    /// <summary>
    /// Columns 18 to 23, in field order through m_nItem, all parsed by ToIntArray.
    /// </summary>
    public int[] m_nExpAward;
    public int[] m_nGoldAward;
    public int[] m_nGemAward;
    public int[] m_nSuitCase;
    public int[] m_nSpirit;
    public int[] m_nItem;
    /// <summary>
    /// Columns 24, 25 and 26 hold m_nStory, m_SendSuccess and m_CanAutoFight as integers.
    /// </summary>
    public int m_nStory;
    public int m_SendSuccess;
    public int m_CanAutoFight;
    /// <summary>
    /// Column 27 and the only floating-point field; it is separate from the integer m_nLimitTime,
    /// which column 32 fills.
    /// </summary>
    public float m_fLimitTime;
    public int m_nItemRate;
    /// <summary>
    /// Columns 29 and 30 are int arrays; m_NeedItemNum after them comes from column 31.
    /// </summary>
    public int[] m_nNeedGamePoint;
    public int[] m_nNeedItem;
    public int m_NeedItemNum;
    public int m_nLimitTime;
    /// <summary>
    /// Column 33 as an int array, with column 34 for m_nReviveButton and column 35 for
    /// m_nFightPower.
    /// </summary>
    public int[] m_nBuyMaxTime;
    public int m_nReviveButton;
    public int[] m_nFightPower;
    public int m_bIsExpFuben;
    public string m_IconName;
    public int[] m_nItems;
    /// <summary>
    /// Columns 39 and 40, split into string arrays by CsvHelper.ToStringArray; column 38 before
    /// them is an int array.
    /// </summary>
    public string[] m_ItemIcons;
    public string[] m_ItemDes;
    /// <summary>
    /// Column 41; columns 42, 43 and 44 then give the group name key, the colour array and the
    /// title text.
    /// </summary>
    public int m_Difficulty;
    public string m_GroupNameKey;
    public int[] m_Fbcolour;
    public string m_CopyTitleName;

    /// <summary>
    /// OnLoaded clears and refills this same dictionary object, so a reference to it stays valid
    /// across reloads while its contents change.
    /// </summary>
    public static Dictionary<int, CopyConfig> dic = new Dictionary<int, CopyConfig>();
    /// <summary>
    /// Starts the load; the table is filled only when CsvHelper calls OnLoaded.
    /// </summary>
    public static void load()
    {
        CsvHelper.ParseCSV("CopyConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        // Clearing first makes a reload replace the whole table, so copies absent from the new
        // rows disappear.
        dic.Clear();
        // Rows 0 to 2 never become records; data begins at index 3.
        for (int i = 3; i < rows.Count; i++)
        {
            var row = rows[i];
            var str = row.ToArray();
            // A row with no cells at all is skipped rather than stored under key 0.
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new CopyConfig();

            // Each numeric cell is read only if the row reaches that column and the cell is not
            // empty; otherwise the field keeps 0. A cell that fails to parse also ends as 0,
            // because TryParse writes 0 to the field on failure; for example, "12a" gives 0.
            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.m_nCopyID); //m_nCopyID
            }

            if (str.Length > 1 && !string.IsNullOrEmpty(str[1]))
            {
                int.TryParse(str[1], out config.m_nGroupid); //m_nGroupid
            }

            if (str.Length > 2)
            {
                config.m_nGroupIcon = str[2];
            }

            if (str.Length > 3 && !string.IsNullOrEmpty(str[3]))
            {
                int.TryParse(str[3], out config.m_nCopyType); //m_nCopyType
            }

            if (str.Length > 4 && !string.IsNullOrEmpty(str[4]))
            {
                int.TryParse(str[4], out config.m_nCompleteType); //m_nCompleteType
            }

            if (str.Length > 5 && !string.IsNullOrEmpty(str[5]))
            {
                int.TryParse(str[5], out config.m_nCompleteCoefficient); //m_nCompleteCoefficient
            }

            if (str.Length > 6 && !string.IsNullOrEmpty(str[6]))
            {
                int.TryParse(str[6], out config.m_nCanCleanout); //m_nCanCleanout
            }

            if (str.Length > 7 && !string.IsNullOrEmpty(str[7]))
            {
                int.TryParse(str[7], out config.m_nNeedMission); //m_nNeedMission
            }

            if (str.Length > 8 && !string.IsNullOrEmpty(str[8]))
            {
                int.TryParse(str[8], out config.m_nNeedCopy); //m_nNeedCopy
            }

            if (str.Length > 9 && !string.IsNullOrEmpty(str[9]))
            {
                int.TryParse(str[9], out config.m_nMinLv); //m_nMinLv
            }

            if (str.Length > 10)
            {
                config.m_CopyNameKey = str[10]; //m_CopyNameKey
            }

            if (str.Length > 11)
            {
                config.m_CopyDesc = str[11]; //m_CopyDesc
            }

            if (str.Length > 12)
            {
                config.m_SceneName = str[12]; //m_SceneName
            }

            // Array columns skip the empty-cell check, so an empty cell is still handed to
            // ToIntArray; only a row too short to reach the column leaves the array null.
            if (str.Length > 13)
            {
                config.m_nTime = CsvHelper.ToIntArray(str[13]); //m_nTime
            }

            if (str.Length > 14)
            {
                config.m_nUsePotion = CsvHelper.ToIntArray(str[14]); //m_nUsePotion
            }

            if (str.Length > 15)
            {
                config.m_nCount = CsvHelper.ToIntArray(str[15]); //m_nCount
            }

            if (str.Length > 16)
            {
                config.m_nDamage = CsvHelper.ToIntArray(str[16]); //m_nDamage
            }

            if (str.Length > 17 && !string.IsNullOrEmpty(str[17]))
            {
                int.TryParse(str[17], out config.m_nRegionGroup); //m_nRegionGroup
            }

            if (str.Length > 18)
            {
                config.m_nExpAward = CsvHelper.ToIntArray(str[18]); //m_nExpAward
            }

            if (str.Length > 19)
            {
                config.m_nGoldAward = CsvHelper.ToIntArray(str[19]); //m_nGoldAward
            }

            if (str.Length > 20)
            {
                config.m_nGemAward = CsvHelper.ToIntArray(str[20]); //m_nGemAward
            }

            if (str.Length > 21)
            {
                config.m_nSuitCase = CsvHelper.ToIntArray(str[21]); //m_nSuitCase
            }

            if (str.Length > 22)
            {
                config.m_nSpirit = CsvHelper.ToIntArray(str[22]); //m_nSpirit
            }

            if (str.Length > 23)
            {
                config.m_nItem = CsvHelper.ToIntArray(str[23]); //m_nItem
            }

            if (str.Length > 24 && !string.IsNullOrEmpty(str[24]))
            {
                int.TryParse(str[24], out config.m_nStory); //m_nStory
            }

            if (str.Length > 25 && !string.IsNullOrEmpty(str[25]))
            {
                int.TryParse(str[25], out config.m_SendSuccess); //m_SendSuccess
            }

            if (str.Length > 26 && !string.IsNullOrEmpty(str[26]))
            {
                int.TryParse(str[26], out config.m_CanAutoFight); //m_CanAutoFight
            }

            if (str.Length > 27 && !string.IsNullOrEmpty(str[27]))
            {
                // float.TryParse uses the invariant culture, so a decimal written with a period
                // reads the same under any locale.
                float.TryParse(str[27], NumberStyles.Float, CultureInfo.InvariantCulture, out config.m_fLimitTime); //m_fLimitTime
            }

            if (str.Length > 28 && !string.IsNullOrEmpty(str[28]))
            {
                int.TryParse(str[28], out config.m_nItemRate); //m_nItemRate
            }

            if (str.Length > 29)
            {
                config.m_nNeedGamePoint = CsvHelper.ToIntArray(str[29]); //m_nNeedGamePoint
            }

            if (str.Length > 30)
            {
                config.m_nNeedItem = CsvHelper.ToIntArray(str[30]); //m_nNeedItem
            }

            if (str.Length > 31 && !string.IsNullOrEmpty(str[31]))
            {
                int.TryParse(str[31], out config.m_NeedItemNum); //m_NeedItemNum
            }

            if (str.Length > 32 && !string.IsNullOrEmpty(str[32]))
            {
                int.TryParse(str[32], out config.m_nLimitTime); //m_nLimitTime
            }

            if (str.Length > 33)
            {
                config.m_nBuyMaxTime = CsvHelper.ToIntArray(str[33]); //m_nBuyMaxTime
            }

            if (str.Length > 34 && !string.IsNullOrEmpty(str[34]))
            {
                int.TryParse(str[34], out config.m_nReviveButton); //m_nReviveButton
            }

            if (str.Length > 35)
            {
                config.m_nFightPower = CsvHelper.ToIntArray(str[35]); //m_nFightPower
            }

            if (str.Length > 36 && !string.IsNullOrEmpty(str[36]))
            {
                int.TryParse(str[36], out config.m_bIsExpFuben); //m_bIsExpFuben
            }

            if (str.Length > 37)
            {
                config.m_IconName = str[37]; //m_IconName
            }

            if (str.Length > 38)
            {
                config.m_nItems = CsvHelper.ToIntArray(str[38]); //m_nItems
            }

            if (str.Length > 39)
            {
                config.m_ItemIcons = CsvHelper.ToStringArray(str[39]); //m_ItemIcons
            }

            if (str.Length > 40)
            {
                config.m_ItemDes = CsvHelper.ToStringArray(str[40]); //m_ItemDes
            }

            if (str.Length > 41 && !string.IsNullOrEmpty(str[41]))
            {
                int.TryParse(str[41], out config.m_Difficulty); //m_Difficulty
            }

            if (str.Length > 42)
            {
                config.m_GroupNameKey = str[42]; //m_GroupNameKey
            }

            if (str.Length > 43)
            {
                config.m_Fbcolour = CsvHelper.ToIntArray(str[43]); //m_Fbcolour
            }

            // Column 44 is the last one read; any later cells in the row are ignored.
            if(str.Length > 44)
            {
                config.m_CopyTitleName = str[44];
            }

            // The indexer overwrites instead of throwing, so when two rows share an ID the later
            // one wins.
            dic[config.m_nCopyID] = config;
        }
    }
}

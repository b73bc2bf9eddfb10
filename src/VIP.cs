/*
 * Loads the VIP table into the static VIP.dic, one VIP object per data row, keyed by the value in
 * the row's first column. load passes the table name and OnLoaded to CsvHelper.ParseCSV. OnLoaded
 * then empties dic, skips the first three rows, and maps each later row's cells by position onto
 * the public fields in declaration order, from column 0 (VIPLevel) to column 35 (LimitEnter). A
 * numeric field stays 0 when its cell is missing, empty or not a number, and a later row with the
 * same level replaces an earlier one. dic holds nothing from the table until OnLoaded has run.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// One instance per table row; every field has a default, so a row shorter than 36 cells still
/// yields a complete object, with the trailing fields left at 0 or null.
/// </summary>
[System.Serializable]
public class VIP
{
    /// <summary>
    /// Column 0, and also the dictionary key; a row whose first cell is blank or non-numeric gets
    /// level 0 and so overwrites any other row keyed 0.
    /// </summary>
    public int VIPLevel = 0;
    public int NeedGem = 0;
    /// <summary>
    /// Column 2, copied as it stands with no parsing; stays null only when the row has fewer than
    /// three cells.
    /// </summary>
    public string Desc;
    public int GiftID = 0;
    public int DailyGift = 0;
    public int ActiveSoulCircleTime = 0;
    public int FreeRevive = 0;
    public int MaxHangOnTime = 0;
    public int ExchangeTime = 0;
    public int Gamble = 0;
    public int CatchSoul = 0;
    public int Refresh = 0;
    public int RefreshSeal = 0;
    public int Challenge = 0;
    public int PkTimes = 0;
    public int stonetimes = 0;
    public int buystonetimes = 0;
    public int vipaddexp = 0;
    public int sl_revive = 0;
    public int sl_buyRevive = 0;
    public int sl_restart = 0;
    public int sl_buyRestart = 0;
    public int MaxGamePoint = 0;
    public int EliteCopy = 0;
    public int PeerageTime = 0;
    public int ChestRobTime = 0;
    public int ChestBuyTimes = 0;
    public int BuyGamePoint = 0;
    /// <summary>
    /// Column 28, the only array column in this table; it is null only when the row is too short,
    /// because an empty cell is still passed to CsvHelper.ToIntArray.
    /// </summary>
    public int[] GiftGem = null;
    public int MultiEnter = 0;
    public int MultiBuy = 0;
    public int InitGamblePoint = 0;
    public int InitBlessTime = 0;
    public int DonationCount = 0;
    public int BuyCelueTimes = 0;
    public int LimitEnter = 0;
    /// <summary>
    /// Shared by all VIP instances and keyed by VIPLevel; OnLoaded clears and refills this same
    /// dictionary object on each call, so code holding a reference to it sees the new rows, but
    /// earlier entries are dropped.
    /// </summary>
    public static Dictionary<int, VIP> dic = new Dictionary<int, VIP>();    
    
    public static void load()
    {
        // OnLoaded is the callback, and parsed rows reach dic only through it.
        CsvHelper.ParseCSV("VIP", OnLoaded, true);
    }    
    
    public static void OnLoaded(List<CsvRow> rows)
    {
        // Clearing first means a reload never mixes rows from two versions of the table.
        dic.Clear();
        // Starting at 3 skips rows 0 to 2 entirely; with four rows in total only rows[3] becomes
        // an entry, and with three or fewer dic stays empty.
        for (int i = 3; i < rows.Count; ++i)
        {            
            string[] items = rows[i].ToArray();
            // A row with no cells at all produces no entry, rather than a level-0 entry filled
            // with defaults.
            if (items.Length <= 0)
            {
                continue;
            }
            VIP data = new VIP();            
            if (items.Length > 0 && !string.IsNullOrEmpty(items[0]))
            {
                // int.TryParse writes 0 into the field when parsing fails, so a cell such as "abc"
                // gives the same result as an empty one; a cell "3" sets VIPLevel to 3.
                int.TryParse(items[0], out data.VIPLevel);
            }            
            if (items.Length > 1 && !string.IsNullOrEmpty(items[1]))
            {
                int.TryParse(items[1], out data.NeedGem);
            }            
            if (items.Length > 2)
            {
                data.Desc = items[2];
            }            
            if (items.Length > 3 && !string.IsNullOrEmpty(items[3]))
            {
                int.TryParse(items[3], out data.GiftID);
            }            
            if (items.Length > 4 && !string.IsNullOrEmpty(items[4]))
            {
                int.TryParse(items[4], out data.DailyGift);
            }            
            if (items.Length > 5 && !string.IsNullOrEmpty(items[5]))
            {
                int.TryParse(items[5], out data.ActiveSoulCircleTime);
            }            
            if (items.Length > 6 && !string.IsNullOrEmpty(items[6]))
            {
                int.TryParse(items[6], out data.FreeRevive);
            }            
            if (items.Length > 7 && !string.IsNullOrEmpty(items[7]))
            {
                int.TryParse(items[7], out data.MaxHangOnTime);
            }            
            if (items.Length > 8 && !string.IsNullOrEmpty(items[8]))
            {
                int.TryParse(items[8], out data.ExchangeTime);
            }            
            if (items.Length > 9 && !string.IsNullOrEmpty(items[9]))
            {
                int.TryParse(items[9], out data.Gamble);
            }            
            if (items.Length > 10 && !string.IsNullOrEmpty(items[10]))
            {
                int.TryParse(items[10], out data.CatchSoul);
            }            
            if (items.Length > 11 && !string.IsNullOrEmpty(items[11]))
            {
                int.TryParse(items[11], out data.Refresh);
            }            
            if (items.Length > 12 && !string.IsNullOrEmpty(items[12]))
            {
                int.TryParse(items[12], out data.RefreshSeal);
            }            
            if (items.Length > 13 && !string.IsNullOrEmpty(items[13]))
            {
                int.TryParse(items[13], out data.Challenge);
            }            
            if (items.Length > 14 && !string.IsNullOrEmpty(items[14]))
            {
                int.TryParse(items[14], out data.PkTimes);
            }            
            if (items.Length > 15 && !string.IsNullOrEmpty(items[15]))
            {
                int.TryParse(items[15], out data.stonetimes);
            }            
            if (items.Length > 16 && !string.IsNullOrEmpty(items[16]))
            {
                int.TryParse(items[16], out data.buystonetimes);
            }            
            if (items.Length > 17 && !string.IsNullOrEmpty(items[17]))
            {
                int.TryParse(items[17], out data.vipaddexp);
            }            
            if (items.Length > 18 && !string.IsNullOrEmpty(items[18]))
            {
                int.TryParse(items[18], out data.sl_revive);
            }            
            if (items.Length > 19 && !string.IsNullOrEmpty(items[19]))
            {
                int.TryParse(items[19], out data.sl_buyRevive);
            }            
            if (items.Length > 20 && !string.IsNullOrEmpty(items[20]))
            {
                int.TryParse(items[20], out data.sl_restart);
            }            
            if (items.Length > 21 && !string.IsNullOrEmpty(items[21]))
            {
                int.TryParse(items[21], out data.sl_buyRestart);
            }            
            if (items.Length > 22 && !string.IsNullOrEmpty(items[22]))
            {
                int.TryParse(items[22], out data.MaxGamePoint);
            }            
            if (items.Length > 23 && !string.IsNullOrEmpty(items[23]))
            {
                int.TryParse(items[23], out data.EliteCopy);
            }            
            if (items.Length > 24 && !string.IsNullOrEmpty(items[24]))
            {
                int.TryParse(items[24], out data.PeerageTime);
            }            
            if (items.Length > 25 && !string.IsNullOrEmpty(items[25]))
            {
                int.TryParse(items[25], out data.ChestRobTime);
            }            
            if (items.Length > 26 && !string.IsNullOrEmpty(items[26]))
            {
                int.TryParse(items[26], out data.ChestBuyTimes);
            }            
            if (items.Length > 27 && !string.IsNullOrEmpty(items[27]))
            {
                int.TryParse(items[27], out data.BuyGamePoint);
            }            
            // Unlike the integer columns, there is no IsNullOrEmpty guard here, so an empty cell
            // is still handed to ToIntArray and its result replaces null.
            if (items.Length > 28)
            {
                data.GiftGem = CsvHelper.ToIntArray(items[28]);
            }            
            if (items.Length > 29 && !string.IsNullOrEmpty(items[29]))
            {
                int.TryParse(items[29], out data.MultiEnter);
            }            
            if (items.Length > 30 && !string.IsNullOrEmpty(items[30]))
            {
                int.TryParse(items[30], out data.MultiBuy);
            }            
            if (items.Length > 31 && !string.IsNullOrEmpty(items[31]))
            {
                int.TryParse(items[31], out data.InitGamblePoint);
            }            
            if (items.Length > 32 && !string.IsNullOrEmpty(items[32]))
            {
                int.TryParse(items[32], out data.InitBlessTime);
            }            
            if (items.Length > 33 && !string.IsNullOrEmpty(items[33]))
            {
                int.TryParse(items[33], out data.DonationCount);
            }            
            if (items.Length > 34 && !string.IsNullOrEmpty(items[34]))
            {
                int.TryParse(items[34], out data.BuyCelueTimes);
            }            
            if (items.Length > 35 && !string.IsNullOrEmpty(items[35]))
            {
                int.TryParse(items[35], out data.LimitEnter);
            }            
            // The indexer assignment is used instead of Add, so duplicate levels don't throw and
            // the last row with a given VIPLevel wins; rows keyed 1, 2, 1 leave two entries, with
            // the second level-1 row stored.
            dic[data.VIPLevel]= data;
        }
    }
}

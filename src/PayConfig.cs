/*
 * Loads payment product rows from the "PayConfig" CSV table into a static dictionary keyed by Id.
 * load passes OnLoaded to CsvHelper.ParseCSV as its callback, and OnLoaded clears dic and rebuilds
 * it from the rows. Each row becomes one PayConfig whose fields follow a fixed column order, from
 * Id in column 0 to ThailandIOSProductID in column 17.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using CSVHelper;


[System.Serializable]
public class PayConfig
{
    public int Id;
    public int Platform;
    //string            
    public string APPID;
    //string            
    public string Icon;
    //number            
    public int MoneyType;
    //number            
    public int MoneyCost;
    //number            
    public int GemGet;
    //number            
    public int Off;
    public string[] KrProductId;
    //string            
    public string CMPayPoint;
    public string[] WOYXPayCode;
    //string            
    public string YDMMPayCode;
    //string            
    public string RussiaProductID;
    //string            
    public string RussiaIOSProductID;
    //string            
    public string NorthernAmericaProductID;
    //string            
    public string NorthernAmericaIOSProductID;
    //string            
    public string ThailandAndroidProductID;
    //string            
    public string ThailandIOSProductID;


    /// <summary>
    /// Shared by all callers; OnLoaded clears and refills this same instance rather than replacing
    /// it.
    /// </summary>
    public static Dictionary<int, PayConfig> dic = new Dictionary<int, PayConfig>();
    public static void load()
    {
        CsvHelper.ParseCSV("PayConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // Starts at index 3, so the first three rows never become entries, and a table with three
        // or fewer rows leaves dic empty.
        for (int i = 3; i < rows.Count; i++)
        {
            string[] cell = rows[i].ToArray();
            if (cell.Length <= 0) continue;

            PayConfig tmpData = new PayConfig();
            // A blank cell keeps the field's default, and a failed TryParse writes 0, so a
            // non-numeric or missing Id files the row under key 0.
            if (cell.Length > 0 && !string.IsNullOrEmpty(cell[0]))
                int.TryParse(cell[0], out tmpData.Id);
            if (cell.Length > 1 && !string.IsNullOrEmpty(cell[1]))
                int.TryParse(cell[1], out tmpData.Platform);
            // APPID and Icon skip the empty check, so a blank cell stores an empty string; the
            // later string columns stay null when blank.
            if (cell.Length > 2)
                tmpData.APPID = cell[2];

            if (cell.Length > 3)
                tmpData.Icon = cell[3];

            if (cell.Length > 4 && !string.IsNullOrEmpty(cell[4]))
                int.TryParse(cell[4], out tmpData.MoneyType);
            if (cell.Length > 5 && !string.IsNullOrEmpty(cell[5]))
                int.TryParse(cell[5], out tmpData.MoneyCost);
            if (cell.Length > 6 && !string.IsNullOrEmpty(cell[6]))
                int.TryParse(cell[6], out tmpData.GemGet);
            if (cell.Length > 7 && !string.IsNullOrEmpty(cell[7]))
                int.TryParse(cell[7], out tmpData.Off);
            // Array columns go through CsvHelper.ToStringArray only when non-blank, otherwise the
            // array stays null.
            if (cell.Length > 8 && !string.IsNullOrEmpty(cell[8]))
                tmpData.KrProductId = CsvHelper.ToStringArray(cell[8]);
            if (cell.Length > 9 && !string.IsNullOrEmpty(cell[9]))
                tmpData.CMPayPoint = cell[9];

            if (cell.Length > 10 && !string.IsNullOrEmpty(cell[10]))
                tmpData.WOYXPayCode = CsvHelper.ToStringArray(cell[10]);
            if (cell.Length > 11 && !string.IsNullOrEmpty(cell[11]))
                tmpData.YDMMPayCode = cell[11];

            if (cell.Length > 12 && !string.IsNullOrEmpty(cell[12]))
                tmpData.RussiaProductID = cell[12];

            if (cell.Length > 13 && !string.IsNullOrEmpty(cell[13]))
                tmpData.RussiaIOSProductID = cell[13];

            if (cell.Length > 14 && !string.IsNullOrEmpty(cell[14]))
                tmpData.NorthernAmericaProductID = cell[14];

            if (cell.Length > 15 && !string.IsNullOrEmpty(cell[15]))
                tmpData.NorthernAmericaIOSProductID = cell[15];

            if (cell.Length > 16 && !string.IsNullOrEmpty(cell[16]))
                tmpData.ThailandAndroidProductID = cell[16];

            if (cell.Length > 17 && !string.IsNullOrEmpty(cell[17]))
                tmpData.ThailandIOSProductID = cell[17];

            // Assigning through the indexer lets a repeated Id overwrite the earlier row instead
            // of throwing: two rows with Id 5 leave only the later one.
            dic[tmpData.Id] = tmpData;
        }
    }



}

/*
 * Turns the ActivityConfig CSV table into ActivityConfig records held in the static dic, keyed by
 * nDActiveID. load passes OnLoaded to CsvHelper.ParseCSV, and OnLoaded clears dic and walks the
 * rows from index 3, filling each record column by column. Integer columns go through int.TryParse
 * and list columns through CsvHelper.ToIntArray or ToStringArray. Text columns are copied as they
 * are. A row shorter than 31 cells keeps default values in every field past its last cell.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class ActivityConfig
{
    public int nDActiveID;
    public int AboutPayment;
    public int nMark;
    public int nType;
    public int nSubType;
    public int nSubParam;
    public string namekey;
    public int nTimeType;
    /// <summary>
    /// starttime, continuetime and nStaticTime are kept as the raw cell text, and nothing in this
    /// file parses them into times.
    /// </summary>
    public string starttime;
    public string continuetime;
    public string nStaticTime;
    public int nwardtime;
    public int nCondition;
    public int[] nParam;
    public int[] nGiftID;
    public string description;
    public int nAdditionParam;
    public string[] GiftIcon;
    public int openUI;
    public int LimitType;
    public int LimitNum;
    public string ButtonStr;
    public int IsShow;
    public string ActivityIcon;
    public int IsGift;
    public int IsGroupbuy;
    public string namedescription;
    public int TableID;
    public string[] RewardIcon;
    public string[] RewardDes;
    public int VipLevel;
    /// <summary>
    /// One table serves the whole program, and each OnLoaded call empties and refills it.
    /// </summary>
    public static Dictionary<int, ActivityConfig> dic = new Dictionary<int, ActivityConfig>();
    public static void load() {
        CsvHelper.ParseCSV("ActivityConfig", OnLoaded, true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        dic.Clear();
        // Indexes 0, 1 and 2 are skipped, so the first record comes from the fourth row of the
        // table.
        for (int i = 3; i < rows.Count; i++)
        {
            string[] values = rows[i].ToArray();
            // Only a row with no cells at all is skipped here. A row of empty cells still produces
            // a record, stored under key 0.
            if (values.Length <= 0)
                continue;

            ActivityConfig info = new ActivityConfig();
            if (values.Length > 0 && !string.IsNullOrEmpty(values[0])){
                // An empty cell skips the parse, and a non-numeric cell makes TryParse write 0, so
                // in either case nDActiveID ends as 0.
                int.TryParse(values[0], out info.nDActiveID);
            }
            if (values.Length > 1 && !string.IsNullOrEmpty(values[1])){
                int.TryParse(values[1], out info.AboutPayment);
            }
            if (values.Length > 2 && !string.IsNullOrEmpty(values[2])){
                int.TryParse(values[2], out info.nMark);
            }
            if (values.Length > 3 && !string.IsNullOrEmpty(values[3])){
                int.TryParse(values[3], out info.nType);
            }
            if (values.Length > 4 && !string.IsNullOrEmpty(values[4])){
                int.TryParse(values[4], out info.nSubType);
            }
            if (values.Length > 5 && !string.IsNullOrEmpty(values[5])){
                int.TryParse(values[5], out info.nSubParam);
            }
            if (values.Length > 6){
                // Text cells have no empty check, so whatever the cell holds is stored. namekey
                // stays null only when the row has six cells or fewer.
                info.namekey = values[6];
            }
            if (values.Length > 7 && !string.IsNullOrEmpty(values[7])){
                int.TryParse(values[7], out info.nTimeType);
            }
            if (values.Length > 8){
                info.starttime = values[8];
            }
            if (values.Length > 9){
                info.continuetime = values[9];
            }
            if (values.Length > 10){
                info.nStaticTime = values[10];
            }
            if (values.Length > 11 && !string.IsNullOrEmpty(values[11])){
                int.TryParse(values[11], out info.nwardtime);
            }
            if (values.Length > 12 && !string.IsNullOrEmpty(values[12])){
                int.TryParse(values[12], out info.nCondition);
            }
            if (values.Length > 13){
                info.nParam = CsvHelper.ToIntArray(values[13]);
            }
            if (values.Length > 14){
                info.nGiftID = CsvHelper.ToIntArray(values[14]);
            }
            if (values.Length > 15){
                info.description = values[15];
            }
            if (values.Length > 16 && !string.IsNullOrEmpty(values[16])){
                int.TryParse(values[16], out info.nAdditionParam);
            }
            if (values.Length > 17){
                // ToStringArray handles the icon and description lists, and ToIntArray handles the
                // numeric lists. Each list field is set only when the row reaches its column;
                // otherwise it stays null.
                info.GiftIcon = CsvHelper.ToStringArray(values[17]);
            }
            if (values.Length > 18 && !string.IsNullOrEmpty(values[18])){
                int.TryParse(values[18], out info.openUI);
            }
            if (values.Length > 19 && !string.IsNullOrEmpty(values[19])){
                int.TryParse(values[19], out info.LimitType);
            }
            if (values.Length > 20 && !string.IsNullOrEmpty(values[20])){
                int.TryParse(values[20], out info.LimitNum);
            }
            if (values.Length > 21){
                info.ButtonStr = values[21];
            }
            if (values.Length > 22 && !string.IsNullOrEmpty(values[22])){
                int.TryParse(values[22], out info.IsShow);
            }
            if (values.Length > 23){
                info.ActivityIcon = values[23];
            }
            if (values.Length > 24 && !string.IsNullOrEmpty(values[24])){
                int.TryParse(values[24], out info.IsGift);
            }
            if (values.Length > 25 && !string.IsNullOrEmpty(values[25])){
                int.TryParse(values[25], out info.IsGroupbuy);
            }
            if (values.Length > 26){
                info.namedescription = values[26];
            }
            if (values.Length > 27 && !string.IsNullOrEmpty(values[27])){
                int.TryParse(values[27], out info.TableID);
            }
            if (values.Length > 28){
                info.RewardIcon = CsvHelper.ToStringArray(values[28]);
            }
            if (values.Length > 29){
                info.RewardDes = CsvHelper.ToStringArray(values[29]);
            }
            if (values.Length > 30 && !string.IsNullOrEmpty(values[30])){
                // VipLevel is column 30, the last cell read; any cells after it are ignored.
                int.TryParse(values[30], out info.VipLevel);
            }
            // The last row with a given nDActiveID wins, and rows with an empty or unreadable id
            // all share key 0.
            dic[info.nDActiveID] = info;
        }
    }
}

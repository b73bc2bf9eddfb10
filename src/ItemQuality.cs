/*
 * Loads a CSV table into a static dictionary of per-level rows, each holding a level key, 100
 * integer WeaponQ values and nMaxLv. load() asks CsvHelper.ParseCSV to read the sheet named
 * "ItemQuality" and hands the parsed rows to OnLoaded. OnLoaded clears dic, turns each data row
 * into a new ItemQuality by column position, and stores it under its ItemLv. Column position is
 * the whole contract: column 0 is the level, columns 1–100 map one-to-one onto
 * WeaponQ1–WeaponQ100, and column 101 maps onto nMaxLv. Any cell that is missing, blank or not a
 * valid int ends up as 0, and callers reading dic see data only after OnLoaded has run.
 */
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// 物品品质配置
/// </summary>
[System.Serializable]
public class ItemQuality {
    /// <summary>
    /// 等级
    /// </summary>
    public int ItemLv;
    /// <summary>
    /// 小于等于100级普通品质属性值
    /// </summary>
    public int WeaponQ1;
    /// <summary>
    /// 小于等于100级优秀品质属性值
    /// </summary>
    public int WeaponQ2;
    /// <summary>
    /// 小于等于100级精良品质属性值
    /// </summary>
    public int WeaponQ3;
    /// <summary>
    /// 小于等于100级史诗品质属性值
    /// </summary>
    public int WeaponQ4;
    /// <summary>
    /// 小于等于100级传说品质属性值
    /// </summary>
    public int WeaponQ5;
    /// <summary>
    /// 小于等于100级稀有品质属性值
    /// </summary>
    public int WeaponQ6;
    /// <summary>
    /// 小于等于100级传世品质属性值
    /// </summary>
    public int WeaponQ7;
    /// <summary>
    /// 小于等于100级神器品质属性值
    /// </summary>
    public int WeaponQ8;
    /// <summary>
    /// 小于等于100级神迹品质属性值
    /// </summary>
    public int WeaponQ9;
    /// <summary>
    /// 小于等于100级传奇品质属性值
    /// </summary>
    public int WeaponQ10;
    /// <summary>
    /// 小于等于100级稀世品质属性值
    /// </summary>
    public int WeaponQ11;
    /// <summary>
    /// 小于等于100级封神品质属性值
    /// </summary>
    public int WeaponQ12;
    /// <summary>
    /// 大于100级普通品质属性值
    /// </summary>
    public int WeaponQ13;
    /// <summary>
    /// 大于100级优秀品质属性值
    /// </summary>
    public int WeaponQ14;
    /// <summary>
    /// 大于100级精良品质属性值
    /// </summary>
    public int WeaponQ15;
    /// <summary>
    /// 大于100级史诗品质属性值
    /// </summary>
    public int WeaponQ16;
    /// <summary>
    /// 大于100级传说品质属性值
    /// </summary>
    public int WeaponQ17;
    /// <summary>
    /// 大于100级稀有品质属性值
    /// </summary>
    public int WeaponQ18;
    /// <summary>
    /// 大于100级传世品质属性值
    /// </summary>
    public int WeaponQ19;
    /// <summary>
    /// 大于100级神器品质属性值
    /// </summary>
    public int WeaponQ20;
    /// <summary>
    /// 大于100级神迹品质属性值
    /// </summary>
    public int WeaponQ21;
    /// <summary>
    /// 大于100级传奇品质属性值
    /// </summary>
    public int WeaponQ22;
    /// <summary>
    /// 大于100级稀世品质属性值
    /// </summary>
    public int WeaponQ23;
    /// <summary>
    /// 大于100级封神品质属性值
    /// </summary>
    public int WeaponQ24;
    /// <summary>
    /// 武器御兽大于等于100级普通品质属性值
    /// </summary>
    public int WeaponQ25;
    /// <summary>
    /// 武器御兽大于等于100级优秀品质属性值
    /// </summary>
    public int WeaponQ26;
    /// <summary>
    /// 武器御兽大于等于100级精良品质属性值
    /// </summary>
    public int WeaponQ27;
    /// <summary>
    /// 武器御兽大于等于100级史诗品质属性值
    /// </summary>
    public int WeaponQ28;
    /// <summary>
    /// 武器御兽大于等于100级传说品质属性值
    /// </summary>
    public int WeaponQ29;
    /// <summary>
    /// 武器御兽大于等于100级稀有品质属性值
    /// </summary>
    public int WeaponQ30;
    /// <summary>
    /// 武器御兽大于等于100级传世品质属性值
    /// </summary>
    public int WeaponQ31;
    /// <summary>
    /// 武器御兽大于等于100级神器品质属性值
    /// </summary>
    public int WeaponQ32;
    /// <summary>
    /// 武器御兽大于等于100级神迹品质属性值
    /// </summary>
    public int WeaponQ33;
    /// <summary>
    /// 武器御兽大于等于100级传奇品质属性值
    /// </summary>
    public int WeaponQ34;
    /// <summary>
    /// 武器御兽大于等于100级稀世品质属性值
    /// </summary>
    public int WeaponQ35;
    /// <summary>
    /// 武器御兽大于等于100级封神品质属性值
    /// </summary>
    public int WeaponQ36;
    /// <summary>
    /// 武器面板大于等于100级普通品质属性值
    /// </summary>
    public int WeaponQ37;
    /// <summary>
    /// 武器面板大于等于100级优秀品质属性值
    /// </summary>
    public int WeaponQ38;
    /// <summary>
    /// 武器面板大于等于100级精良品质属性值
    /// </summary>
    public int WeaponQ39;
    /// <summary>
    /// 武器面板大于等于100级史诗品质属性值
    /// </summary>
    public int WeaponQ40;
    /// <summary>
    /// 武器面板大于等于100级传说品质属性值
    /// </summary>
    public int WeaponQ41;
    /// <summary>
    /// 武器面板大于等于100级稀有品质属性值
    /// </summary>
    public int WeaponQ42;
    /// <summary>
    /// 武器面板大于等于100级传世品质属性值
    /// </summary>
    public int WeaponQ43;
    /// <summary>
    /// 武器面板大于等于100级神器品质属性值
    /// </summary>
    public int WeaponQ44;
    /// <summary>
    /// 武器面板大于等于100级神迹品质属性值
    /// </summary>
    public int WeaponQ45;
    /// <summary>
    /// 武器面板大于等于100级传奇品质属性值
    /// </summary>
    public int WeaponQ46;
    /// <summary>
    /// 武器面板大于等于100级稀世品质属性值
    /// </summary>
    public int WeaponQ47;
    /// <summary>
    /// 武器面板大于等于100级封神品质属性值
    /// </summary>
    public int WeaponQ48;
    /// <summary>
    /// 武器——机甲战车大于等于100级普通品质属性值
    /// </summary>
    public int WeaponQ49;
    /// <summary>
    /// 武器——机甲战车大于等于100级优秀品质属性值
    /// </summary>
    public int WeaponQ50;
    /// <summary>
    /// 武器——机甲战车大于等于100级精良品质属性值
    /// </summary>
    public int WeaponQ51;
    /// <summary>
    /// 武器——机甲战车大于等于100级史诗品质属性值
    /// </summary>
    public int WeaponQ52;
    /// <summary>
    /// 武器——机甲战车大于等于100级传说品质属性值
    /// </summary>
    public int WeaponQ53;
    /// <summary>
    /// 武器——机甲战车大于等于100级稀有品质属性值
    /// </summary>
    public int WeaponQ54;
    /// <summary>
    /// 武器——机甲战车大于等于100级传世品质属性值
    /// </summary>
    public int WeaponQ55;
    /// <summary>
    /// 武器——机甲战车大于等于100级神器品质属性值
    /// </summary>
    public int WeaponQ56;
    /// <summary>
    /// 武器——机甲战车大于等于100级神迹品质属性值
    /// </summary>
    public int WeaponQ57;
    /// <summary>
    /// 武器——机甲战车大于等于100级传奇品质属性值
    /// </summary>
    public int WeaponQ58;
    /// <summary>
    /// 武器——机甲战车大于等于100级稀世品质属性值
    /// </summary>
    public int WeaponQ59;
    /// <summary>
    /// 武器——机甲战车大于等于100级封神品质属性值
    /// </summary>
    public int WeaponQ60;
    /// <summary>
    /// 武器——驭兽之缰绳大于等于100级普通品质属性值
    /// </summary>
    public int WeaponQ61;
    /// <summary>
    /// 武器——驭兽之缰绳大于等于100级优秀品质属性值
    /// </summary>
    public int WeaponQ62;
    /// <summary>
    /// 武器——驭兽之缰绳大于等于100级精良品质属性值
    /// </summary>
    public int WeaponQ63;
    /// <summary>
    /// 武器——驭兽之缰绳大于等于100级史诗品质属性值
    /// </summary>
    public int WeaponQ64;
    /// <summary>
    /// 武器——驭兽之缰绳大于等于100级传说品质属性值
    /// </summary>
    public int WeaponQ65;
    /// <summary>
    /// 武器——驭兽之缰绳大于等于100级稀有品质属性值
    /// </summary>
    public int WeaponQ66;
    /// <summary>
    /// 武器——驭兽之缰绳大于等于100级传世品质属性值
    /// </summary>
    public int WeaponQ67;
    /// <summary>
    /// 武器——驭兽之缰绳大于等于100级神器品质属性值
    /// </summary>
    public int WeaponQ68;
    /// <summary>
    /// 武器——驭兽之缰绳大于等于100级神迹品质属性值
    /// </summary>
    public int WeaponQ69;
    /// <summary>
    /// 武器——驭兽之缰绳大于等于100级传奇品质属性值
    /// </summary>
    public int WeaponQ70;
    /// <summary>
    /// 武器——驭兽之缰绳大于等于100级稀世品质属性值
    /// </summary>
    public int WeaponQ71;
    /// <summary>
    /// 武器——驭兽之缰绳大于等于100级封神品质属性值
    /// </summary>
    public int WeaponQ72;
    /// <summary>
    /// 武器——战神专武大于等于100级普通品质属性值
    /// </summary>
    public int WeaponQ73;
    /// <summary>
    /// 武器——战神专武大于等于100级优秀品质属性值
    /// </summary>
    public int WeaponQ74;
    /// <summary>
    /// 武器——战神专武大于等于100级精良品质属性值
    /// </summary>
    public int WeaponQ75;
    /// <summary>
    /// 武器——战神专武大于等于100级史诗品质属性值
    /// </summary>
    public int WeaponQ76;
    /// <summary>
    /// 武器——战神专武大于等于100级传说品质属性值
    /// </summary>
    public int WeaponQ77;
    /// <summary>
    /// 武器——战神专武大于等于100级稀有品质属性值
    /// </summary>
    public int WeaponQ78;
    /// <summary>
    /// 武器——战神专武大于等于100级传世品质属性值
    /// </summary>
    public int WeaponQ79;
    /// <summary>
    /// 武器——战神专武大于等于100级神器品质属性值
    /// </summary>
    public int WeaponQ80;
    /// <summary>
    /// 武器——战神专武大于等于100级神迹品质属性值
    /// </summary>
    public int WeaponQ81;
    /// <summary>
    /// 武器——战神专武大于等于100级传奇品质属性值
    /// </summary>
    public int WeaponQ82;
    /// <summary>
    /// 武器——战神专武大于等于100级稀世品质属性值
    /// </summary>
    public int WeaponQ83;
    /// <summary>
    /// 武器——战神专武大于等于100级封神品质属性值
    /// </summary>
    public int WeaponQ84;
    /// <summary>
    /// 武器——武庙重器大于等于100级普通品质属性值
    /// </summary>
    public int WeaponQ85;
    /// <summary>
    /// 武器——武庙重器大于等于100级优秀品质属性值
    /// </summary>
    public int WeaponQ86;
    /// <summary>
    /// 武器——武庙重器大于等于100级精良品质属性值
    /// </summary>
    public int WeaponQ87;
    /// <summary>
    /// 武器——武庙重器大于等于100级史诗品质属性值
    /// </summary>
    public int WeaponQ88;
    /// <summary>
    /// 武器——武庙重器大于等于100级传说品质属性值
    /// </summary>
    public int WeaponQ89;
    /// <summary>
    /// 武器——武庙重器大于等于100级稀有品质属性值
    /// </summary>
    public int WeaponQ90;
    /// <summary>
    /// 武器——武庙重器大于等于100级传世品质属性值
    /// </summary>
    public int WeaponQ91;
    /// <summary>
    /// 武器——武庙重器大于等于100级神器品质属性值
    /// </summary>
    public int WeaponQ92;
    /// <summary>
    /// 武器——武庙重器大于等于100级神迹品质属性值
    /// </summary>
    public int WeaponQ93;
    /// <summary>
    /// 武器——武庙重器大于等于100级传奇品质属性值
    /// </summary>
    public int WeaponQ94;
    /// <summary>
    /// 武器——武庙重器大于等于100级稀世品质属性值
    /// </summary>
    public int WeaponQ95;
    /// <summary>
    /// 武器——武庙重器大于等于100级封神品质属性值
    /// </summary>
    public int WeaponQ96;
    /// <summary>
    /// 武器——灭世之星大于等于100级普通品质属性值
    /// </summary>
    public int WeaponQ97;
    /// <summary>
    /// 武器——灭世之星大于等于100级优秀品质属性值
    /// </summary>
    public int WeaponQ98;
    /// <summary>
    /// 武器——灭世之星:大于等于100级精良品质属性值
    /// </summary>
    public int WeaponQ99;
    /// <summary>
    /// 武器——灭世之星大于等于100级史诗品质属性值
    /// </summary>
    public int WeaponQ100;
    /// <summary>
    /// 达到这个等级时不能再使用普通锻造，只能用超级锻造
    /// </summary>
    public int nMaxLv;
    /// <summary>
    /// Parameterless constructor used by OnLoaded; a fresh instance has every int field at 0, and
    /// that 0 is what any column left unparsed keeps.
    /// </summary>
    public ItemQuality() { }
    /// <summary>
    /// Shared lookup from ItemLv to its row. OnLoaded clears and refills this same instance rather
    /// than replacing it, so references held to dic stay valid across reloads. Between the Clear
    /// and the end of the loop it holds only the rows processed so far.
    /// </summary>
    public static Dictionary<int, ItemQuality> dic = new Dictionary<int, ItemQuality> ();
    /// <summary>
    /// Starts loading the table. Results reach dic only through the OnLoaded callback, so code
    /// reading dic right after this call cannot rely on it being filled unless ParseCSV runs the
    /// callback before it returns.
    /// </summary>
    public static void load() {
        // Passes the sheet name and OnLoaded as the callback that receives the parsed rows.
        CsvHelper.ParseCSV ("ItemQuality", OnLoaded, true);
    }
    /// <summary>
    /// Rebuilds dic from parsed rows. It works purely by column position, never by header text, so
    /// reordering or inserting a column in the sheet shifts values into the wrong fields without
    /// any error. Rows are handled in order, and each non-empty data row produces one dictionary
    /// write.
    /// </summary>
    public static void OnLoaded(List<CsvRow> rows) {
        // Clearing first makes a reload replace the whole table, so levels removed from the sheet
        // disappear instead of lingering from the previous load.
        dic.Clear ();
        // Starts at index 3, so the first three rows are never read as data. When rows.Count is 3
        // or less, the loop body never runs and dic stays empty.
        for (int i = 3; i < rows.Count; ++i) {
            // d holds this row's cells as strings, indexed by column. A row can be shorter than
            // 102 cells, which is why every read below checks d.Length before indexing.
            var d = rows[i].ToArray ();
            // A row with no cells is skipped entirely, so it neither creates an entry nor
            // overwrites one.
            if (d.Length <= 0) continue;
            // A new object per row keeps values from leaking from one row into the next; every
            // field not set below stays 0.
            ItemQuality value = new ItemQuality ();
            // Column 0 becomes ItemLv, the dictionary key. int.TryParse writes 0 into the out
            // field when parsing fails, so "abc", "1.5" or "3000000000" (above int.MaxValue) all
            // give 0. That is the same result as a blank cell, which IsNullOrEmpty skips.
            if (d.Length > 0 && !string.IsNullOrEmpty(d[0])) int.TryParse (d[0], out value.ItemLv);
            // Columns 1–12 fill WeaponQ1–WeaponQ12, the twelve quality tiers the field comments
            // assign to level 100 and below. Every WeaponQ line follows the rule that column n
            // goes to WeaponQn, and the check d.Length > n is what keeps the index in range.
            if (d.Length > 1 && !string.IsNullOrEmpty(d[1])) int.TryParse (d[1], out value.WeaponQ1);
            if (d.Length > 2 && !string.IsNullOrEmpty(d[2])) int.TryParse (d[2], out value.WeaponQ2);
            if (d.Length > 3 && !string.IsNullOrEmpty(d[3])) int.TryParse (d[3], out value.WeaponQ3);
            if (d.Length > 4 && !string.IsNullOrEmpty(d[4])) int.TryParse (d[4], out value.WeaponQ4);
            if (d.Length > 5 && !string.IsNullOrEmpty(d[5])) int.TryParse (d[5], out value.WeaponQ5);
            if (d.Length > 6 && !string.IsNullOrEmpty(d[6])) int.TryParse (d[6], out value.WeaponQ6);
            if (d.Length > 7 && !string.IsNullOrEmpty(d[7])) int.TryParse (d[7], out value.WeaponQ7);
            if (d.Length > 8 && !string.IsNullOrEmpty(d[8])) int.TryParse (d[8], out value.WeaponQ8);
            if (d.Length > 9 && !string.IsNullOrEmpty(d[9])) int.TryParse (d[9], out value.WeaponQ9);
            if (d.Length > 10 && !string.IsNullOrEmpty(d[10])) int.TryParse (d[10], out value.WeaponQ10);
            if (d.Length > 11 && !string.IsNullOrEmpty(d[11])) int.TryParse (d[11], out value.WeaponQ11);
            if (d.Length > 12 && !string.IsNullOrEmpty(d[12])) int.TryParse (d[12], out value.WeaponQ12);
            // Columns 13–24 fill WeaponQ13–WeaponQ24, the same twelve tiers in the same order for
            // levels above 100 per the field comments. Tier t of block b (counting blocks from 0)
            // sits in column 12·b + t; for example, block 1 tier 1 is column 13.
            if (d.Length > 13 && !string.IsNullOrEmpty(d[13])) int.TryParse (d[13], out value.WeaponQ13);
            if (d.Length > 14 && !string.IsNullOrEmpty(d[14])) int.TryParse (d[14], out value.WeaponQ14);
            if (d.Length > 15 && !string.IsNullOrEmpty(d[15])) int.TryParse (d[15], out value.WeaponQ15);
            if (d.Length > 16 && !string.IsNullOrEmpty(d[16])) int.TryParse (d[16], out value.WeaponQ16);
            if (d.Length > 17 && !string.IsNullOrEmpty(d[17])) int.TryParse (d[17], out value.WeaponQ17);
            if (d.Length > 18 && !string.IsNullOrEmpty(d[18])) int.TryParse (d[18], out value.WeaponQ18);
            if (d.Length > 19 && !string.IsNullOrEmpty(d[19])) int.TryParse (d[19], out value.WeaponQ19);
            if (d.Length > 20 && !string.IsNullOrEmpty(d[20])) int.TryParse (d[20], out value.WeaponQ20);
            if (d.Length > 21 && !string.IsNullOrEmpty(d[21])) int.TryParse (d[21], out value.WeaponQ21);
            if (d.Length > 22 && !string.IsNullOrEmpty(d[22])) int.TryParse (d[22], out value.WeaponQ22);
            if (d.Length > 23 && !string.IsNullOrEmpty(d[23])) int.TryParse (d[23], out value.WeaponQ23);
            if (d.Length > 24 && !string.IsNullOrEmpty(d[24])) int.TryParse (d[24], out value.WeaponQ24);
            // Columns 25–36 begin the blocks the field comments tie to specific weapon kinds, each
            // again twelve tiers in the same order. For example, tier 7 of this block is read from
            // column 12·2 + 7 = 31 into WeaponQ31.
            if (d.Length > 25 && !string.IsNullOrEmpty(d[25])) int.TryParse (d[25], out value.WeaponQ25);
            if (d.Length > 26 && !string.IsNullOrEmpty(d[26])) int.TryParse (d[26], out value.WeaponQ26);
            if (d.Length > 27 && !string.IsNullOrEmpty(d[27])) int.TryParse (d[27], out value.WeaponQ27);
            if (d.Length > 28 && !string.IsNullOrEmpty(d[28])) int.TryParse (d[28], out value.WeaponQ28);
            if (d.Length > 29 && !string.IsNullOrEmpty(d[29])) int.TryParse (d[29], out value.WeaponQ29);
            if (d.Length > 30 && !string.IsNullOrEmpty(d[30])) int.TryParse (d[30], out value.WeaponQ30);
            if (d.Length > 31 && !string.IsNullOrEmpty(d[31])) int.TryParse (d[31], out value.WeaponQ31);
            if (d.Length > 32 && !string.IsNullOrEmpty(d[32])) int.TryParse (d[32], out value.WeaponQ32);
            if (d.Length > 33 && !string.IsNullOrEmpty(d[33])) int.TryParse (d[33], out value.WeaponQ33);
            if (d.Length > 34 && !string.IsNullOrEmpty(d[34])) int.TryParse (d[34], out value.WeaponQ34);
            if (d.Length > 35 && !string.IsNullOrEmpty(d[35])) int.TryParse (d[35], out value.WeaponQ35);
            if (d.Length > 36 && !string.IsNullOrEmpty(d[36])) int.TryParse (d[36], out value.WeaponQ36);
            // Columns 37–48 form the block the field comments call the weapon panel. For example,
            // the fifth tier of this block is column 12·3 + 5 = 41, read from d[41] into
            // WeaponQ41.
            if (d.Length > 37 && !string.IsNullOrEmpty(d[37])) int.TryParse (d[37], out value.WeaponQ37);
            if (d.Length > 38 && !string.IsNullOrEmpty(d[38])) int.TryParse (d[38], out value.WeaponQ38);
            if (d.Length > 39 && !string.IsNullOrEmpty(d[39])) int.TryParse (d[39], out value.WeaponQ39);
            if (d.Length > 40 && !string.IsNullOrEmpty(d[40])) int.TryParse (d[40], out value.WeaponQ40);
            if (d.Length > 41 && !string.IsNullOrEmpty(d[41])) int.TryParse (d[41], out value.WeaponQ41);
            if (d.Length > 42 && !string.IsNullOrEmpty(d[42])) int.TryParse (d[42], out value.WeaponQ42);
            if (d.Length > 43 && !string.IsNullOrEmpty(d[43])) int.TryParse (d[43], out value.WeaponQ43);
            if (d.Length > 44 && !string.IsNullOrEmpty(d[44])) int.TryParse (d[44], out value.WeaponQ44);
            if (d.Length > 45 && !string.IsNullOrEmpty(d[45])) int.TryParse (d[45], out value.WeaponQ45);
            if (d.Length > 46 && !string.IsNullOrEmpty(d[46])) int.TryParse (d[46], out value.WeaponQ46);
            if (d.Length > 47 && !string.IsNullOrEmpty(d[47])) int.TryParse (d[47], out value.WeaponQ47);
            if (d.Length > 48 && !string.IsNullOrEmpty(d[48])) int.TryParse (d[48], out value.WeaponQ48);
            // Columns 49–60 form the fifth block. A cell holding text here becomes 0 rather than
            // aborting the row, so one bad cell never drops the other columns of that row.
            if (d.Length > 49 && !string.IsNullOrEmpty(d[49])) int.TryParse (d[49], out value.WeaponQ49);
            if (d.Length > 50 && !string.IsNullOrEmpty(d[50])) int.TryParse (d[50], out value.WeaponQ50);
            if (d.Length > 51 && !string.IsNullOrEmpty(d[51])) int.TryParse (d[51], out value.WeaponQ51);
            if (d.Length > 52 && !string.IsNullOrEmpty(d[52])) int.TryParse (d[52], out value.WeaponQ52);
            if (d.Length > 53 && !string.IsNullOrEmpty(d[53])) int.TryParse (d[53], out value.WeaponQ53);
            if (d.Length > 54 && !string.IsNullOrEmpty(d[54])) int.TryParse (d[54], out value.WeaponQ54);
            if (d.Length > 55 && !string.IsNullOrEmpty(d[55])) int.TryParse (d[55], out value.WeaponQ55);
            if (d.Length > 56 && !string.IsNullOrEmpty(d[56])) int.TryParse (d[56], out value.WeaponQ56);
            if (d.Length > 57 && !string.IsNullOrEmpty(d[57])) int.TryParse (d[57], out value.WeaponQ57);
            if (d.Length > 58 && !string.IsNullOrEmpty(d[58])) int.TryParse (d[58], out value.WeaponQ58);
            if (d.Length > 59 && !string.IsNullOrEmpty(d[59])) int.TryParse (d[59], out value.WeaponQ59);
            if (d.Length > 60 && !string.IsNullOrEmpty(d[60])) int.TryParse (d[60], out value.WeaponQ60);
            // Columns 61–72 form the sixth block. A row that ends at 65 cells fills
            // WeaponQ1–WeaponQ64 from the sheet and leaves WeaponQ65 onward, including nMaxLv, at
            // 0.
            if (d.Length > 61 && !string.IsNullOrEmpty(d[61])) int.TryParse (d[61], out value.WeaponQ61);
            if (d.Length > 62 && !string.IsNullOrEmpty(d[62])) int.TryParse (d[62], out value.WeaponQ62);
            if (d.Length > 63 && !string.IsNullOrEmpty(d[63])) int.TryParse (d[63], out value.WeaponQ63);
            if (d.Length > 64 && !string.IsNullOrEmpty(d[64])) int.TryParse (d[64], out value.WeaponQ64);
            if (d.Length > 65 && !string.IsNullOrEmpty(d[65])) int.TryParse (d[65], out value.WeaponQ65);
            if (d.Length > 66 && !string.IsNullOrEmpty(d[66])) int.TryParse (d[66], out value.WeaponQ66);
            if (d.Length > 67 && !string.IsNullOrEmpty(d[67])) int.TryParse (d[67], out value.WeaponQ67);
            if (d.Length > 68 && !string.IsNullOrEmpty(d[68])) int.TryParse (d[68], out value.WeaponQ68);
            if (d.Length > 69 && !string.IsNullOrEmpty(d[69])) int.TryParse (d[69], out value.WeaponQ69);
            if (d.Length > 70 && !string.IsNullOrEmpty(d[70])) int.TryParse (d[70], out value.WeaponQ70);
            if (d.Length > 71 && !string.IsNullOrEmpty(d[71])) int.TryParse (d[71], out value.WeaponQ71);
            if (d.Length > 72 && !string.IsNullOrEmpty(d[72])) int.TryParse (d[72], out value.WeaponQ72);
            // Columns 73–84 form the seventh block, still following the rule that tier t of block
            // b is column 12·b + t.
            if (d.Length > 73 && !string.IsNullOrEmpty(d[73])) int.TryParse (d[73], out value.WeaponQ73);
            if (d.Length > 74 && !string.IsNullOrEmpty(d[74])) int.TryParse (d[74], out value.WeaponQ74);
            if (d.Length > 75 && !string.IsNullOrEmpty(d[75])) int.TryParse (d[75], out value.WeaponQ75);
            if (d.Length > 76 && !string.IsNullOrEmpty(d[76])) int.TryParse (d[76], out value.WeaponQ76);
            if (d.Length > 77 && !string.IsNullOrEmpty(d[77])) int.TryParse (d[77], out value.WeaponQ77);
            if (d.Length > 78 && !string.IsNullOrEmpty(d[78])) int.TryParse (d[78], out value.WeaponQ78);
            if (d.Length > 79 && !string.IsNullOrEmpty(d[79])) int.TryParse (d[79], out value.WeaponQ79);
            if (d.Length > 80 && !string.IsNullOrEmpty(d[80])) int.TryParse (d[80], out value.WeaponQ80);
            if (d.Length > 81 && !string.IsNullOrEmpty(d[81])) int.TryParse (d[81], out value.WeaponQ81);
            if (d.Length > 82 && !string.IsNullOrEmpty(d[82])) int.TryParse (d[82], out value.WeaponQ82);
            if (d.Length > 83 && !string.IsNullOrEmpty(d[83])) int.TryParse (d[83], out value.WeaponQ83);
            if (d.Length > 84 && !string.IsNullOrEmpty(d[84])) int.TryParse (d[84], out value.WeaponQ84);
            // Columns 85–96 form the eighth and last complete twelve-tier block.
            if (d.Length > 85 && !string.IsNullOrEmpty(d[85])) int.TryParse (d[85], out value.WeaponQ85);
            if (d.Length > 86 && !string.IsNullOrEmpty(d[86])) int.TryParse (d[86], out value.WeaponQ86);
            if (d.Length > 87 && !string.IsNullOrEmpty(d[87])) int.TryParse (d[87], out value.WeaponQ87);
            if (d.Length > 88 && !string.IsNullOrEmpty(d[88])) int.TryParse (d[88], out value.WeaponQ88);
            if (d.Length > 89 && !string.IsNullOrEmpty(d[89])) int.TryParse (d[89], out value.WeaponQ89);
            if (d.Length > 90 && !string.IsNullOrEmpty(d[90])) int.TryParse (d[90], out value.WeaponQ90);
            if (d.Length > 91 && !string.IsNullOrEmpty(d[91])) int.TryParse (d[91], out value.WeaponQ91);
            if (d.Length > 92 && !string.IsNullOrEmpty(d[92])) int.TryParse (d[92], out value.WeaponQ92);
            if (d.Length > 93 && !string.IsNullOrEmpty(d[93])) int.TryParse (d[93], out value.WeaponQ93);
            if (d.Length > 94 && !string.IsNullOrEmpty(d[94])) int.TryParse (d[94], out value.WeaponQ94);
            if (d.Length > 95 && !string.IsNullOrEmpty(d[95])) int.TryParse (d[95], out value.WeaponQ95);
            if (d.Length > 96 && !string.IsNullOrEmpty(d[96])) int.TryParse (d[96], out value.WeaponQ96);
            // Columns 97–100 hold only the first four tiers of the ninth block. As a result,
            // nMaxLv comes right after them at column 101 rather than after a full block of
            // twelve.
            if (d.Length > 97 && !string.IsNullOrEmpty(d[97])) int.TryParse (d[97], out value.WeaponQ97);
            if (d.Length > 98 && !string.IsNullOrEmpty(d[98])) int.TryParse (d[98], out value.WeaponQ98);
            if (d.Length > 99 && !string.IsNullOrEmpty(d[99])) int.TryParse (d[99], out value.WeaponQ99);
            if (d.Length > 100 && !string.IsNullOrEmpty(d[100])) int.TryParse (d[100], out value.WeaponQ100);
            // Column 101, the last one read, fills nMaxLv, and any cells beyond index 101 are
            // ignored. A row needs at least 102 cells for this value to come from the sheet;
            // otherwise nMaxLv stays 0.
            if (d.Length > 101 && !string.IsNullOrEmpty(d[101])) int.TryParse (d[101], out value.nMaxLv);
            // Stored through the indexer, so a later row with the same level replaces an earlier
            // one without error. Every row whose level cell is blank or unparsable lands on key 0,
            // each one overwriting the last.
            dic[value.ItemLv] = value;
        }
    }
}

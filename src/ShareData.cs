/*
 * Loads two configuration tables from CSV into static lookup dictionaries, each keyed by the value
 * in the row's first column. skillsconfig.load hands the "skillsconfig" table to
 * CsvHelper.ParseCSV with OnLoaded as the callback, and OnLoaded rebuilds the dictionary from the
 * parsed rows. strDictionalryConfig.load passes no callback, takes the returned row list directly
 * and fills its dictionary in the same call. Both loaders skip the first three rows and read each
 * later row by column position. If several rows share a key, the last one overwrites the earlier
 * ones. Skill numbers are stored as ObscuredInt and ObscuredFloat from the anti-cheat library,
 * which keeps the values encrypted in memory.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using CSVHelper;
using LitJson;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;

#region 结构

#region 技能结构

/// <summary>
/// One row of the skill table. The field order follows the column order that OnLoaded reads, from
/// SkillID in column 0 to CastLevelInCopy in column 65. A field whose column is missing or not
/// parsed keeps its default value, so string and array fields stay null.
/// </summary>
[System.Serializable]
public class skillsconfig
{
    public ObscuredInt SkillID; //技能ID
    public string SkillName; //技能名
    public ObscuredInt[] ActiveLevel; //解锁等级
    public ObscuredInt nGroupId;    //技能组ID
    public ObscuredInt Type; //技能类型 1主动技能 2被动技能
    public ObscuredInt Attribute; //技能属性
    public ObscuredInt skillOperatorType; //技能操作类型
    public ObscuredFloat ForceBack; //目标击退值
    public ObscuredInt WeaponType; //目标武器类型
    public ObscuredInt RangeType; //释放技能范围类型
    public ObscuredInt SelectPos; //目标挑选方式
    public ObscuredFloat Cos; //目标角度阀值
    public ObscuredFloat Distance; //目标距离阀值
    public ObscuredFloat speed; //飞行物移动速度
    public ObscuredFloat lifeTime; //飞行物存在时间
    public ObscuredFloat m_Gravity; //飞行物重力加速度
    public ObscuredFloat damageRadius; //飞行物伤害半径
    public ObscuredFloat bullet_angle; //攻击范围(角度)
    public ObscuredInt bullet_num; //飞行物数量
    public ObscuredFloat nDamageUpPer; //伤害加成百分比
    public ObscuredFloat DamageWave; //技能波动伤害百分比
    public ObscuredInt ConsumeType; //消耗类型 0无 1怒气 2能量
    public ObscuredInt Consume; //消耗值
    public ObscuredInt actionId; //动作表ID
    public ObscuredFloat ContinuousTime; //持续时间
    public ObscuredFloat Interval; //间隔
    public ObscuredInt Operation; //是否可以人为操控 0无 1普通攻击 2移动 3技能
	public ObscuredInt Cancel;
	public ObscuredInt nAni_St_Man;
	public ObscuredInt nAni_end_Man;
	public ObscuredInt nAni_St_Woman;
	public ObscuredInt nAni_end_Woman;
	public ObscuredInt id_effect_Man;
	public ObscuredInt id_effect_Woman;
    public ObscuredInt id_effect_shouji;
    public ObscuredInt id_audio_shouji;
    public string sz_bindNode;
    public ObscuredInt id_sound1_Man;
    public ObscuredInt id_sound1_Woman;
    public ObscuredInt id_sound2_Man;
    public ObscuredInt id_sound2_Woman;
    public ObscuredInt nNeedAddTarget; //目标不足补足点数
    public ObscuredInt nFriendType; //技能使用在友好方时、未赋值时不区分友方还是敌方
    public ObscuredInt[] nUFBuff0;
    public ObscuredInt[] nUFBuff1;
    public ObscuredInt[] nFBuff0;
    public ObscuredInt[] nFBuff1;
    public ObscuredInt LogicID; //技能逻辑ID
    public ObscuredInt nFixType; //固定值类型
    public ObscuredFloat nFixValue; //固定值
    public ObscuredInt nParam0;
    public ObscuredInt[] nParam1;
    public ObscuredInt nParam2;
    public ObscuredInt nParam3;
    public ObscuredInt nParam4;
    public ObscuredInt[] nParam5;
    public ObscuredInt[] SkillFocus;
    public ObscuredInt[] UpgradeCostGold; //每个技能的升级消耗
    public ObscuredInt[] UpgradeCostPoint;
    public string Desc; //技能说明
    public string[] DescNum1;
    public string[] DescNum2;
    public string[] DescNum3;
    public string Icon; //技能图标
    public ObscuredInt CastLevelInArena;   //竞技场可使用等级
    public ObscuredInt CastLevelInCopy; //副本可使用等级

    /// <summary>
    /// Holds every loaded skill, keyed by SkillID. A row whose ID cell is empty or fails to parse
    /// keeps the default SkillID, so all such rows share one key and only the last of them remains.
    /// </summary>
    public static Dictionary<ObscuredInt, skillsconfig> dic = new Dictionary<ObscuredInt, skillsconfig>();
    //读取
    public static void load()
    {
        // The dictionary is filled by OnLoaded, not by this method. The rows reach the dictionary
        // only when CsvHelper invokes the callback.
        CsvHelper.ParseCSV("skillsconfig", OnLoaded, true);
    }
    //解析读取到的一行csv数据
    public static void OnLoaded(List<CsvRow> rows)
    {
        // Each load replaces the whole set, so a skill removed from the table is also removed from
        // dic rather than left over from an earlier load.
        dic.Clear();

        // Rows 0 to 2 are never read as skills. For example, a parsed table of 10 rows yields at
        // most 7 entries.
        for (int i = 3; i < rows.Count; i++)
        {
            string[] sp = rows[i].ToArray();

            // A row with no cells is skipped, so no record is created for it and no default-keyed
            // entry is stored.
            if (sp.Length <= 0)
                continue;

            skillsconfig d = new skillsconfig();
            // Every numeric column uses the same guard. The length check lets short rows leave
            // their later fields at default, and the empty-string check skips TryParse for blank
            // cells.
            if (sp.Length > 0 && !string.IsNullOrEmpty(sp[0]))
                ObscuredInt.TryParse(sp[0], out d.SkillID);

            if (sp.Length > 1)
                d.SkillName = sp[1];

            // Array and string columns are only length-checked. A blank cell still goes to the
            // converter or is stored, so the field can be an empty array or string, never null,
            // whenever the column exists.
            if (sp.Length > 2)
                d.ActiveLevel = CsvHelper.ToObscuredIntArray(sp[2]);

                if (sp.Length > 3 && !string.IsNullOrEmpty(sp[3]))
                ObscuredInt.TryParse(sp[3], out d.nGroupId);

            if (sp.Length > 4 && !string.IsNullOrEmpty(sp[4]))
                ObscuredInt.TryParse(sp[4], out d.Type);
            if (sp.Length > 5 && !string.IsNullOrEmpty(sp[5]))
                ObscuredInt.TryParse(sp[5], out d.Attribute);
            if (sp.Length > 6 && !string.IsNullOrEmpty(sp[6]))
                ObscuredInt.TryParse(sp[6], out d.skillOperatorType);
            if (sp.Length > 7 && !string.IsNullOrEmpty(sp[7]))
                ObscuredFloat.TryParse(sp[7], out d.ForceBack);
            if (sp.Length > 8 && !string.IsNullOrEmpty(sp[8]))
                ObscuredInt.TryParse(sp[8], out d.WeaponType);
            if (sp.Length > 9 && !string.IsNullOrEmpty(sp[9]))
                ObscuredInt.TryParse(sp[9], out d.RangeType);
            if (sp.Length > 10 && !string.IsNullOrEmpty(sp[10]))
                ObscuredInt.TryParse(sp[10], out d.SelectPos);
            if (sp.Length > 11 && !string.IsNullOrEmpty(sp[11]))
                ObscuredFloat.TryParse(sp[11], out d.Cos);
            if (sp.Length > 12 && !string.IsNullOrEmpty(sp[12]))
                ObscuredFloat.TryParse(sp[12], out d.Distance);
            if (sp.Length > 13 && !string.IsNullOrEmpty(sp[13]))
                ObscuredFloat.TryParse(sp[13], out d.speed);
            if (sp.Length > 14 && !string.IsNullOrEmpty(sp[14]))
                ObscuredFloat.TryParse(sp[14], out d.lifeTime);
            if (sp.Length > 15 && !string.IsNullOrEmpty(sp[15]))
                ObscuredFloat.TryParse(sp[15], out d.m_Gravity);
            if (sp.Length > 16 && !string.IsNullOrEmpty(sp[16]))
                ObscuredFloat.TryParse(sp[16], out d.damageRadius);
            if (sp.Length > 17 && !string.IsNullOrEmpty(sp[17]))
                ObscuredFloat.TryParse(sp[17], out d.bullet_angle);
            if (sp.Length > 18 && !string.IsNullOrEmpty(sp[18]))
                ObscuredInt.TryParse(sp[18], out d.bullet_num);
            if (sp.Length > 19 && !string.IsNullOrEmpty(sp[19]))
                ObscuredFloat.TryParse(sp[19], out d.nDamageUpPer);
            if (sp.Length > 20 && !string.IsNullOrEmpty(sp[20]))
                ObscuredFloat.TryParse(sp[20], out d.DamageWave);
            if (sp.Length > 21 && !string.IsNullOrEmpty(sp[21]))
                ObscuredInt.TryParse(sp[21], out d.ConsumeType);
            if (sp.Length > 22 && !string.IsNullOrEmpty(sp[22]))
                ObscuredInt.TryParse(sp[22], out d.Consume);
            if (sp.Length > 23 && !string.IsNullOrEmpty(sp[23]))
                ObscuredInt.TryParse(sp[23], out d.actionId);
            if (sp.Length > 24 && !string.IsNullOrEmpty(sp[24]))
                ObscuredFloat.TryParse(sp[24], out d.ContinuousTime);
            if (sp.Length > 25 && !string.IsNullOrEmpty(sp[25]))
                ObscuredFloat.TryParse(sp[25], out d.Interval);
            if (sp.Length > 26 && !string.IsNullOrEmpty(sp[26]))
                ObscuredInt.TryParse(sp[26], out d.Operation);
            if (sp.Length > 27 && !string.IsNullOrEmpty(sp[27]))
                ObscuredInt.TryParse(sp[27], out d.Cancel);


			if (sp.Length > 28 && !string.IsNullOrEmpty(sp[28]))
                ObscuredInt.TryParse(sp[28], out d.nAni_St_Man);

			if (sp.Length > 29 && !string.IsNullOrEmpty(sp[29]))
				ObscuredInt.TryParse(sp[29], out d.nAni_end_Man);

			if (sp.Length > 30 && !string.IsNullOrEmpty(sp[30]))
				ObscuredInt.TryParse(sp[30], out d.nAni_St_Woman);

			if (sp.Length > 31 && !string.IsNullOrEmpty(sp[31]))
				ObscuredInt.TryParse(sp[31], out d.nAni_end_Woman);

			if (sp.Length > 32 && !string.IsNullOrEmpty(sp[32]))
				ObscuredInt.TryParse(sp[32], out d.id_effect_Man);

			if (sp.Length > 33 && !string.IsNullOrEmpty(sp[33]))
				ObscuredInt.TryParse(sp[33], out d.id_effect_Woman);
            if (sp.Length > 34 && !string.IsNullOrEmpty(sp[34]))
                ObscuredInt.TryParse(sp[34], out d.id_effect_shouji);
            if (sp.Length > 35 && !string.IsNullOrEmpty(sp[35]))
                ObscuredInt.TryParse(sp[35], out d.id_audio_shouji);
            // The bind node name is copied as raw text, so a blank cell stores an empty string.
            if (sp.Length > 36)
                d.sz_bindNode = sp[36];

            if (sp.Length >37 && !string.IsNullOrEmpty(sp[37]))
                ObscuredInt.TryParse(sp[37], out d.id_sound1_Man);

            if (sp.Length > 38 && !string.IsNullOrEmpty(sp[38]))
                ObscuredInt.TryParse(sp[38], out d.id_sound1_Woman);

            if (sp.Length > 39 && !string.IsNullOrEmpty(sp[39]))
                ObscuredInt.TryParse(sp[39], out d.id_sound2_Man);

            if (sp.Length > 40 && !string.IsNullOrEmpty(sp[40]))
                ObscuredInt.TryParse(sp[40], out d.id_sound2_Woman);
            if (sp.Length > 41 && !string.IsNullOrEmpty(sp[41]))
                ObscuredInt.TryParse(sp[41], out d.nNeedAddTarget);
            if (sp.Length > 42 && !string.IsNullOrEmpty(sp[42]))
                ObscuredInt.TryParse(sp[42], out d.nFriendType);
            // Columns 43 to 46 fill the four buff arrays in the order nUFBuff0, nUFBuff1, nFBuff0,
            // nFBuff1. Reordering these lines would swap their data.
            if (sp.Length > 43)
                d.nUFBuff0 = CsvHelper.ToObscuredIntArray(sp[43]);
            if (sp.Length > 44)
                d.nUFBuff1 = CsvHelper.ToObscuredIntArray(sp[44]);
            if (sp.Length > 45)
                d.nFBuff0 = CsvHelper.ToObscuredIntArray(sp[45]);
            if (sp.Length > 46)
                d.nFBuff1 = CsvHelper.ToObscuredIntArray(sp[46]);
            if (sp.Length > 47 && !string.IsNullOrEmpty(sp[47]))
                ObscuredInt.TryParse(sp[47], out d.LogicID);
            if (sp.Length > 48 && !string.IsNullOrEmpty(sp[48]))
                ObscuredInt.TryParse(sp[48], out d.nFixType);
            if (sp.Length > 49 && !string.IsNullOrEmpty(sp[49]))
                ObscuredFloat.TryParse(sp[49], out d.nFixValue);
            if (sp.Length > 50 && !string.IsNullOrEmpty(sp[50]))
                ObscuredInt.TryParse(sp[50], out d.nParam0);
            // nParam1 and nParam5 are array columns placed among the scalar parameters. Columns 51
            // and 55 must therefore hold list-form cells for ToObscuredIntArray, not single
            // numbers.
            if (sp.Length > 51)
                d.nParam1 = CsvHelper.ToObscuredIntArray(sp[51]);
            if (sp.Length > 52 && !string.IsNullOrEmpty(sp[52]))
                ObscuredInt.TryParse(sp[52], out d.nParam2);
            if (sp.Length > 53 && !string.IsNullOrEmpty(sp[53]))
                ObscuredInt.TryParse(sp[53], out d.nParam3);
            if (sp.Length > 54 && !string.IsNullOrEmpty(sp[54]))
                ObscuredInt.TryParse(sp[54], out d.nParam4);
            if (sp.Length > 55)
                d.nParam5 = CsvHelper.ToObscuredIntArray(sp[55]);
            if (sp.Length > 56)
                d.SkillFocus = CsvHelper.ToObscuredIntArray(sp[56]);
            // The upgrade costs in columns 57 and 58 are parallel arrays. The code does not check
            // that they have the same length.
            if (sp.Length > 57)
                d.UpgradeCostGold = CsvHelper.ToObscuredIntArray(sp[57]);
            if (sp.Length > 58)
                d.UpgradeCostPoint = CsvHelper.ToObscuredIntArray(sp[58]);
                if (sp.Length > 59)
                d.Desc = sp[59];
            // Columns 60 to 62 become string arrays through CsvHelper.ToStringArray and are kept
            // as text.
            if (sp.Length > 60)
                d.DescNum1 = CsvHelper.ToStringArray(sp[60]);
            if (sp.Length > 61)
                d.DescNum2 = CsvHelper.ToStringArray(sp[61]);
            if (sp.Length > 62)
                d.DescNum3 = CsvHelper.ToStringArray(sp[62]);
            if (sp.Length > 63)
                d.Icon = sp[63];
            if (sp.Length > 64 && !string.IsNullOrEmpty(sp[64]))
                ObscuredInt.TryParse(sp[64], out d.CastLevelInArena);
            if (sp.Length > 65 && !string.IsNullOrEmpty(sp[65]))
                ObscuredInt.TryParse(sp[65], out d.CastLevelInCopy);
            // The indexer assignment never throws on a duplicate ID, unlike Dictionary.Add. If the
            // table lists skill 1001 twice, the later row becomes the stored entry.
            dic[d.SkillID] = d;
        }
    }
}
#endregion

#region 屏蔽字表结构
/// <summary>
/// One entry of the word table. Each id holds an English form, a simplified and a traditional
/// Chinese form, and a mask value, all kept as plain strings.
/// </summary>
public class strDictionalryConfig
{
    public int id;
    public string english;
    public string ch_simple;
    public string ch_tranditional;
    public string mask;

    public static Dictionary<int, strDictionalryConfig> dic = new Dictionary<int, strDictionalryConfig>();
    public static void load()
    {
        // With a null callback the parsed rows are returned and used at once, so dic is complete
        // when load returns.
        List<CsvRow> l = CsvHelper.ParseCSV("strDictionalryConfig", null, false);
        // The first three rows are skipped here too, so data starts at row index 3, the same as in
        // the skill table.
        for (int i = 3; i < l.Count; ++i)
        {
            string[] sp = l[i].ToArray();
            if (sp.Length <= 0)
                continue;
            strDictionalryConfig info = new strDictionalryConfig();
            // An empty or unparseable id cell leaves info.id at 0. All such rows then share key 0,
            // and the last one wins.
            if (!string.IsNullOrEmpty(sp[0]))
                int.TryParse(sp[0], out info.id);
            // Columns 1 to 4 are read without length checks. Every data row that has at least one
            // cell must have at least five, or the index throws and stops the load partway.
            info.english = sp[1];
            info.ch_simple = sp[2];
            info.ch_tranditional = sp[3];
            info.mask = sp[4];

            // dic is not cleared before this loop. Calling load again adds new ids and overwrites
            // matching ones, and entries from earlier loads that no longer appear in the table
            // stay in the dictionary.
            dic[info.id] = info;
        }
    }
}
#endregion
#endregion

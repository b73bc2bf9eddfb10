using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

/// <summary>
/// Named global tuning values; Num holds one or more floats per entry.
/// </summary>
[System.Serializable]
public class GameDefine
{
    public int ID;
    public string Name;
    public float[] Num;

    public static Dictionary<int, GameDefine> dic = new Dictionary<int, GameDefine>();
    public static void load()
    {
        CsvHelper.ParseCSV("GameDefine",OnLoaded,true);
    }

    public static void OnLoaded(List<CsvRow> rows)
    {
        // Cleared on every reload, so removed ids disappear from the table.
        dic.Clear();
        for (int i = 3; i < rows.Count; i++)
        {
            var row = rows[i];
            var str = row.ToArray();
            if (str.Length <= 0)
            {
                continue;
            }
            var config = new GameDefine();

            if (str.Length > 0 && !string.IsNullOrEmpty(str[0]))
            {
                int.TryParse(str[0], out config.ID);
            }

            if (str.Length > 1)
            {
                config.Name = str[1];
            }

            if (str.Length > 2)
            {
                // Uses CsvHelper.ToFloatArray, so an empty cell yields whatever that helper
                // returns for empty input.
                config.Num = CsvHelper.ToFloatArray(str[2]);
            }

            dic[config.ID] = config;
        }
    }

    /// <summary>
    /// The UI layer: the layer of the camera the other UI code finds with FindCameraForLayer(10).
    /// </summary>
    public const int GUI_LAYER = 10;

    public enum ItemID
    {
        CUJIAO_1 = 0
    }

    /// <summary>
    /// Keys of the buff events BuffManager raises; each is the key the receiver reads the same field
    /// under (GlobalTools.DoPhotonEvent, PlayerController.BuffInput, RegionManager's buff change).
    /// </summary>
    public enum GP_SYNC_INDEX_ATTR
    {
        GAME_PLAYER_ATTR_NET_ID = Constants.STATUS_PLAYER_ID,
        GAME_PLAYER_ATTR_ATTACK_MONSTER_ID = (int)RaiseEventDataType.Attacker_NetUID,
        GAME_PLAYER_ATTR_ADD_BUFF_BY_SKILLID = (int)RaiseEventDataType.EffectCount,
        GAME_PLAYER_ATTR_ADD_BUFF_ID = (int)RaiseEventDataType.BuffID
    }

    public enum GP_SYNC_MINFO
    {
        GAME_MONSTER_ATTR_NET_ID = Constants.STATUS_MONSTER_ID
    }
}

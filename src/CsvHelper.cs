using UnityEngine;
using System.Collections.Generic;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

namespace CSVHelper
{
    /// <summary>
    /// Reads the config tables. A table asked for with bAsync arrives from the Config.data zip
    /// through ResourceLoadingManager; otherwise it is read at once from Resources/Config.
    /// </summary>
    public static class CsvHelper
    {
        public delegate void OnResourceLoaded(List<CsvRow> rows);
        public delegate void OnCSVLoaded(string name);

        /// <summary>
        /// Told the table name after each table has been handed to its loader.
        /// </summary>
        public static OnCSVLoaded onCSVLoaded;

        // Array cells hold their values separated by ':'.
        static readonly char[] s_ArraySplit = { ':' };

        /// <summary>
        /// Rows go to onLoaded, then the table name to onCSVLoaded. Returns the rows when the table
        /// is read at once, null when it arrives later.
        /// </summary>
        public static List<CsvRow> ParseCSV(string name, OnResourceLoaded onLoaded = null, bool bAsync = false)
        {
            if (bAsync)
            {
                ResourceLoadingManager.RequestCallBack(name, delegate(string szName, string text)
                {
                    OnTable(szName, Parse(text), onLoaded);
                });
                return null;
            }
            TextAsset asset = Resources.Load("Config/" + name) as TextAsset;
            if (asset == null)
            {
                return new List<CsvRow>();
            }
            List<CsvRow> rows = Parse(asset.text);
            OnTable(name, rows, onLoaded);
            return rows;
        }

        static void OnTable(string name, List<CsvRow> rows, OnResourceLoaded onLoaded)
        {
            if (onLoaded != null)
            {
                onLoaded(rows);
            }
            if (onCSVLoaded != null)
            {
                onCSVLoaded(name);
            }
        }

        /// <summary>
        /// Splits CSV text into rows: cells split by commas, a quoted cell may hold commas and line
        /// breaks, and "" inside quotes is one quote. Every line break outside quotes ends a row, so
        /// a blank line (or the end after a last line break) is a row with no cells.
        /// </summary>
        public static List<CsvRow> Parse(string text)
        {
            List<CsvRow> rows = new List<CsvRow>();
            CsvRow row = new CsvRow();
            StringBuilder cell = new StringBuilder();
            bool bQuoted = false;
            bool bLineEmpty = true;
            int i = 0;
            if (text.Length > 0 && text[0] == '\uFEFF')
            {
                i = 1;
            }
            for (; i < text.Length; i++)
            {
                char c = text[i];
                if (bQuoted)
                {
                    if (c != '"')
                    {
                        cell.Append(c);
                    }
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else
                    {
                        bQuoted = false;
                    }
                    continue;
                }
                if (c == '"')
                {
                    bQuoted = true;
                    bLineEmpty = false;
                }
                else if (c == ',')
                {
                    row.Add(cell.ToString());
                    cell.Length = 0;
                    bLineEmpty = false;
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    if (!bLineEmpty)
                    {
                        row.Add(cell.ToString());
                    }
                    rows.Add(row);
                    row = new CsvRow();
                    cell.Length = 0;
                    bLineEmpty = true;
                }
                else
                {
                    cell.Append(c);
                    bLineEmpty = false;
                }
            }
            if (!bLineEmpty)
            {
                row.Add(cell.ToString());
            }
            rows.Add(row);
            return rows;
        }

        public static int[] ToIntArray(string cell)
        {
            string[] parts = ToStringArray(cell);
            int[] values = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                int.TryParse(parts[i], out values[i]);
            }
            return values;
        }

        public static float[] ToFloatArray(string cell)
        {
            string[] parts = ToStringArray(cell);
            float[] values = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                float.TryParse(parts[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out values[i]);
            }
            return values;
        }

        public static ObscuredInt[] ToObscuredIntArray(string cell)
        {
            int[] ints = ToIntArray(cell);
            ObscuredInt[] values = new ObscuredInt[ints.Length];
            for (int i = 0; i < ints.Length; i++)
            {
                values[i] = ints[i];
            }
            return values;
        }

        public static ObscuredFloat[] ToObscuredFloatArray(string cell)
        {
            float[] floats = ToFloatArray(cell);
            ObscuredFloat[] values = new ObscuredFloat[floats.Length];
            for (int i = 0; i < floats.Length; i++)
            {
                values[i] = floats[i];
            }
            return values;
        }

        /// <summary>
        /// An empty or null cell gives an empty array.
        /// </summary>
        public static string[] ToStringArray(string cell)
        {
            if (string.IsNullOrEmpty(cell))
            {
                return new string[0];
            }
            return cell.Split(s_ArraySplit);
        }
    }
}

/*
 * Checks the CSV config path from raw text to typed rows: CsvHelper.Parse splitting text into rows
 * of cells, a CSV packed in a zip travelling through WWW and ResourceLoadingManager.Update into
 * NpcStore.dic while onCSVLoaded fires, and NpcStore.OnLoaded filling short or malformed rows.
 * NpcStore.dic is static and shared, so each test fills it afresh before reading it.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using CSVHelper;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using Xunit;

public class ConfigTests
{
    /// <summary>
    /// Every table text opens with three rows: column names, column types, then the names again.
    /// The int[] type of CostNum is what turns a cell such as 100:200 into an array, and with two
    /// data lines under this header MalformedRowsKeepDefaults counts two entries, so none of these
    /// rows becomes an entry.
    /// </summary>
    const string Header = "id,NPCID,StoreType,PageId,PageName,ItemId,CostType,CostNum,MaxBuyNum\r\n"
        + "int,int,int,int,string,int,int,int[],int\r\n"
        + "id,NPCID,StoreType,PageId,PageName,ItemId,CostType,CostNum,MaxBuyNum\r\n";

    [Fact]
    public void ParseHandlesQuotesCommasAndLineBreaks()
    {
        // Traced: the quoted b,c keeps its comma, doubled quotes collapse to one, the CRLF ends
        // row 0, the quoted line feed stays inside its cell, ,, gives an empty cell, and the two
        // closing line feeds give two rows with no cells at all.
        List<CsvRow> rows = CsvHelper.Parse("a,\"b,c\",\"say \"\"hi\"\"\"\r\n\"two\nlines\",,x\n\n");

        Assert.Equal(4, rows.Count);
        Assert.Equal(new[] { "a", "b,c", "say \"hi\"" }, rows[0].ToArray());
        Assert.Equal(new[] { "two\nlines", "", "x" }, rows[1].ToArray());
        Assert.Empty(rows[2]);
        Assert.Empty(rows[3]);
    }

    [Fact]
    public void TableArrivesFromConfigZipThroughParseCSV()
    {
        NpcStore.load();
        string csv = Header + "7,3,1,1,\"Page, one\",1001,1,100:200,5\r\n";
        // A unique name per run keeps repeated or parallel runs from sharing one file; the finally
        // below deletes it.
        string zipPath = Path.Combine(Path.GetTempPath(), "ConfigTests_" + System.Guid.NewGuid().ToString("N") + ".data");
        using (ZipOutputStream zip = new ZipOutputStream(File.Create(zipPath)))
        {
            byte[] data = Encoding.UTF8.GetBytes(csv);
            ZipEntry entry = new ZipEntry("Config/NpcStore.csv");
            entry.Size = data.Length;
            zip.PutNextEntry(entry);
            zip.Write(data, 0, data.Length);
        }
        List<string> loaded = new List<string>();
        CsvHelper.OnCSVLoaded onLoaded = delegate(string name) { loaded.Add(name); };
        CsvHelper.onCSVLoaded += onLoaded;
        try
        {
            WWW www = new WWW("file://" + zipPath);
            while (!www.isDone)
            {
                System.Threading.Thread.Sleep(10);
            }
            ResourceLoadingManager.s_CurWWW = www;
            ResourceLoadingManager.s_Status = ResourceLoadingManager.STATUS.PREPARE;
            // Update is pumped until it leaves PREPARE; the test expects that pass to unpack the
            // archive, parse the table and move on to CHECK.
            while (ResourceLoadingManager.s_Status == ResourceLoadingManager.STATUS.PREPARE)
            {
                ResourceLoadingManager.Update();
            }
        }
        finally
        {
            // Unhooked in finally so the handler never outlives this test, even when loading
            // throws.
            CsvHelper.onCSVLoaded -= onLoaded;
            File.Delete(zipPath);
        }

        Assert.Equal(ResourceLoadingManager.STATUS.CHECK, ResourceLoadingManager.s_Status);
        Assert.Contains("NpcStore", loaded);
        NpcStore store = NpcStore.dic[7];
        Assert.Equal(3, store.NPCID);
        Assert.Equal("Page, one", store.PageName);
        Assert.Equal(1001, store.ItemId);
        Assert.Equal(new[] { 100, 200 }, store.CostNum);
        Assert.Equal(5, store.MaxBuyNum);
    }

    [Fact]
    public void MalformedRowsKeepDefaults()
    {
        // A short row keeps its missing columns at their defaults, a non-numeric id lands under
        // key 0, and an unclosed quote runs to the end of the text as one cell.
        NpcStore.OnLoaded(CsvHelper.Parse(Header + "abc,4\r\n9,2,1,1,\"open"));

        Assert.Equal(2, NpcStore.dic.Count);
        Assert.Equal(4, NpcStore.dic[0].NPCID);
        Assert.Null(NpcStore.dic[0].PageName);
        Assert.Null(NpcStore.dic[0].CostNum);
        Assert.Equal("open", NpcStore.dic[9].PageName);
        Assert.Equal(0, NpcStore.dic[9].ItemId);
    }
}

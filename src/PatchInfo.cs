/*
 * Loads the "Patch" resource as XML and records each element's Folder and ext attributes. Init
 * registers the callback, which logs and parses the text, and the parser calls OnStartElement per
 * element to fill Files.
 */
using UnityEngine;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

public class PatchInfo : Mono.Xml.SecurityParser
{
    public class FileInfo
    {
        public string szFolder;
        public string szExt;
    }
    /// <summary>
    /// Keyed by element name; a repeated name overwrites the earlier entry.
    /// </summary>
    public Dictionary<string, FileInfo> Files = new Dictionary<string, FileInfo>();

    public static PatchInfo Instance = new PatchInfo();
    public void ParseText(string text)
    {

        System.Console.WriteLine("cur loginInfor :" + text);
        LoadXml(text);
    }

    public void Init()
    {
        ResourceLoadingManager.RequestCallBack("Patch", RequestCallBack);
    }

    void RequestCallBack(string szName, string text)
    {
        ParseText(text);

    }

    public override void OnStartElement(string szName, Mono.Xml.SmallXmlParser.IAttrList attrs)
    {
        base.OnStartElement(szName, attrs);

        string szFolder = attrs.GetValue("Folder");
        string szExt = attrs.GetValue("ext");
        // Elements named File are skipped; any other element, root included, gets an entry.
        if (szName != "File")
        {
            FileInfo value = new FileInfo();
            value.szFolder = szFolder;
            value.szExt = szExt;
            Files[szName] = value;
        }
    }
}

/*
 * Turns objects into XML strings and back with XmlSerializer, using UTF-8 both ways, through a
 * singleton created on first use. SerializeObject writes into a memory stream and decodes its
 * bytes. DeserializeObject encodes the string back to bytes and reads them with a reader that
 * resolves no external resources. The same Type must be given on both sides for a round trip.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class XMLController
{
    private static XMLController mInstance;

   public static XMLController m_Instance
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }

    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new XMLController();
        }
    }

    /// <summary>  
    /// 将一个字节数组转化为字符串  
    /// </summary>  
    /// <param name="characters">字节数组</param>  
    public string UTF8ByteArrayToString(byte[] characters)
    {
        // The default UTF8Encoding replaces invalid byte sequences with replacement characters
        // instead of throwing.
        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
        string constring = encoding.GetString(characters);
        return constring;
    }

    /// <summary>  
    /// 将字符串转化成字节数组  
    /// </summary>  
    /// <param name="pXmlString"></param>  
    /// <returns></returns>  
    public byte[] StringToUTF8ByteArray(string pXmlString)
    {
        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
        byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }

    /// <summary>  
    /// 序列化对象  
    /// </summary>  
    /// <param name="pObject">对象实体</param>  
    /// <returns></returns>  
    public string SerializeObject(object pObject, Type type)
    {
        string xmlizedString = string.Empty;
        MemoryStream memoryStream = new MemoryStream();
        // Serializer for the type passed in, so pObject must be of that type or a type the
        // serializer knows.
        XmlSerializer xs = new XmlSerializer(type);
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        xs.Serialize(xmlTextWriter, pObject);
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        // ToArray copies everything written to the stream, whatever its current position.
        xmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        return xmlizedString;
    }

    /// <summary>  
    /// 反序列化对象  
    /// </summary>  
    /// <param name="pXmlizedString">xml字符串</param>  
    /// <returns>object</returns>  
    public object DeserializeObject(string pXmlizedString, Type type)
    {
        XmlSerializer xs = new XmlSerializer(type);
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        XmlReaderSettings settings = new XmlReaderSettings();
        // A null resolver stops the reader from fetching external DTDs or entities.
        settings.XmlResolver = null;
        XmlReader xmlReader = XmlReader.Create(memoryStream, settings);
        // Reading starts at the beginning of the new stream; malformed XML or a mismatched type
        // makes Deserialize throw InvalidOperationException.
        return xs.Deserialize(xmlReader);
    }
}

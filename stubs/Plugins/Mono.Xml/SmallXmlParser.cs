// Stand-in for Mono's internal Mono.Xml.SmallXmlParser: reads XML with System.Xml's XmlReader and hands each element start to a content handler.
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Mono.Xml
{
	public class SmallXmlParser
	{
		public interface IContentHandler
		{
			void OnStartElement(string name, IAttrList attrs);
		}

		public interface IAttrList
		{
			/// <summary>
			/// Null when the element has no such attribute.
			/// </summary>
			string GetValue(string name);
		}

		class AttrList : IAttrList
		{
			public Dictionary<string, string> m_Values = new Dictionary<string, string>();

			public string GetValue(string name)
			{
				string value;
				m_Values.TryGetValue(name, out value);
				return value;
			}
		}

		public void Parse(TextReader input, IContentHandler handler)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Ignore;
			using (XmlReader reader = XmlReader.Create(input, settings))
			{
				while (reader.Read())
				{
					if (reader.NodeType != XmlNodeType.Element)
						continue;
					AttrList attrs = new AttrList();
					while (reader.MoveToNextAttribute())
						attrs.m_Values[reader.Name] = reader.Value;
					reader.MoveToElement();
					handler.OnStartElement(reader.Name, attrs);
				}
			}
		}
	}
}

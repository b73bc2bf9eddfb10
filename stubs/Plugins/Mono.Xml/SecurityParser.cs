// Stand-in for Mono's internal Mono.Xml.SecurityParser: parses an XML string and calls OnStartElement for each element, for subclasses to override.
using System.IO;

namespace Mono.Xml
{
	public class SecurityParser : SmallXmlParser, SmallXmlParser.IContentHandler
	{
		public void LoadXml(string xml)
		{
			Parse(new StringReader(xml), this);
		}

		// Nothing reads an element tree back here (no ToXml caller), so the base keeps none.
		public virtual void OnStartElement(string name, SmallXmlParser.IAttrList attrs)
		{
		}
	}
}

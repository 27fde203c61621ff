/*
 * Custom XML serialization for a list of link strings, each written as its own WalkthroughLink
 * element inside the WalkthroughLinks root. ReadXml replaces Links with a new list and reads child
 * elements until it reaches the closing tag.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace EscapeEngine
{
	[Serializable]
	[XmlRoot("WalkthroughLinks")]
	public class WalkthroughLinks : IXmlSerializable
	{
		public List<string> Links;

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			reader.ReadStartElement();
			Links = new List<string>();

			XmlSerializer xmlSerializer = new XmlSerializer(typeof(string), new XmlRootAttribute("WalkthroughLink"));

			while (reader.NodeType != XmlNodeType.EndElement)
			{
				Links.Add((string)xmlSerializer.Deserialize(reader));
			}

			reader.ReadEndElement();
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(string),
				new XmlRootAttribute("WalkthroughLink"));

			// Links is read directly, so it must be assigned before the writer runs.
			foreach (string link in Links)
				xmlSerializer.Serialize(writer, link);
		}
	}
}

/*
 * Holds ad network keys and identifiers as public string fields, each mapped to one lowercase XML
 * attribute so an XmlSerializer can read or write them.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace EscapeEngine
{
	[Serializable]
	public class AdsSettings 
	{
		[XmlAttribute("mopubadkey")]
		public string MoPubAdKey;

		[XmlAttribute("mopubintersticialkey")]
		public string MoPubIntersticialKey;

		[XmlAttribute("adcolonyappversion")]
		public string AdColonyAppVersion;

		[XmlAttribute("adcolonyappid")]
		public string AdColonyAppId;

		[XmlAttribute("adcolonyzoneid")]
		public string AdColonyZoneId;
	}
}

/*
 * Holds four in-app purchase product IDs, each stored in its own lowercase XML attribute.
 */
using System;
using System.Xml.Serialization;

namespace EscapeEngine
{
	[Serializable]
	public class PurchaseSettigs
	{
		[XmlAttribute("bonuspack1id")]
		public string BonusPack1ID;

		[XmlAttribute("bonuspack2id")]
		public string BonusPack2ID;

		[XmlAttribute("removeadsid")]
		public string RemoveAdsID;

		[XmlAttribute("allinpackageid")]
		public string AllInPackageID;
	}
}

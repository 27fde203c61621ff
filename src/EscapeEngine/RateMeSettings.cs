/*
 * Carries the rating URL, serialized under the root element RateME.
 */
using System;
using System.Xml.Serialization;

namespace EscapeEngine
{
	[Serializable]
	[XmlRootAttribute("RateME")]
	public class RateMeSettings
	{
		[XmlAttribute("url")]
		public string URL;
	}
}

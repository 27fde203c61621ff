/*
 * Holds the YouTube public key as the XML attribute youtubepublickey.
 */
using System;
using System.Xml.Serialization;

namespace EscapeEngine
{
	[Serializable]
	public class YouTubeSettings
	{
		[XmlAttribute("youtubepublickey")]
		public string YouTubePublicKey;
	}
}

using System;
using System.Xml.Serialization;

namespace EscapeEngine
{
	/// <summary>
	/// Audio and ad preferences stored as XML attributes.
	/// </summary>
	[Serializable]
	public class UserPrefs
	{
		[XmlAttribute("mutemusic")]
		public bool MuteMusic;

		[XmlAttribute("mutesfx")]
		public bool MuteSFX;

		[XmlAttribute("isadenable")]
		public bool IsAdEnable;
	}
}

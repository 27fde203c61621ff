using System;
using System.Xml.Serialization;

namespace EscapeEngine
{
	/// <summary>
	/// The saved level index as an XML attribute.
	/// </summary>
	[Serializable]
	public class UserData
	{
		[XmlAttribute("savedlevelindex")]
		public int SavedLevelIndex;
	}
}

/*
 * Saves and loads a minigame's ID and a single boolean state as an XML file. WriteFile creates the
 * parent folder and overwrites the file, and ReadFile copies both fields back from a deserialized
 * instance.
 */
namespace EscapeEngine
{
	using System;
	using System.IO;
	using System.Xml;
	using System.Xml.Serialization;

	[XmlRootAttribute("MinigameSerialization")]
	public class MinigameSerialization : IXmlSerialization
	{
		[XmlAttribute("ID")]
		public int ID;

		/// <summary>
		/// Written under the attribute name State, capitalised unlike the field, so renaming the
		/// attribute changes the file format.
		/// </summary>
		[XmlAttribute("State")]
		public bool state;

		#region IXmlSerializable Members

		public void WriteFile(string path)
		{
			if (!Directory.Exists(path.Substring(0, path.LastIndexOf('/'))))
				Directory.CreateDirectory(path.Substring(0, path.LastIndexOf('/')));

			XmlSerializer s = new XmlSerializer(typeof(MinigameSerialization));

			using (FileStream fs = new FileStream(path, FileMode.Create))
			{
				s.Serialize(fs, this);
			}
		}

		public void ReadFile(string path)
		{
			XmlSerializer s = new XmlSerializer(typeof(MinigameSerialization));

			using (FileStream fs = new FileStream(path, FileMode.Open))
			{
				MinigameSerialization tmp = (MinigameSerialization)s.Deserialize(fs);

				this.ID = tmp.ID;
				this.state = tmp.state;
			}
		}

		#endregion
	}
}

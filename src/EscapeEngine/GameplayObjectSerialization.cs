/*
 * Saves and restores one gameplay object's state (ID, grid position, rotation, clicked, active and
 * visible flags, and operation IDs) as an XML file. WriteFile creates the folder above the path
 * when needed and overwrites the file. ReadFile deserializes a temporary instance and copies each
 * field onto this one, so callers keep their existing reference.
 */
namespace EscapeEngine
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Xml;
	using System.Xml.Serialization;
	using UnityEngine;

	using EscapeEngine.Math;

	[XmlRootAttribute("GameplayObjectSerialization")]
	public class GameplayObjectSerialization : IXmlSerialization
	{
		[XmlAttribute("ID")]
		public int ID;

		[XmlElement("position")]
		public Vector2i position = new Vector2i(0, 0);

		[XmlAttribute("rotation")]
		public int rotation = 0;

		[XmlAttribute("isClicked")]
		public bool isClicked = false;

		[XmlAttribute("isActive")]
		public bool isActive = false;

		[XmlAttribute("isVisible")]
		public bool isVisible = false;
		
		[XmlArray("operationsIds")]
		public List<int> operationsIds = new List<int>();

		#region IXmlSerializable Members

		public void WriteFile(string path)
		{
			// The folder is the text before the last '/', so the path must use forward slashes and
			// contain at least one; with none, LastIndexOf gives -1 and Substring throws.
			if (!Directory.Exists(path.Substring(0, path.LastIndexOf('/'))))
				Directory.CreateDirectory(path.Substring(0, path.LastIndexOf('/')));

			XmlSerializer s = new XmlSerializer(typeof(GameplayObjectSerialization));

			// FileMode.Create truncates an existing file, so a save fully replaces the old
			// contents.
			using (FileStream fs = new FileStream(path, FileMode.Create))
			{
				s.Serialize(fs, this);
			}
		}

		public void ReadFile(string path)
		{
			XmlSerializer s = new XmlSerializer(typeof(GameplayObjectSerialization));

			using (FileStream fs = new FileStream(path, FileMode.Open))
			{
				GameplayObjectSerialization tmp = (GameplayObjectSerialization)s.Deserialize(fs);
				
				this.ID = tmp.ID;
				this.position = tmp.position;
				this.rotation = tmp.rotation;
				this.isClicked = tmp.isClicked;
				this.isActive = tmp.isActive;
				this.isVisible = tmp.isVisible;
				// The list object is taken over from the temporary instance rather than having its
				// items copied.
				this.operationsIds = tmp.operationsIds;
			}
		}
		#endregion
	}
}

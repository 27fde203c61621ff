/*
 * Stores one inventory object's ID and its clicked, active and visible flags in an XML file.
 * WriteFile creates the parent folder when it is missing and overwrites any existing file.
 * ReadFile deserializes a temporary instance and copies the four fields back onto this one.
 */
namespace EscapeEngine
{
	using System;
	using System.IO;
	using System.Xml;
	using System.Xml.Serialization;
	using UnityEngine;

	[XmlRootAttribute("InventoryObjectSerialization")]
	public class InventoryObjectSerialization : IXmlSerialization
	{
		[XmlAttribute("ID")]
		public int ID;

		[XmlAttribute("isClicked")]
		public bool isClicked = false;

		[XmlAttribute("isActive")]
		public bool isActive = false;

		[XmlAttribute("isVisible")]
		public bool isVisible = false;

		#region IXmlSerializable Members

		public void WriteFile(string path)
		{
			// The parent folder is everything before the last '/', so a path without one throws
			// here.
			if (!Directory.Exists(path.Substring(0, path.LastIndexOf('/'))))
				Directory.CreateDirectory(path.Substring(0, path.LastIndexOf('/')));

			XmlSerializer s = new XmlSerializer(typeof(InventoryObjectSerialization));

			using (FileStream fs = new FileStream(path, FileMode.Create))
			{
				s.Serialize(fs, this);
			}
		}

		public void ReadFile(string path)
		{
			XmlSerializer s = new XmlSerializer(typeof(InventoryObjectSerialization));

			using (FileStream fs = new FileStream(path, FileMode.Open))
			{
				InventoryObjectSerialization tmp = (InventoryObjectSerialization)s.Deserialize(fs);

				this.ID = tmp.ID;

				this.isClicked = tmp.isClicked;
				this.isActive = tmp.isActive;
				this.isVisible = tmp.isVisible;
			}
		}
		#endregion
	}
}

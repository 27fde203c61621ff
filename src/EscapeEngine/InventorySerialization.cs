/*
 * Persists the list of inventory object IDs to and from an XML file. ReadFile replaces this
 * instance's list with the deserialized one and logs each entry to the Unity console.
 */
namespace EscapeEngine
{
	using System;
	using System.IO;
	using System.Xml.Serialization;
	using UnityEngine;
	using System.Collections.Generic;
	
	[XmlRootAttribute("InventorySerialization")]
	public class InventorySerialization : IXmlSerialization
	{
		[XmlArray("inventoryObjectsIds")]
		public List<int> inventoryObjectsIds = new List<int>();

		#region IXmlSerializable Members
		public void WriteFile(string path)
		{
			if (!Directory.Exists(path.Substring(0, path.LastIndexOf('/'))))
				Directory.CreateDirectory(path.Substring(0, path.LastIndexOf('/')));

			XmlSerializer s = new XmlSerializer(typeof(InventorySerialization));

			using (FileStream fs = new FileStream(path, FileMode.Create))
			{
				s.Serialize(fs, this);
			}
		}

		public void ReadFile(string path)
		{
			XmlSerializer s = new XmlSerializer(typeof(InventorySerialization));

			using (FileStream fs = new FileStream(path, FileMode.Open))
			{
				InventorySerialization tmp = (InventorySerialization)s.Deserialize(fs);
				// The list is replaced wholesale, so any IDs held before the read are dropped
				// rather than merged.
				this.inventoryObjectsIds = tmp.inventoryObjectsIds;

				for (int i = 0; i < inventoryObjectsIds.Count; i++)
				{
					// Logs one line per ID in list order, for example inventoryObjectsIds0 = 5.
					Debug.Log("inventoryObjectsIds" + i + " = " + inventoryObjectsIds[i]);
				}
			}
		}
		#endregion
	}
}

/*
 * Holds one pack of levels: its name key, whether it is open, and its GameLevel list. The pack
 * round-trips as a Pack element whose PackLevelsList child holds one Level element per level.
 * GamePacks deserializes one GamePack per Pack child and relies on ReadXml consuming the whole
 * element.
 */
using System.Xml.Serialization;
using Utilities;
using System.Xml.Schema;
using System.Xml;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace EscapeEngine {
    [Serializable]
    [XmlRoot("Pack")]
    public class GamePack : IXmlSerializable {
        #region private fields
        private string                  packName;
        private bool                    isPackOpen    = false;
        /// <summary>
        /// Stays null until ReadXml runs; both level accessors treat null as not loaded.
        /// </summary>
        private List<GameLevel>         levelList     = null;
        #endregion


        #region Constructor
        public GamePack() { }
        #endregion

        #region Properties
        public string PackName {
            get {
                return packName;
            }

            set {
                packName = value;
            }
        }

        public bool IsPackOpen {
            get {
                return isPackOpen;
            }

            set {
                isPackOpen = value;
            }
        }

		/// <summary>
		/// Returns -1 rather than 0 when no list has been read, so callers can tell an unloaded
		/// pack from an empty one.
		/// </summary>
		public int GetLevelsCount ()
		{
			if (levelList != null) {
				return levelList.Count;
			}
			else
			{
				Debug.Log("Levels was not loaded for current pack");
				return -1;
			}
		}
		
		public GameLevel GetLevelByIndex (int index)
		{
			// Valid indexes run from 0 to Count-1; with 3 levels, index 3 or -1 logs and returns
			// null.
			if (levelList == null || index < 0 || index >= levelList.Count)
			{
				Debug.Log ("Incorrect index - more than levels in GamePack");
				return null;
			}
			
			return levelList[index];
		}
		#endregion

        #region IXmlSerializable implementation
        public XmlSchema GetSchema() {
            return null;
        }


		
        public void ReadXml(XmlReader reader) {

            reader.MoveToContent();

            packName = reader.GetAttribute("packNameKey");
            // bool.Parse accepts the "True"/"False" that WriteXml writes via bool.ToString; any
            // other text or a missing attribute throws.
            isPackOpen = bool.Parse(reader.GetAttribute("isPackOpen"));

            reader.ReadToFollowing("PackLevelsList");
            // Captured before ReadStartElement, because afterwards the reader has left this
            // element and the flag can no longer be read.
            bool isEmptyList = reader.IsEmptyElement;
            reader.ReadStartElement();

            levelList = new List<GameLevel>();
            XmlSerializer serializerLevel = new XmlSerializer(typeof(GameLevel));

            // Each Deserialize call consumes one Level element. For an empty list the reader
            // already sits on the Pack end tag, so the loop never runs.
            while (reader.NodeType != XmlNodeType.EndElement) {
				
                levelList.Add((GameLevel)serializerLevel.Deserialize(reader));
            }

            // The first call closes PackLevelsList, which an empty list has no closing tag for, and
            // the second closes Pack. This leaves the reader just past this pack for the caller's
            // loop.
            if (!isEmptyList)
                reader.ReadEndElement();
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes attributes and children in the order ReadXml expects; the Pack element itself
        /// comes from the serializer via XmlRoot.
        /// </summary>
        public void WriteXml(XmlWriter writer) {
            writer.WriteAttributeString("packNameKey", packName);
            writer.WriteAttributeString("isPackOpen", isPackOpen.ToString());

            writer.WriteStartElement("PackLevelsList");

            XmlSerializer serializerLevel = new XmlSerializer(typeof(GameLevel));

            foreach (GameLevel level in levelList) {
                serializerLevel.Serialize(writer, level);
            }

            writer.WriteEndElement();
        }
        #endregion
    }
}

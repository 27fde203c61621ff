/*
 * Describes one level by its localization name key, scene name, icon name and LevelState. It reads
 * and writes these as attributes of a Level element, and GamePack serializes one such element per
 * level inside its PackLevelsList. The attribute names are the contract between WriteXml and
 * ReadXml.
 */
using System.Xml.Serialization;
using Utilities;
using System.Xml.Schema;
using System.Xml;
using System;
using UnityEngine;

namespace EscapeEngine {	
	[Serializable]
	[XmlRoot("Level")]
	public class GameLevel : IXmlSerializable {
		
        private string              localizationNameKey;
        private string              sceneName;
        private string              iconName;
        private LevelState	        currentLevelState;
		
        #region Constructor
		public GameLevel (){}
        #endregion

        #region Module methods
        /// <summary>
        /// Holds the localization key rather than displayed text; it is stored under the
        /// localizationNameKey attribute.
        /// </summary>
        public string LevelName
        {
            get
            {
                return localizationNameKey;
            }

            set
            {
                localizationNameKey = value;
            }
        }
		
		public string LevelSceneName
		{
			get
			{
				return sceneName;
			}
		}

        public string IconName
        {
            get
            {
                return iconName;
            }
        }

        public LevelState CurrentLevelState
        {
            get
            {
                return currentLevelState;
            }

            set
            {
                currentLevelState = value;
            }
        }
        #endregion


        #region IXmlSerializable implementation
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // If the content node is not a Level element, nothing is read, the fields keep their
            // values and the reader is not advanced.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Level")
            {
                localizationNameKey = reader.GetAttribute("localizationNameKey");
                sceneName = reader.GetAttribute("sceneName");
                iconName = reader.GetAttribute("iconName");
                // Enum.Parse takes the member name that WriteXml writes with ToString; a missing
                // attribute passes null and makes it throw.
                currentLevelState = (LevelState)Enum.Parse(typeof(LevelState), reader.GetAttribute("currentLevelState"));

                // WriteXml writes only attributes, so a Level has no children and this one Read
                // moves past it to the next sibling, which GamePack.ReadXml's loop expects.
                reader.Read();

            }
        }

        public void WriteXml(XmlWriter writer)
		{
            writer.WriteAttributeString("localizationNameKey", localizationNameKey);
            writer.WriteAttributeString("sceneName", sceneName);
            writer.WriteAttributeString("iconName", iconName);

            writer.WriteAttributeString("currentLevelState", currentLevelState.ToString());
		}
		#endregion
	}
}

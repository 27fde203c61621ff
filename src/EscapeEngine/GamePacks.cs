using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;

namespace EscapeEngine {
    [XmlRoot("Packs")]
    public class GamePacks : IXmlSerializable {
        public List<GamePack> Packs;

        public GamePacks() {
            
        }

        #region IXmlSerializable implementation

        public XmlSchema GetSchema() {
            return null;
        }

        public void ReadXml(XmlReader reader) {

            // Consumes the Packs start tag. Each child is then read as a Pack until the closing
            // tag, which is consumed at the end. An empty Packs element has no closing tag.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            Packs = new List<GamePack>();
            if (isEmpty) {
                return;
            }

            XmlSerializer serializerPack = new XmlSerializer(typeof(GamePack));
            while (reader.NodeType != XmlNodeType.EndElement) {

                Packs.Add((GamePack)serializerPack.Deserialize(reader));   
            }

            reader.ReadEndElement();

        }

        /// <summary>
        /// Only Pack children are written here. XmlSerializer writes the Packs root element itself
        /// around this call.
        /// </summary>
        public void WriteXml(XmlWriter writer) {
            XmlSerializer serializerPack = new XmlSerializer(typeof(GamePack));

            foreach (GamePack pack in Packs) {
                serializerPack.Serialize(writer, pack);
            }
        }

        #endregion

    }
}

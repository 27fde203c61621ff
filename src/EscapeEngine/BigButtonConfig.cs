/*
 * Holds font size, background size and shift distance for the big button style as integer
 * attributes of a BigButton element; Language reads it last of its four button configs.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EscapeEngine
{
    [Serializable]
    [XmlRoot("BigButton")]
    public class BigButtonConfig : IXmlSerializable
    {
        private int fontSize;
        private int backgroundWidth;
        private int backgroundHeight;
        private int shiftDistance;

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // MoveToContent skips whitespace and comments first; any other element name leaves all
            // four values at 0 and the reader unmoved.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "BigButton")
            {
                fontSize = int.Parse(reader.GetAttribute("fontSize"));
                backgroundWidth = int.Parse(reader.GetAttribute("width"));
                backgroundHeight = int.Parse(reader.GetAttribute("height"));
                shiftDistance = int.Parse(reader.GetAttribute("shiftDistance"));

                // Consumes the start tag, which for a self-closing element is the whole element,
                // so Language can then read its own closing tag.
                reader.Read();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Attribute names, "width" and "height" included, must match those ReadXml reads for
            // the output to load back.
            writer.WriteAttributeString("fontSize", fontSize.ToString());
            writer.WriteAttributeString("width", backgroundWidth.ToString());
            writer.WriteAttributeString("height", backgroundHeight.ToString());
            writer.WriteAttributeString("shiftDistance", shiftDistance.ToString());
        }

        public int GetFontSize()
        {
            return fontSize;
        }

        public int GetBackgroundWidth()
        {
            return backgroundWidth;
        }

        public int GetBackgroundHeight()
        {
            return backgroundHeight;
        }

        public int GetShiftDistance()
        {
            return shiftDistance;
        }
    }
}

/*
 * Same four integer settings, font size, background width and height, and shift distance, for the
 * second special button style, stored as attributes of a SpecialButton2 element; Language reads it
 * third, between SpecialButton1 and BigButton.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EscapeEngine
{
    [Serializable]
    [XmlRoot("SpecialButton2")]
    public class SpecialButton2Config : IXmlSerializable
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
            // A node that is not a SpecialButton2 element is left unread, keeping every field at
            // 0.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "SpecialButton2")
            {
                fontSize = int.Parse(reader.GetAttribute("fontSize"));
                backgroundWidth = int.Parse(reader.GetAttribute("width"));
                backgroundHeight = int.Parse(reader.GetAttribute("height"));
                shiftDistance = int.Parse(reader.GetAttribute("shiftDistance"));

                // Moves off the start tag; a self-closing element ends there, so BigButtonConfig
                // starts on the next sibling.
                reader.Read();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes only attributes; the SpecialButton2 element itself comes from the XmlRoot
            // name when XmlSerializer serializes this type.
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

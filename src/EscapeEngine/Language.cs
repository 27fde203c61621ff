/*
 * Holds one language's layout for four kinds of buttons, read from and written to a Language
 * element. ReadXml and WriteXml pass each child to an XmlSerializer of the matching config type in
 * a fixed order, BaseButton, SpecialButton1, SpecialButton2, BigButton, and each child's own
 * ReadXml advances the reader past its element so the next one starts in place.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EscapeEngine
{
    [Serializable]
    [XmlRoot("Language")]
    public class Language : IXmlSerializable
    {
        private string language;
        private BaseButtonConfig baseButtonConfig;
        private SpecialButton1Config specialButton1Config;
        private SpecialButton2Config specialButton2Config;
        private BigButtonConfig bigButtonConfig;

        /// <summary>
        /// The four config properties are null until ReadXml has run.
        /// </summary>
        public BaseButtonConfig UIBaseButtonConfig
        {
            get { return baseButtonConfig; }
        }

        public SpecialButton1Config UISpecialButton1Config
        {
            get { return specialButton1Config; }
        }

        public SpecialButton2Config UISpecialButton2Config
        {
            get { return specialButton2Config; }
        }

        public BigButtonConfig UIBigButtonConfig
        {
            get { return bigButtonConfig; }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Reads the attribute while the reader is still on the Language start tag, before any
            // move.
            language = reader.GetAttribute("language");

            // Skips ahead in document order to the first BaseButton element, passing over the
            // Language start tag and any whitespace.
            reader.ReadToFollowing("BaseButton");
            var baseButtonSerializer = new XmlSerializer(typeof(BaseButtonConfig));
            baseButtonConfig = (BaseButtonConfig)baseButtonSerializer.Deserialize(reader);

            // Relies on BaseButtonConfig.ReadXml having left the reader on the next sibling, so
            // the four children must appear in this order.
            var specialButton1Serializer = new XmlSerializer(typeof(SpecialButton1Config));
            specialButton1Config = (SpecialButton1Config)specialButton1Serializer.Deserialize(reader);

            var specialButton2Serializer = new XmlSerializer(typeof(SpecialButton2Config));
            specialButton2Config = (SpecialButton2Config)specialButton2Serializer.Deserialize(reader);

            var bigButtonSerializer = new XmlSerializer(typeof(BigButtonConfig));
            bigButtonConfig = (BigButtonConfig)bigButtonSerializer.Deserialize(reader);

            // Closes this Language element, so the caller's loop starts on the next one.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes the children in the same order ReadXml expects, so the output reads back.
            writer.WriteAttributeString("language", language);

            var baseButtonSerializer = new XmlSerializer(typeof(BaseButtonConfig));
            baseButtonSerializer.Serialize(writer, baseButtonConfig);

            var specialButton1Serializer = new XmlSerializer(typeof(SpecialButton1Config));
            specialButton1Serializer.Serialize(writer, specialButton1Config);

            var specialButton2Serializer = new XmlSerializer(typeof(SpecialButton2Config));
            specialButton2Serializer.Serialize(writer, specialButton2Config);

            var bigButtonSerializer = new XmlSerializer(typeof(BigButtonConfig));
            bigButtonSerializer.Serialize(writer, bigButtonConfig);
        }
    }
}

/*
 * Loads a Languages element as a list of per-language button layouts and returns the one matching
 * Localization.language. ReadXml deserializes each child through Language's own ReadXml;
 * GetLanguageConfig then picks by list position, so the order of Language elements in the file
 * decides which layout each language gets.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EscapeEngine
{
    [XmlRoot("Languages")]
    public class FontConfig : IXmlSerializable
    {
        private List<Language> languages;

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Consumes the Languages start tag so the loop begins on the first child.
            reader.ReadStartElement();
            languages = new List<Language>();

            var serializer = new XmlSerializer(typeof(Language));
            // Each Deserialize call consumes one whole Language element, so the loop ends on the
            // closing Languages tag.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                languages.Add((Language)serializer.Deserialize(reader));
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            var serializer = new XmlSerializer(typeof(Language));
            foreach (var language in languages)
            {
                serializer.Serialize(writer, language);
            }
        }

        public Language GetLanguageConfig()
        {
            // The language attribute is not consulted: English maps to index 0 through Spanish at
            // 8, so "Korean" returns languages[5], the sixth element, and a list shorter than the
            // needed index throws ArgumentOutOfRangeException.
            if (Localization.language.Equals("English"))
            {
                return languages[0];
            }
            if (Localization.language.Equals("German"))
            {
                return languages[1];
            }
            if (Localization.language.Equals("Japanese"))
            {
                return languages[2];
            }
            if (Localization.language.Equals("French"))
            {
                return languages[3];
            }
            if (Localization.language.Equals("Chinese"))
            {
                return languages[4];
            }
            if (Localization.language.Equals("Korean"))
            {
                return languages[5];
            }
            if (Localization.language.Equals("Portuguese"))
            {
                return languages[6];
            }
            if (Localization.language.Equals("Russian"))
            {
                return languages[7];
            }
            if (Localization.language.Equals("Spanish"))
            {
                return languages[8];
            }

            return languages[0];
        }
    }
}

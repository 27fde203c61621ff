/*
 * Carries one URL string, stored in the XML attribute xmlurl.
 */
using System;
using System.Xml.Serialization;

namespace EscapeEngine
{
    [Serializable]
    public class CustomPromotionSettings
    {
        [XmlAttribute("xmlurl")]
        public string XmlURL;
    }
}

/*
 * Groups Facebook sharing fields as XML attributes: five strings and one bool, uifeed, which stays
 * false when the attribute is absent from the file.
 */
using System;
using System.Xml.Serialization;

namespace EscapeEngine
{
    [Serializable]
    public class FacebookSettings
    {
        [XmlAttribute("link")]
        public string Link;

        [XmlAttribute("name")]
        public string Name;

        [XmlAttribute("caption")]
        public string Caption;

        [XmlAttribute("description")]
        public string Description;

        [XmlAttribute("picture")]
        public string Picture;

        [XmlAttribute("uifeed")]
        public bool UIFeed;
    }
}

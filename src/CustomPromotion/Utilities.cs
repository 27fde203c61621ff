/*
 * Provides debug-only logging with a fixed prefix and a flat XML-to-dictionary reader that
 * FeatureInfo uses to look up promotion values by element name.
 */
using System.IO;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

namespace CustomPromotion
{
    public static class Utilities
    {
        public static void Log(string text)
        {
            // Messages are dropped entirely in non-development builds.
            if (Debug.isDebugBuild)
                Debug.Log("CustomPromotion : " + text);
        }

        public static void Warning(string text)
        {
            if (Debug.isDebugBuild)
                Debug.LogWarning("CustomPromotion : " + text);
        }

        /// <summary>
        /// Maps each text node to the name of the element most recently opened: element a holding x
        /// followed by element b holding y gives a=x and b=y. An element with no text gets no
        /// entry, and a repeated element name makes Dictionary.Add throw.
        /// </summary>
        public static Dictionary<string, string> GetDictionaryFromXml(string xml)
        {
            var dict = new Dictionary<string, string>();
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
            {
                string nodeName = string.Empty;
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            nodeName = reader.Name;
                            break;
                        case XmlNodeType.Text:
                            dict.Add(nodeName, reader.Value);
                            break;
                    }
                }
            }

            return dict;
        }

        public static void SaveXml(XmlDocument xml, string path)
        {
            xml.Save(path);
        }
    }
}

/*
 * Describes promotion settings as XML attributes on one root element and reads them with
 * XmlSerializer, either from a file path or from a string. Each of the three feature groups has a
 * text field, an image field and three link fields.
 */
using System.IO;
using System.Xml.Serialization;

namespace CustomPromotion
{
    public class Parameters
    {
        [XmlAttribute("mangFeat_txt")]
        public string MainMenuFeatureText = "test";
        [XmlAttribute("mangFeat_img")]
        public string MainMenuFeatureImage = "test";
        /// <summary>
        /// XmlSerializer handles only public instance members, so this and the other static link
        /// fields are not read from the XML and keep their shared initial value. Only the text and
        /// image fields of each group come from the attributes.
        /// </summary>
        [XmlAttribute("mangFeat_link_amz")]
        public static string MainMenuFeatureAmzLink = "test";
        [XmlAttribute("mangFeat_link_and")]
        public static string MainMenuFeatureAndLink = "test";
        [XmlAttribute("mangFeat_link_ios")]
        public static string MainMenuFeatureIOsLink = "test";

        [XmlAttribute("mang1Feat_txt")]
        public string MoreGamesFirstFeatureText = "test";
        [XmlAttribute("mang1Feat_img")]
        public string MoreGamesFirstImage = "test";
        [XmlAttribute("mang1Feat_link_amz")]
        public static string MoreGamesFirstFeatureAmzLink = "test";
        [XmlAttribute("mang1Feat_link_and")]
        public static string MoreGamesFirstFeatureAndLink = "test";
        [XmlAttribute("mang1Feat_link_ios")]
        public static string MoreGamesFirstFeatureIOsLink = "test";

        [XmlAttribute("mang2Feat_txt")]
        public string MoreGamesSecondFeatureText = "test";
        [XmlAttribute("mang2Feat_img")]
        public string MoreGamesSecondImage = "test";
        [XmlAttribute("mang2Feat_link_amz")]
        public static string MoreGamesSecondFeatureAmzLink = "test";
        [XmlAttribute("mang2Feat_link_and")]
        public static string MoreGamesSecondFeatureAndLink = "test";
        [XmlAttribute("mang2Feat_link_ios")]
        public static string MoreGamesSecondFeatureIOsLink = "test";

        public static Parameters Load(string path)
        {
            var serializer = new XmlSerializer(typeof(Parameters));
            // FileMode.Open throws if the file does not exist, and the using block closes the
            // stream even when Deserialize throws.
            using (var stream = new FileStream(path, FileMode.Open))
            {
                return serializer.Deserialize(stream) as Parameters;
            }
        }

        public static Parameters LoadFromText(string text)
        {
            var serializer = new XmlSerializer(typeof(Parameters));
            // Malformed XML, or a root element that does not match the type, makes Deserialize
            // throw InvalidOperationException.
            return serializer.Deserialize(new StringReader(text)) as Parameters;
        }
    }
}

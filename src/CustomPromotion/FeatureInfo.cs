/*
 * Holds the display data for one promotional feature slot (text, image, image URL and three store
 * links) and fills it from XML plus an image. LoadDefaultParamethers uses an XML file and PNG
 * cached under the persistent data path when that XML exists, and otherwise falls back to bundled
 * Resources assets. SetInfoForType then copies the values for the chosen FeatureType out of the
 * parsed key/value dictionary. SaveImage writes the PNG under the same per-type name that the
 * cached branch later reads back, so the two share that file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using System.Text;

namespace CustomPromotion
{
    public class FeatureInfo
    {
        public FeatureInfo()
        { }

        public string ImageUrl { get; set; }

        public Texture2D Image { get; set; }
        public string ImageName { get; set; }

        public string Text { get; set; }

        public string AmzLink { get; set; }
        public string AndLink { get; set; }
        public string IOsLink { get; set; }

        public void LoadDefaultParamethers(FeatureType type)
        {
            // The cached branch needs both this XML file and the per-type PNG beside it, but only
            // the XML's existence is checked, so a missing PNG makes ReadAllBytes throw.
            var path = System.IO.Path.Combine(Application.persistentDataPath, Constants.XmlFileName);
            if (System.IO.File.Exists(path))
            {
                byte[] utf8 = File.ReadAllBytes(path);
                // Decodes the bytes as UTF-8 and re-encodes them as ASCII, so each non-ASCII
                // character becomes an ASCII replacement character. The next line then drops the
                // first character of the result before parsing.
                var ascii = Encoding.ASCII.GetString(Encoding.Convert(Encoding.UTF8, Encoding.ASCII, utf8));
                ascii = ascii.Substring(1, ascii.Length - 1);
                SetInfoForType(type, Utilities.GetDictionaryFromXml(ascii));

                // The 4x4 size is only a starting size: LoadImage replaces it with the decoded
                // image's dimensions.
                Image = new Texture2D(4, 4);
                byte[] bytes = System.IO.File.ReadAllBytes(System.IO.Path.Combine(Application.persistentDataPath, GetImageNameForType(type)));
                Image.LoadImage(bytes);
            }
            else
            {
                var xmlPath = Constants.FolderName + "/" + Constants.XmlFileName;
                var xml = Resources.Load(xmlPath) as TextAsset;
                SetInfoForType(type, Utilities.GetDictionaryFromXml(xml.text));
                // The TextAsset is released once its text has been parsed into the dictionary.
                Resources.UnloadAsset(xml);

                Image = Resources.Load(Constants.FolderName + "/" + GetImageNameForType(type)) as Texture2D;
            }
        }

        /// <summary>
        /// Each known type reads five values by its own constant keys and takes ImageName from a
        /// constant. A key missing from the dictionary throws KeyNotFoundException, and an unlisted
        /// type leaves every property unchanged.
        /// </summary>
        public void SetInfoForType(FeatureType type, Dictionary<string, string> info)
        {
            switch (type)
            {
                case FeatureType.MainMenuFeature:
                    ImageUrl = info[Constants.MainMenuFeatureImageKey];
                    Text = info[Constants.MainMenuFeatureTextKey];
                    ImageName = Constants.MainMenuFeatureImageName;
                    AmzLink = info[Constants.MainMenuFeatureAmzLinkTextKey];
                    AndLink = info[Constants.MainMenuFeatureAndLinkTextKey];
                    IOsLink = info[Constants.MainMenuFeatureIOsLinkTextKey];
                    break;
                case FeatureType.MoreGamesFirstFeature:
                    ImageUrl = info[Constants.MoreGamesFirstFeatureImageKey];
                    Text = info[Constants.MoreGamesFirstFeatureTextKey];
                    ImageName = Constants.MoreGamesFirstFeatureImageName;
                    AmzLink = info[Constants.MoreGamesFirstFeatureAmzLinkTextKey];
                    AndLink = info[Constants.MoreGamesFirstFeatureAndLinkTextKey];
                    IOsLink = info[Constants.MoreGamesFirstFeatureIOsLinkTextKey];
                    break;
                case FeatureType.MoreGamesSecondFeature:
                    ImageUrl = info[Constants.MoreGamesSecondFeatureImageKey];
                    Text = info[Constants.MoreGamesSecondFeatureTextKey];
                    ImageName = Constants.MoreGamesSecondFeatureImageName;
                    AmzLink = info[Constants.MoreGamesSecondFeatureAmzLinkTextKey];
                    AndLink = info[Constants.MoreGamesSecondFeatureAndLinkTextKey];
                    IOsLink = info[Constants.MoreGamesSecondFeatureIOsLinkTextKey];
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Writes the texture as PNG to the persistent data path under the type's image name, which
        /// is where LoadDefaultParamethers reads it. The as-cast yields null for any Texture that
        /// is not a Texture2D.
        /// </summary>
        public void SaveImage(FeatureType type, Texture img)
        {
            var name = GetImageNameForType(type);
            var img2d = img as Texture2D;
            byte[] bytes = img2d.EncodeToPNG();
            System.IO.File.WriteAllBytes(System.IO.Path.Combine(Application.persistentDataPath, name), bytes);
        }

        /// <summary>
        /// Maps the three known types to their constant image names and returns an empty string for
        /// any other value.
        /// </summary>
        public string GetImageNameForType(FeatureType type)
        {
            var name = string.Empty;
            switch (type)
            {
                case FeatureType.MainMenuFeature:
                    name = Constants.MainMenuFeatureImageName;
                    break;
                case FeatureType.MoreGamesFirstFeature:
                    name = Constants.MoreGamesFirstFeatureImageName;
                    break;
                case FeatureType.MoreGamesSecondFeature:
                    name = Constants.MoreGamesSecondFeatureImageName;
                    break;
                default:
                    break;
            }
            return name;
        }

        /// <summary>
        /// Returns the Android link whatever the running platform.
        /// </summary>
        public string GetURL()
        {
            return AndLink;
        }
    }
}

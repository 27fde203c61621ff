/*
 * Names used by the promotion code: the folder and the XML file name, then one group for each of
 * the three features. Each group holds a text key, an image key, three link keys and an image file
 * name. PromotionManager fetches the XML from a URL in the settings and saves it under
 * XmlFileName.
 */
namespace CustomPromotion
{
    /// <summary>
    /// The keys are the promotion XML's element names; the image names and XmlFileName are file
    /// names both under Resources/FolderName (loaded without extension) and in persistent data.
    /// </summary>
    public static class Constants
    {
        public const string FolderName = "CustomPromotion";
        /// <summary>
        /// PromotionManager joins this name to Application.persistentDataPath as it stands, adding
        /// no extension.
        /// </summary>
        public const string XmlFileName = "promotion";

        /// <summary>
        /// The three groups differ only in their key prefix and image name, and each key must match
        /// an element name in the XML.
        /// </summary>
        public const string MainMenuFeatureTextKey = "mangFeat_txt";
        public const string MainMenuFeatureImageKey = "mangFeat_img";
        /// <summary>
        /// The _amz, _and and _ios suffixes each name a separate link element.
        /// </summary>
        public const string MainMenuFeatureAmzLinkTextKey = "mangFeat_link_amz";
        public const string MainMenuFeatureAndLinkTextKey = "mangFeat_link_and";
        public const string MainMenuFeatureIOsLinkTextKey = "mangFeat_link_ios";
        public const string MainMenuFeatureImageName = "main_feature";

        public const string MoreGamesFirstFeatureTextKey = "mang1Feat_txt";
        public const string MoreGamesFirstFeatureImageKey = "mang1Feat_img";
        public const string MoreGamesFirstFeatureAmzLinkTextKey = "mang1Feat_link_amz";
        public const string MoreGamesFirstFeatureAndLinkTextKey = "mang1Feat_link_and";
        public const string MoreGamesFirstFeatureIOsLinkTextKey = "mang1Feat_link_ios";
        public const string MoreGamesFirstFeatureImageName = "more_games_1_feature";

        public const string MoreGamesSecondFeatureTextKey = "mang2Feat_txt";
        public const string MoreGamesSecondFeatureImageKey = "mang2Feat_img";
        public const string MoreGamesSecondFeatureAmzLinkTextKey = "mang2Feat_link_amz";
        public const string MoreGamesSecondFeatureAndLinkTextKey = "mang2Feat_link_and";
        public const string MoreGamesSecondFeatureIOsLinkTextKey = "mang2Feat_link_ios";
        public const string MoreGamesSecondFeatureImageName = "more_games_2_feature";
    }
}

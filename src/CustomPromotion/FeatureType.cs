/*
 * The three promoted features, in the order PromotionManager fetches and announces them.
 */
namespace CustomPromotion
{
    public enum FeatureType
    {
        MainMenuFeature,
        MoreGamesFirstFeature,
        MoreGamesSecondFeature
    }
}

/*
 * Binds one promo slot's label and texture to a FeatureInfo. At start it shows the manager's
 * default info for its serialized FeatureType, then applies the next info the manager delivers for
 * that type. OpenUrl opens the link of the info currently held.
 */
using UnityEngine;
using CustomPromotion;

public class LoadCustomPromo : MonoBehaviour
{
    [SerializeField]
    private UILabel label;
    [SerializeField]
    private UITexture texture;

    [SerializeField]
    private FeatureType type;

    private FeatureInfo _info;

	void Start()
    {
        // Shows the default info at once, before the handler is subscribed, since the handler
        // unsubscribes from all three events.
        SetupDefaultInfo();

        // Each case removes the handler before adding it, so the event never holds it twice for
        // this component.
        switch (type)
        {
            case CustomPromotion.FeatureType.MainMenuFeature:
                PromotionManager.OnReceivedMainFeatureInfoEvent -= FeatureLoaded;
                PromotionManager.OnReceivedMainFeatureInfoEvent += FeatureLoaded;
                break;
            case CustomPromotion.FeatureType.MoreGamesFirstFeature:
                PromotionManager.OnReceivedMoreGamesFirstFeatureInfoEvent -= FeatureLoaded;
                PromotionManager.OnReceivedMoreGamesFirstFeatureInfoEvent += FeatureLoaded;
                break;
            case CustomPromotion.FeatureType.MoreGamesSecondFeature:
                PromotionManager.OnReceivedMoreGamesSecondFeatureInfoEvent -= FeatureLoaded;
                PromotionManager.OnReceivedMoreGamesSecondFeatureInfoEvent += FeatureLoaded;
                break;
            default:
                break;
        }
	}

    void SetupDefaultInfo()
    {
        // The default info goes through the same handler that later updates use.
        _info = PromotionManager.GetDefaultInfoForFeature(type);
        FeatureLoaded(_info);
    }

    /// <summary>
    /// Detaches from every feature event, so only the first info the manager delivers is applied.
    /// </summary>
    void FeatureLoaded(FeatureInfo info)
    {
        PromotionManager.OnReceivedMainFeatureInfoEvent -= FeatureLoaded;
        PromotionManager.OnReceivedMoreGamesFirstFeatureInfoEvent -= FeatureLoaded;
        PromotionManager.OnReceivedMoreGamesSecondFeatureInfoEvent -= FeatureLoaded;

        // Stored so OpenUrl uses the link of whatever info was last shown.
        _info = info;
        texture.mainTexture = info.Image;
        label.text = info.Text;
    }

    public void OpenUrl()
    {
        // GetURL returns the Android link on every platform.
        Debug.Log("try open URL = " + _info.GetURL());
        Application.OpenURL(_info.GetURL());
    }
}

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

	/// <summary>
	/// Removing before adding keeps a repeated Start from subscribing the handler twice.
	/// </summary>
	void Start()
    {
        // Shows the default info at once, before the handler is subscribed, since the handler
        // unsubscribes from all three events.
        SetupDefaultInfo();

        switch (type)
        {
            case CustomPromotion.FeatureType.MainMenuFeature:
                PromotionManager.OnReceivedMainFeatureInfoEvent -= FearureLoaded;
                PromotionManager.OnReceivedMainFeatureInfoEvent += FearureLoaded;
                break;
            case CustomPromotion.FeatureType.MoreGamesFirstFeature:
                PromotionManager.OnReceivedMoreGamesFirstFeatureInfoEvent -= FearureLoaded;
                PromotionManager.OnReceivedMoreGamesFirstFeatureInfoEvent += FearureLoaded;
                break;
            case CustomPromotion.FeatureType.MoreGamesSecondFeature:
                PromotionManager.OnReceivedMoreGamesSecondFeatureInfoEvent -= FearureLoaded;
                PromotionManager.OnReceivedMoreGamesSecondFeatureInfoEvent += FearureLoaded;
                break;
            default:
                break;
        }
	}

    void SetupDefaultInfo()
    {
        _info = PromotionManager.GetDefaultInfoForFeature(type);
        FearureLoaded(_info);
    }

    /// <summary>
    /// Detaches from every feature event, so only the first info the manager delivers is applied.
    /// </summary>
    void FearureLoaded(FeatureInfo info)
    {
        PromotionManager.OnReceivedMainFeatureInfoEvent -= FearureLoaded;
        PromotionManager.OnReceivedMoreGamesFirstFeatureInfoEvent -= FearureLoaded;
        PromotionManager.OnReceivedMoreGamesSecondFeatureInfoEvent -= FearureLoaded;

        _info = info;
        texture.mainTexture = info.Image;
        label.text = info.Text;
    }

    public void OpenUrl()
    {
        Debug.Log("try open URL = " + _info.GetURL());
        Application.OpenURL(_info.GetURL());
    }
}

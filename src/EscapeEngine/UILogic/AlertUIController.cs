/*
 * Shows one modal alert that can be in one of four visible states (purchase success, purchase
 * error, loading, no internet) or closed. SetAlertState is the single entry point: it sets the
 * background sprite, caption text and caption position for the chosen state, turns the object on
 * or off, and toggles the blackout overlay. SetPurchaseText fills the body text from purchaseType,
 * so that field must be set before the success state is entered. OnClick closes the alert, but
 * only from states that have a result to dismiss.
 */
using UnityEngine;
using EscapeEngine.UILogic;
using SettingsSystem;


namespace EscapeEngine.UILogic
{
    public class AlertUIController : MonoBehaviour
    {
        [SerializeField]
        private UILabel resultCaption;
        [SerializeField]
        private UILabel text;
        [SerializeField]
        private UIPanel alertPanel;
        [SerializeField]
        private UISprite background;
        /// <summary>
        /// Starts closed; OnClick reads this field to decide whether a tap may dismiss the alert.
        /// </summary>
        private UIMiniMenuState menuState = UIMiniMenuState.state_Close;
        /// <summary>
        /// Read only by SetPurchaseText when entering state_Purchased, so a caller must assign it
        /// before that call or the previous value's text is shown.
        /// </summary>
        public PurchaseIDType purchaseType;
        private const string strSignPurchased = "icon_correct";
        private const string strSignError = "icon_error";

        /// <summary>
        /// Every visible state activates the object and passes it to BlackoutController.
        /// state_Close turns the blackout off and deactivates the object. A value not listed here
        /// leaves menuState updated but changes nothing on screen.
        /// </summary>
        public void SetAlertState(UIMiniMenuState newState)
        {
            menuState = newState;
            switch( menuState )
            {
                case UIMiniMenuState.state_Purchased:
                    background.spriteName = "alert_success";
                    background.width = 350;
                    background.height = 328;
                    background.enabled = true;
                    resultCaption.text = Localization.Get("purchase_success");
                    // The caption sits 50 units above centre to leave room for the body text below
                    // it. Loading uses 0 instead because it has no background or body.
                    resultCaption.transform.localPosition = new Vector3( 0.0f, 50.0f, 0.0f );
                    SetPurchaseText();
                    this.gameObject.SetActive( true );
                    BlackoutController.SetEnableBlackout(true,this.gameObject);
                    break;
                case UIMiniMenuState.state_Error:
                    background.spriteName = "alert_error";
                    background.width = 350;
                    background.height = 328;
                    background.enabled = true;
                    resultCaption.text = Localization.Get("purchase_wrong");
                    resultCaption.transform.localPosition = new Vector3( 0.0f, 50.0f, 0.0f );
                    // The body text is cleared so that a purchase message from an earlier success
                    // alert does not remain visible under the error caption.
                    text.text = string.Empty;
                    this.gameObject.SetActive( true );
                    BlackoutController.SetEnableBlackout(true,this.gameObject);
                    break;
                case UIMiniMenuState.state_Loading:
                    // Loading shows only the centred caption over the blackout. The background's
                    // sprite and size are left as they were and are set again by the next state
                    // that enables it.
                    background.enabled = false;
                    resultCaption.text = Localization.Get("loading");
                    resultCaption.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
                    text.text = string.Empty;
                    this.gameObject.SetActive( true ); 
                    BlackoutController.SetEnableBlackout(true,this.gameObject);
                    break;
                case UIMiniMenuState.state_InternetError:
                    background.spriteName = "alert_error";
                    background.width = 350;
                    background.height = 328;
                    background.enabled = true;
                    resultCaption.text = Localization.Get("internet_is_not_available");
                    resultCaption.transform.localPosition = new Vector3( 0.0f, 50.0f, 0.0f );
                    text.text = string.Empty;
                    this.gameObject.SetActive( true ); 
                    BlackoutController.SetEnableBlackout(true,this.gameObject);
                    break;
                case UIMiniMenuState.state_Close:
                    // The blackout is released before the object is deactivated, and no object is
                    // passed here, unlike the calls that enable it.
                    BlackoutController.SetEnableBlackout(false);
                    this.gameObject.SetActive( false );
                    break;
            }
        }

        private void SetPurchaseText()
        {
            switch (purchaseType)
            {
                case PurchaseIDType.Pack1:
                    text.text = Localization.Get("alert_you_just_bought_bonus_pack1");
                    break;
                case PurchaseIDType.Pack2:
                    text.text = Localization.Get("alert_you_just_bought_bonus_pack2");
                    break;
                case PurchaseIDType.RemoveAds:
                    text.text = Localization.Get("alert_remove_ads_purchased");
                    break;
                case PurchaseIDType.AllPacks:
                    text.text = Localization.Get("alert_all_bonuses_purchased");
                    break;
                // Any purchase type not listed above shows an empty body under the success
                // caption.
                default:
                    text.text = string.Empty;
                    break;
            }
        }
        
        private void OnClick()
        {
            // state_Loading and state_Close are excluded, so a tap cannot dismiss the loading
            // indicator. It stays until a caller sets another state.
            if( menuState == UIMiniMenuState.state_Purchased || menuState == UIMiniMenuState.state_Error || menuState == UIMiniMenuState.state_InternetError ) 
            {
                SetAlertState( UIMiniMenuState.state_Close );
            }
        }
    }
}

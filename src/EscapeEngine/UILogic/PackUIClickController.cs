using UnityEngine;

namespace EscapeEngine.UILogic
{
    /// <summary>
    /// This class manages clicks on buttons from pack menu
    /// </summary>
    public class PackUIClickController : MonoBehaviour
    {
        public BonusMenuController bonusMenu;
        public PackUIController pUIController;
        public AlertUIController alert;

        private PurchaseIDType purchaseType;
        private UIPackState packState;

        /// <summary>
        /// Purchase type is copied once at start, so later changes to pUIController.purchaseType do
        /// not reach this click handler.
        /// </summary>
        private void Start()
        {
            purchaseType = pUIController.purchaseType;
        }

        // This method called when OnClick event is occured
        private void OnClick()
        {
            GameManager instance = MonoSingleton<GameManager>.Instance;
            instance.AudioManager.PlaySound("Tap the screen");
            // Owned packs skip the store entirely and open level selection.
            if (pUIController.GetPackState() == UIPackState.pack_Purchased)
            {
                // Pack is available, load menu with levels of this pack
                // Set first level in pack as forced levels
                switch (purchaseType)
                {
                    case PurchaseIDType.Pack1:
                        // Level selection then starts on the pack's first level, index 0. Other
                        // pack types leave forcedUIStartLevelIndex as it was.
                        instance.forcedUIStartLevelIndex = MonoSingleton<PackConfigManager>.Instance.GetFullIndex(1, 0);;
                        break;
                    case PurchaseIDType.Pack2:
                        instance.forcedUIStartLevelIndex = MonoSingleton<PackConfigManager>.Instance.GetFullIndex(2, 0);;
                        break;
                    default:
                        break;
                }
                Application.LoadLevel("SelectLevelMenu");
                return;
            }
            // pack need to be purchased, check internet connection
            // Firstly display alert menu
            alert.purchaseType = purchaseType;
            // The loading alert stays up until one of the callbacks below changes its state.
            alert.SetAlertState(UIMiniMenuState.state_Loading);
            // The purchase only starts after connectivity is confirmed; without a connection the
            // alert switches to the internet error.
            instance.IsInternetAvailable(StartPurchased, InternetErrorPurchaseCallback);
        }

        // This method starts purchase process
        private void StartPurchased()
        {
            GameManager instance = MonoSingleton<GameManager>.Instance;
            PackConfigManager packConfigMgr = MonoSingleton<PackConfigManager>.Instance;
            // Check is this pack was previously purchased
            if (instance.IsItemPurchased(purchaseType))
            {
                // Unlike the success path, this does not set the pack state on pUIController, so
                // the tile keeps showing as locked until it is set elsewhere.
                alert.SetAlertState(UIMiniMenuState.state_Close);
                packConfigMgr.UnlockPack(purchaseType);
                // Update bonuses state
                if (bonusMenu != null)
                {
                    bonusMenu.CheckSceneState();
                }
                return;
            }
            instance.PurchaseHelper.MakePurchase(purchaseType, SuccessPurchaseCallback, ErrorPurchaseCallback, CancelCallback);
        }

        private void CancelCallback()
        {
            alert.SetAlertState(UIMiniMenuState.state_Close);
        }

        private void InternetErrorPurchaseCallback()
        {
            alert.SetAlertState(UIMiniMenuState.state_InternetError);
        }

        // This method called when purchase is seccess
        private void SuccessPurchaseCallback()
        {
            alert.SetAlertState(UIMiniMenuState.state_Purchased);
            // The tile is marked purchased before the pack is unlocked, so a second click opens
            // the levels instead of buying again.
            pUIController.SetPackState(UIPackState.pack_Purchased);
            MonoSingleton<PackConfigManager>.Instance.UnlockPack(purchaseType);
            // Bonus menu is optional; when it is set, its state is refreshed after the pack
            // unlocks.
            if (bonusMenu != null)
            {
                bonusMenu.CheckSceneState();
            }
            Debug.Log("Seccess purchase in Pack");
        }

        // This method called when purchase is failed
        private void ErrorPurchaseCallback()
        {
            Debug.Log("Error purchase in Pack");
            alert.SetAlertState(UIMiniMenuState.state_Error);
        }
    }
}

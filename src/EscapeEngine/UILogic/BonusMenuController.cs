/*
 * Drives the bonus menu: it shows whether each of two content packs and the combined package is
 * owned, labels the ad button, and routes button presses to other menus or to store actions. Start
 * subscribes to the shared GameManager's restore and ad-change events and OnDestroy removes them,
 * so CheckSceneState reruns whenever ad state changes. Purchase and restore presses show a loading
 * alert, check the internet through GameManager, and then continue in callbacks that set the alert
 * state and refresh the view. A restore result arrives through the subscribed event, unlocks owned
 * items, and closes the alert after a short delay.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
    /// <summary>
    /// Bouns menu controller.
    /// </summary>
    public class BonusMenuController : MonoBehaviour
    {
        /// <summary>
        /// Mini menu used as the loading, error, purchased and closed indicator for the purchase
        /// and restore flows; its purchaseType is set before a remove-ads purchase starts.
        /// </summary>
        [SerializeField]
        private AlertUIController alert;

        [SerializeField]
        private PackUIController pack1Item;

        [SerializeField]
        private PackUIController pack2Item;

        [SerializeField]
        private AllInPackageUIController allInPackage;

        /// <summary>
        /// May be left unassigned in the scene; CheckSceneState checks it for null before writing
        /// text.
        /// </summary>
        [SerializeField]
        private UILabel adButtonLabel;

        /// <summary>
        /// Cached in Start and used only to unsubscribe in OnDestroy; the other methods read the
        /// singleton directly.
        /// </summary>
        private GameManager _gameManager;

        void Start()
        {
            _gameManager = MonoSingleton<GameManager>.Instance;
            // Restore results come back through this event rather than through a callback passed
            // to RestorePurchases, so the subscription must exist before the restore button is
            // pressed.
            _gameManager.PurchaseHelper.OnRestoreEvent += StartRestore;
            _gameManager.OnAdChanged += CheckSceneState;

            // Initial sync, since the subscribed events only fire on later changes.
            CheckSceneState();
        }

        void OnDestroy()
        {
            // Equals(null) also catches a Unity object that has been destroyed while its C#
            // reference is still non-null; in that case the handlers are not removed.
            if (_gameManager != null && !_gameManager.Equals(null))
            {
                _gameManager.PurchaseHelper.OnRestoreEvent -= StartRestore;
                _gameManager.OnAdChanged -= CheckSceneState;
            }
        }

        void Update()
        {
            // The Escape key stands for the Android hardware back button, so this check runs only
            // on Android.
            if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
            {
                OnBackButtonClick();
            }
        }

        /// <summary>
        /// Check game state related pack status.
        /// </summary>
        public void CheckSceneState()
        {
            Debug.Log("BONUS STATE CHECKER!!! = " + MonoSingleton<PackConfigManager>.Instance.GetPackByIndex(2).IsPackOpen);
            // Each pack view shows purchased when its PackConfigManager entry is open, otherwise
            // locked.
            if (MonoSingleton<PackConfigManager>.Instance.GetPackByIndex(1).IsPackOpen)
            {
                pack1Item.SetPackState(UIPackState.pack_Purchased);
            }
            else
            {
                pack1Item.SetPackState(UIPackState.pack_Lock);
            }

            if (MonoSingleton<PackConfigManager>.Instance.GetPackByIndex(2).IsPackOpen)
            {
                pack2Item.SetPackState(UIPackState.pack_Purchased);
            }
            else
            {
                pack2Item.SetPackState(UIPackState.pack_Lock);
            }

            // The combined package shows purchased only when both packs are open and ads are
            // disabled; for example, both packs open but ads still enabled gives the locked state.
            if (MonoSingleton<PackConfigManager>.Instance.GetPackByIndex(1).IsPackOpen && MonoSingleton<PackConfigManager>.Instance.GetPackByIndex(2).IsPackOpen && !MonoSingleton<GameManager>.Instance.bIsAdsEnabled)
            {
                allInPackage.SetAllInPackageState(UIPackageInState.packageIn_Purchased);
            }
            else
            {
                allInPackage.SetAllInPackageState(UIPackageInState.packageIn_Lock);
            }

            // Set ad button state based on ad state.
            if (MonoSingleton<GameManager>.Instance.bIsAdsEnabled)
            {
                if (adButtonLabel != null)
                {
                    adButtonLabel.text = Localization.Get("remove_ads");
                }
            }
            else
            {
                if (adButtonLabel != null)
                {
                    adButtonLabel.text = Localization.Get("remove_ads_purchased");
                }
            }
        }

        /// <summary>
        /// Callback function on back button pressed.
        /// </summary>
        public void OnBackButtonClick()
        {
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");

            if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                // Returns to the menu recorded under transition_Bonus by whichever menu opened
                // this one, using an in-scene transition when a GameMenuController exists and
                // otherwise loading that scene by name.
                MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition(MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Bonus]);
            }
            else
            {
                Application.LoadLevel(MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Bonus]);
            }
        }

        /// <summary>
        /// Call back function on button pressed.
        /// </summary>
        public void OnMoreGamesButtonClick()
        {
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
            // Records this menu as the return target for More Games; it has to be set before the
            // transition so that menu's back button can find it.
            MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid] = "BonusMenu";

            if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition("MoreGamesMenu");
            }
            else
            {
                Application.LoadLevel("MoreGamesMenu");
            }
        }

        /// <summary>
        /// Call back function on button pressed.
        /// </summary>
        public void OnWalkthroughsButtonClick()
        {
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
            MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Walkthroughs] = "BonusMenu";

            if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition("WalkthroughsMenu");
            }
            else
            {
                Application.LoadLevel("WalkthroughsMenu");
            }
        }

        /// <summary>
        /// Call back function on button pressed.
        /// </summary>
        public void OnRemoveAdsButtonClick()
        {
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
            // With ads already off there is nothing to buy, so the view is just refreshed.
            if (!MonoSingleton<GameManager>.Instance.bIsAdsEnabled)
            {
                CheckSceneState();
                return;
            }

            // Show loading alert and check internet before purchase.
            alert.purchaseType = PurchaseIDType.RemoveAds;
            alert.SetAlertState(UIMiniMenuState.state_Loading);
            // The internet check continues either to StartRemoveAdPurchase or to the
            // internet-error alert.
            MonoSingleton<GameManager>.Instance.IsInternetAvailable(StartRemoveAdPurchase, InternetErrorPurchaseCallback);
        }

        /// <summary>
        /// Call back function on button pressed.
        /// </summary>
        public void OnRestoreButtonClick()
        {
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");

            alert.SetAlertState(UIMiniMenuState.state_Loading);
            // Whatever RestorePurchases produces reaches this menu through OnRestoreEvent and
            // StartRestore.
            MonoSingleton<GameManager>.Instance.IsInternetAvailable( MonoSingleton<GameManager>.Instance.PurchaseHelper.RestorePurchases, 
                                                                     InternetErrorPurchaseCallback);
        }

        private void InternetErrorPurchaseCallback()
        {
            alert.SetAlertState(UIMiniMenuState.state_InternetError);
        }

        /// <summary>
        /// Call back function on button pressed.
        /// </summary>
        public void OnRateNowButtonClick()
        {
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");

            if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                // Both branches set the same return target before leaving for the rate menu.
                MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Rate] = "BonusMenu";
                MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition("RateMenu");
            }
            else
            {
                MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Rate] = "BonusMenu";
                Application.LoadLevel("RateMenu");
            }
        }

        /// <summary>
        /// Start remove ad purchase.
        /// </summary>
        private void StartRemoveAdPurchase()
        {
            // If the store already records the remove-ads item, the purchase is skipped: the alert
            // closes, ads are turned off and the view refreshes.
            if (MonoSingleton<GameManager>.Instance.IsItemPurchased(PurchaseIDType.RemoveAds))
            {
                alert.SetAlertState(UIMiniMenuState.state_Close);
                MonoSingleton<GameManager>.Instance.bIsAdsEnabled = false;
                CheckSceneState();
                return;
            }

            // The three callbacks cover success, store error and user cancel.
            MonoSingleton<GameManager>.Instance.PurchaseHelper.MakePurchase(PurchaseIDType.RemoveAds, SuccessRemoveAdPurchase, ErrorRemoveAdPurchase, CancelCallback);
        }

        private void CancelCallback()
        {
            alert.SetAlertState(UIMiniMenuState.state_Close);
        }

        /// <summary>
        /// Success callback for remove ad purchase.
        /// </summary>
        private void SuccessRemoveAdPurchase()
        {
            alert.SetAlertState(UIMiniMenuState.state_Purchased);
            // Ads are turned off before CheckSceneState so the label reads purchased and the
            // combined package can show as purchased.
            MonoSingleton<GameManager>.Instance.bIsAdsEnabled = false;
            CheckSceneState();
        }

        /// <summary>
        /// Error callback for remove ad purchase.
        /// </summary>
        private void ErrorRemoveAdPurchase()
        {
            alert.SetAlertState(UIMiniMenuState.state_Error);
        }

        /// <summary>
        /// Start restore call back.
        /// </summary>
        private void StartRestore(bool restored)
        {
            Debug.Log("restored ? " + restored);
            if (!restored)
            {
                alert.SetAlertState(UIMiniMenuState.state_Error);
                CancelCallback();
                Debug.Log("restored failed ");
                CheckSceneState();
                return;
            }

            // Each store item is compared with the IDs for Pack1, Pack2 and RemoveAds; a match
            // with a purchase count above zero unlocks pack 1 or pack 2, or turns ads off.
            PurchasableItem[] items = MonoSingleton<GameManager>.Instance.PurchaseHelper.GetAllPurchaseItems();

            foreach (PurchasableItem pItem in items)
            {
                if (MonoSingleton<GameManager>.Instance.PurchaseHelper.GetIDFromPurchaseIDType(PurchaseIDType.Pack1) == pItem.Id && Unibiller.GetPurchaseCount(pItem.Id) > 0)
                {
                    MonoSingleton<PackConfigManager>.Instance.UnlockPack(1);
                }

                if (MonoSingleton<GameManager>.Instance.PurchaseHelper.GetIDFromPurchaseIDType(PurchaseIDType.Pack2) == pItem.Id && Unibiller.GetPurchaseCount(pItem.Id) > 0)
                {
                    MonoSingleton<PackConfigManager>.Instance.UnlockPack(2);
                }

                if (MonoSingleton<GameManager>.Instance.PurchaseHelper.GetIDFromPurchaseIDType(PurchaseIDType.RemoveAds) == pItem.Id && Unibiller.GetPurchaseCount(pItem.Id) > 0)
                {
                    MonoSingleton<GameManager>.Instance.bIsAdsEnabled = false;
                }
            }

            // Invoke calls StopRestore by its name as a string after 0.4 seconds, so renaming that
            // method stops the alert from closing.
            Invoke("StopRestore", 0.4f);
        }

        private void StopRestore()
        {
            Debug.Log("After restore Change UI " );
            alert.SetAlertState(UIMiniMenuState.state_Close);
            // Refreshes after the unlocks so the pack, package and ad views show the restored
            // items.
            CheckSceneState();
        }
    }
}

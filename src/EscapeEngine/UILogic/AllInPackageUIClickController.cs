/*
 * Handles a tap on the all-packs purchase button. If packs 1 and 2 are already open and ads are
 * off, it only refreshes the bonus menu. Otherwise it shows a loading alert, checks for internet,
 * and then either grants the bundle again or starts a store purchase. StartPurchase treats the
 * bundle as owned when the all-packs item, or all three of pack 1, pack 2 and ad removal, are
 * recorded as bought. Purchase outcomes arrive through callbacks that move the shared alert into
 * its closed, error, internet-error or purchased state. Unlocking both packs and clearing the ads
 * flag is what later makes IsAllPurchase return true.
 */
using UnityEngine;
using System;


namespace EscapeEngine.UILogic
{
	public class AllInPackageUIClickController : MonoBehaviour
	{
		public BonusMenuController bonusMenu;
		public AllInPackageUIController allIntUIController;
		public AlertUIController alert;
		
		private UIPackageInState packageState;
		

		void OnClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
            if (IsAllPurchase())
            {
                if (bonusMenu != null)
                {
                    bonusMenu.CheckSceneState();
                }

                return;
            }

			// Marks the alert as being about the all-packs item before it enters the loading
			// state; SuccessPurchase sets the same type again before showing the purchased state.
			alert.purchaseType = PurchaseIDType.AllPacks;
			alert.SetAlertState(UIMiniMenuState.state_Loading);
			
			// StartPurchase runs only when the connectivity check succeeds; on failure the alert
			// switches to the internet error state and no purchase is attempted.
			MonoSingleton<GameManager>.Instance.IsInternetAvailable (new Action (StartPurchase), new Action(InternetErrorPurchaseCallback));
		}

        private bool IsAllPurchase()
        {
            // All three conditions must hold, so a player who bought only one pack still goes on
            // to the purchase flow.
            if (MonoSingleton<PackConfigManager>.Instance.GetPackByIndex(1).IsPackOpen &&
                MonoSingleton<PackConfigManager>.Instance.GetPackByIndex(2).IsPackOpen &&
                !MonoSingleton<GameManager>.Instance.bIsAdsEnabled)
                return true;
            return false;
        }

		private void StartPurchase ()
		{
			// Already-owned case: either the bundle itself or every one of its three parts is
			// recorded as bought, so the content is granted without a new store transaction.
			if ((MonoSingleton<GameManager>.Instance.IsItemPurchased(PurchaseIDType.Pack1) &&
			    MonoSingleton<GameManager>.Instance.IsItemPurchased(PurchaseIDType.Pack2) &&
			    MonoSingleton<GameManager>.Instance.IsItemPurchased(PurchaseIDType.RemoveAds)) ||
			    MonoSingleton<GameManager>.Instance.IsItemPurchased(PurchaseIDType.AllPacks) )
			{
				alert.SetAlertState(UIMiniMenuState.state_Close);

				MonoSingleton<PackConfigManager>.Instance.UnlockPack(1);
				MonoSingleton<PackConfigManager>.Instance.UnlockPack(2);
				MonoSingleton<GameManager>.Instance.bIsAdsEnabled = false;

                if (bonusMenu != null)
                {
                    bonusMenu.CheckSceneState();
                }

				return;
			}
			else
			{
				// Each of these three callbacks moves the alert out of the loading state that
				// OnClick set.
				MonoSingleton<GameManager>.Instance.PurchaseHelper.MakePurchase(PurchaseIDType.AllPacks, new System.Action(SuccessPurchase), new System.Action(ErrorPurchase), new System.Action(CancelCallback));
			}
		}		

		private void CancelCallback ()
		{
			alert.SetAlertState(UIMiniMenuState.state_Close);
		}
		
		private void InternetErrorPurchaseCallback ()
		{
			alert.SetAlertState(UIMiniMenuState.state_InternetError);
		}
		
		private void SuccessPurchase ()
		{
			alert.purchaseType = PurchaseIDType.AllPacks;
			alert.SetAlertState(UIMiniMenuState.state_Purchased);
			
		    allIntUIController.SetAllInPackageState(UIPackageInState.packageIn_Purchased);

		    MonoSingleton<PackConfigManager>.Instance.UnlockPack(1);
		    MonoSingleton<PackConfigManager>.Instance.UnlockPack(2);
	        MonoSingleton<GameManager>.Instance.bIsAdsEnabled = false;

            if (bonusMenu != null)
            {
                bonusMenu.CheckSceneState();
            }
		}
		
		private void ErrorPurchase ()
		{
			alert.SetAlertState(UIMiniMenuState.state_Error);
		}
	}
}

/*
 * Turns completed purchases reported by the game's PurchaseHelper into pack unlocks;
 * PurchaseHelper subscribes it each time billing becomes ready.
 */
using EscapeEngine;
using Unibill;
using Unibill.Impl;

public class PurchaseProvider
{
	public PurchaseProvider ()
	{
		
	}

	public void Subscribe ()
	{
        // Removing first keeps repeated Subscribe calls, one per ready callback, from unlocking
        // twice per purchase.
        GameManager.Instance.PurchaseHelper.OnPurchaseCompleteEvent -= new PurchaseHelper.OnPurchaseComplete(HandleOnPurchaseCompleteEvent);
        GameManager.Instance.PurchaseHelper.OnPurchaseCompleteEvent += new PurchaseHelper.OnPurchaseComplete(HandleOnPurchaseCompleteEvent);

	}

	public void Unscribe ()
	{
        GameManager.Instance.PurchaseHelper.OnPurchaseCompleteEvent -= new PurchaseHelper.OnPurchaseComplete(HandleOnPurchaseCompleteEvent);
	}

    private void HandleOnPurchaseCompleteEvent(string purchaseID)
	{
        // The store ID is mapped back to a type case-insensitively through the same purchase
        // settings.
        PurchaseIDType type = GameManager.Instance.PurchaseHelper.GetPurchaseIDTypeFromID(purchaseID);
        switch (type)
        {
            case PurchaseIDType.Pack1:
                    PackConfigManager.Instance.UnlockPack(1);
                break;
            case PurchaseIDType.Pack2:
                    PackConfigManager.Instance.UnlockPack(2);
                break;

            // The bundle unlocks packs 1 and 2 one after another; RemoveAds and unknown IDs change
            // nothing here.
            case PurchaseIDType.AllPacks:

                    PackConfigManager.Instance.UnlockPack(1);
                    PackConfigManager.Instance.UnlockPack(2);
                break;
            case PurchaseIDType.RemoveAds:
                break;
            default:
                break;
        }
	}
}

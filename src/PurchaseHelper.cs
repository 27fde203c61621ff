/*
 * Wraps Unibill so game code can buy items by PurchaseIDType and get callbacks when they finish.
 * Requests wait in _purchases and go to the store only after HandleonBillerReady marks billing
 * available. Init must run first to hook Unibill's events and start initialisation. Store results
 * are matched back to queued records by converting each record's type to its settings ID; the
 * record's callback then runs and the record leaves the queue.
 */
using System;
using System.Collections.Generic;
using Unibill.Impl;
using UnityEngine;
using UnityEngine.Events;

public class PurchaseHelper
{
	/// <summary>
	/// Set only when Unibill reports a non-critical ready state; while false, every purchase,
	/// restore and result handler does nothing.
	/// </summary>
	bool _billingServiceAvailable;
	PurchaseProvider _purchaseProvider;
	/// <summary>
	/// Pending purchases waiting for a store result; MakePurchase keeps at most one per
	/// PurchaseIDType.
	/// </summary>
	List<Purchase> _purchases;
    public bool Logged = true;
	public PurchaseHelper ()
	{
		_purchases = new List<Purchase> ();
		_purchaseProvider = new PurchaseProvider ();
		_billingServiceAvailable = false;

		// A missing inventory resource is only logged; construction finishes either way.
		if (Resources.Load ("unibillInventory.json") == null) {
			DebugLog ("You must define your purchasable inventory within the inventory editor!");
			return;
		}
	}

	
    public delegate void OnPurchaseComplete(string purchaseID);
	public event Action < bool > OnRestoreEvent;
	public event OnPurchaseComplete OnPurchaseCompleteEvent;

    public void Init()
	{
		// Removing before adding keeps repeated Init calls from attaching each handler twice,
		// since a new delegate for the same method and target compares equal.
		Unibiller.onBillerReady -= new System.Action<UnibillState> (HandleonBillerReady);
		Unibiller.onTransactionsRestored -= new Action<bool> (HandleonTransactionsRestored);
		Unibiller.onPurchaseCancelled -= new System.Action<PurchasableItem> (HandleonPurchaseCancelled);
		Unibiller.onPurchaseFailed -= new System.Action<PurchasableItem> (HandleonPurchaseFailed);
		Unibiller.onPurchaseCompleteEvent -= new System.Action<PurchaseEvent> (HandleonPurchaseCompleteEvent);

		Unibiller.onBillerReady += new System.Action<UnibillState> (HandleonBillerReady);
		Unibiller.onTransactionsRestored += new Action<bool> (HandleonTransactionsRestored);
		Unibiller.onPurchaseCancelled += new System.Action<PurchasableItem> (HandleonPurchaseCancelled);
		Unibiller.onPurchaseFailed += new System.Action<PurchasableItem> (HandleonPurchaseFailed);
		Unibiller.onPurchaseCompleteEvent += new System.Action<PurchaseEvent> (HandleonPurchaseCompleteEvent);

		if (!Unibiller.Initialised) {
			Unibiller.Initialise ();
		}
	}

	public void MakePurchase (PurchaseIDType purchaseID, Action successAction, Action failAction)
	{
        // A second request for a type that is already pending is dropped silently, so its
        // callbacks never run.
        if (IsNonComsumablePurchaseAlreadyInQueue(purchaseID))
            return;

        Purchase p = new Purchase(purchaseID, successAction, failAction);
        _purchases.Add(p);
        // False means billing is not ready yet; the record stays queued and HandleonBillerReady
        // initiates it later.
        if (!TryInitiatePurchase(p))
        {
            TryInitiatePurchase(p);
        }
	}

    public void MakePurchase(PurchaseIDType purchaseID, Action successAction, Action failAction, Action cancelAction)
    {
        if (IsNonComsumablePurchaseAlreadyInQueue(purchaseID))
            return;

        Purchase p = new Purchase(purchaseID, successAction, failAction, cancelAction);
        _purchases.Add(p);
        if (!TryInitiatePurchase(p))
        {
            TryInitiatePurchase(p);
        }
    }

	public void RestorePurchases ()
	{
		if (_billingServiceAvailable) {
			Unibiller.restoreTransactions ();
		}
	}

	public PurchasableItem[] GetAllPurchaseItems ()
	{
		return Unibiller.AllPurchasableItems;
	}

    private bool IsNonComsumablePurchaseAlreadyInQueue(PurchaseIDType purchaseID)
    {
        foreach (Purchase p in _purchases)
        {
            if (p.PurchaseID == purchaseID)
                return true;
        }

        return false;
    }

	/// <summary>
	/// Maps a type to the store product ID held in the purchase settings; Default or any unlisted
	/// type yields string.Empty.
	/// </summary>
	public string GetIDFromPurchaseIDType (PurchaseIDType type)
	{
		EscapeEngine.PurchaseSettigs settings = SettingsSystem.ApplicationSettings.Get<EscapeEngine.PurchaseSettigs> ();
		switch (type) {
		case PurchaseIDType.Pack1:
			return settings.BonusPack1ID;
			
		case PurchaseIDType.Pack2:
			return settings.BonusPack2ID;
			
		case PurchaseIDType.AllPacks:
			return settings.AllInPackageID;
			
		case PurchaseIDType.RemoveAds:
            return settings.RemoveAdsID;
			
		default:
			return string.Empty;
		}
	}

	public PurchaseIDType GetPurchaseIDTypeFromID (string purchaseID)
	{
		EscapeEngine.PurchaseSettigs settings = SettingsSystem.ApplicationSettings.Get<EscapeEngine.PurchaseSettigs> ();

		// Comparisons ignore case and run in this order, so if two settings hold the same ID the
		// earlier type wins; no match gives Default.
		if (String.Compare (purchaseID, settings.BonusPack1ID, true) == 0) {
			return PurchaseIDType.Pack1;
		} else if (String.Compare (purchaseID, settings.BonusPack2ID, true) == 0) {
			return PurchaseIDType.Pack2;
		} else if (String.Compare (purchaseID, settings.AllInPackageID, true) == 0) {
			return PurchaseIDType.AllPacks;
		} else if (String.Compare (purchaseID, settings.RemoveAdsID, true) == 0) {
			return PurchaseIDType.RemoveAds;
		}
		return PurchaseIDType.Default;
	}

	void HandleonPurchaseCompleteEvent (PurchaseEvent obj)
	{
		if (_billingServiceAvailable) {
			// Matching uses exact, case-sensitive equality between the mapped ID and the store
			// item ID, and takes the first queued record found.
			Purchase p = _purchases.Find (x => GetIDFromPurchaseIDType (x.PurchaseID) == obj.PurchasedItem.Id);

			if (p != null) {
				DebugLog ("Purchase complete successfully. ID " + obj.PurchasedItem.Id);
				p.SuccessPurchaseCallback.Invoke ();
				_purchases.Remove (p);
			}

			// Raised whether or not a queued record matched, so listeners such as PurchaseProvider
			// also see completions that no MakePurchase call is waiting for.
			if (OnPurchaseCompleteEvent != null) {
				OnPurchaseCompleteEvent.Invoke (obj.PurchasedItem.Id);
			}
		}
	}

	void HandleonPurchaseFailed (PurchasableItem obj)
	{
		if (_billingServiceAvailable) {
			// Same lookup as on completion; removing the record lets the type be requested again.
			Purchase purchase = _purchases.Find (x => GetIDFromPurchaseIDType (x.PurchaseID) == obj.Id);

			if (purchase != null) {
				DebugLog ("Purchase failed. ID " + purchase.PurchaseID);
				purchase.FailedPurchaseCallback.Invoke ();
				_purchases.Remove (purchase);
			}
		}
	}

	void HandleonPurchaseCancelled (PurchasableItem obj)
	{
		if (_billingServiceAvailable) {
			Purchase purchase = _purchases.Find (x => GetIDFromPurchaseIDType (x.PurchaseID) == obj.Id);
            
			if (purchase != null) {
				DebugLog ("Purchase canceled. ID " + purchase.PurchaseID);

				// Only the four-argument MakePurchase supplies a cancel action, so it may be null
				// here; the record is removed either way.
				if (purchase.CanceledPurchaseCallback != null) {
					purchase.CanceledPurchaseCallback.Invoke ();
				}
				_purchases.Remove (purchase);
			}
		}
	}

	void HandleonTransactionsRestored (bool obj)
	{
		DebugLog ("Transaction restore callback " + obj);
		if (OnRestoreEvent != null)
            OnRestoreEvent.Invoke(obj);
	}

	void HandleonBillerReady (UnibillState obj)
	{
		// Any state other than CRITICAL_ERROR counts as ready: the provider is subscribed first,
		// then every queued purchase is sent, e.g. two MakePurchase calls made before readiness
		// both go out here.
		if (obj != UnibillState.CRITICAL_ERROR) {
			DebugLog ("Unibilling initialized successfully.");
			_billingServiceAvailable = true;
			_purchaseProvider.Subscribe ();

			for(int i=0; i<_purchases.Count; i++)
				TryInitiatePurchase(_purchases[i]);
		} else {
			// The flag stays false, so queued purchases wait; each later TryInitiatePurchase call
			// asks Unibill to initialise again.
			DebugLog ("Unibilling initialized failed.");
		}
	}

	/// <summary>
	/// Returns true once the store request is sent for the mapped ID; returns false and re-requests
	/// initialisation when billing is unavailable.
	/// </summary>
	protected bool TryInitiatePurchase (Purchase purchase)
	{
        Debug.Log("TryInitiatePurchase  " + purchase.PurchaseID.ToString());
		if (_billingServiceAvailable) {
            Debug.Log("_billingServiceAvailable  " + _billingServiceAvailable);
			Unibiller.initiatePurchase (GetIDFromPurchaseIDType (purchase.PurchaseID));
			return true;
		} else {
            Debug.Log("_billingServiceAvailable  " + _billingServiceAvailable);
            Unibiller.Initialise();
			return false;
		}
	}

	void DebugLog (string message)
	{
        if (Logged)
        {
            Debug.Log("[PurchaseHelper] " + message);
        }
	}

    public bool IsPurchaseAvailable
    {
        get { return _billingServiceAvailable; }
    }
}

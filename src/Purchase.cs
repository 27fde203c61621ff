using System;

/// <summary>
/// A purchase waiting for the store's answer, with the callbacks to run on it.
/// </summary>
public class Purchase
{
	public Purchase (PurchaseIDType purchaseID, Action successAction, Action failAction) : this (purchaseID, successAction, failAction, null)
	{
	}

	public Purchase (PurchaseIDType purchaseID, Action successAction, Action failAction, Action cancelAction)
	{
		PurchaseID = purchaseID;
		SuccessPurchaseCallback = successAction;
		FailedPurchaseCallback = failAction;
		CanceledPurchaseCallback = cancelAction;
	}

	public PurchaseIDType PurchaseID { get; private set; }

	public Action SuccessPurchaseCallback { get; private set; }

	public Action FailedPurchaseCallback { get; private set; }

	public Action CanceledPurchaseCallback { get; private set; }
}

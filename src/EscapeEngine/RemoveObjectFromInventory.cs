/*
 * Removes the serialized ActionObject from the inventory by passing it to
 * Inventory.Instance.RemoveObject.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {

	[Serializable]
	public class RemoveObjectFromInventory : GameplayAction
	{
		[SerializeField]
		public InventoryObject ActionObject = null; 

		public RemoveObjectFromInventory()
		{
		}
		
	    public override void Invoke()
	    {
	        Debug.Log("ACTION! Remove object form inventory: " + ActionObject.ID.Name);
	        Inventory.Instance.RemoveObject(ActionObject);
	    }
	}
}

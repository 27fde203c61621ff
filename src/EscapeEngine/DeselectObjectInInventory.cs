/*
 * Clears the selection flag on whatever object the Inventory singleton currently reports as
 * selected.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {

	[Serializable]
	public class DeselectObjectInInventory : GameplayAction
	{
	    public DeselectObjectInInventory()
	    {
	    }
		
	    public override void Invoke()
	    {
	        Debug.Log("ACTION! Deselect object in inventory");
	        InventoryObject inventoryObject = Inventory.Instance.SelectedObject;
	        // Both checks must pass before the flag is cleared; with no selected object the action
	        // changes nothing.
	        if (inventoryObject != null && !inventoryObject.Equals(null))
	        {
	            inventoryObject.IsSelected = false;
	        }
		}
	}
}

/*
 * Marks the serialized ActionObject as selected by setting its IsSelected flag;
 * DeselectObjectInInventory clears that flag on the current selection.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {

	[Serializable]
	public class SelectObjectInInventory : GameplayAction
	{
		[SerializeField]
		public InventoryObject ActionObject = null; 

		public SelectObjectInInventory()
		{
		}
		
	    public override void Invoke()
	    {
	        Debug.Log("ACTION! Select object in inventory: " + ActionObject.ID.Name);
	        ActionObject.IsSelected = true;
	    }
	}
}

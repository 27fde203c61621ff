/*
 * Calls Remove on RemoveObject and then adds AddObject to the Inventory singleton, so one trigger
 * trades a scene object for an inventory item.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {

	/// <summary>
	/// Remove object action.
	/// </summary>
	[Serializable]
	public class RemoveObjectAndAddObjectToInventory : GameplayAction {
		
		[SerializeField]
		public InteractiveObject RemoveObject = null; 
		[SerializeField]
		public InventoryObject AddObject = null; 

		public RemoveObjectAndAddObjectToInventory()
		{
		}
		
	    public override void Invoke()
	    {
	        // The two objects are set independently; AddObject need not be related to
	        // RemoveObject.
	        Debug.Log(string.Format("ACTION! Remove {0} and add {1} to inventory: ", RemoveObject.ID.Name, AddObject.ID.Name));
	        RemoveObject.Remove();
			Inventory.Instance.AddObject(AddObject);
	    }
	}
}

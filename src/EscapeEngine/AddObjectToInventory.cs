/*
 * Gameplay action that logs the assigned InventoryObject's name and adds it to the shared
 * Inventory.Instance; each Invoke calls AddObject again.
 */
using System;

using UnityEngine;

namespace EscapeEngine
{
	[Serializable]
	public class AddObjectToInventory : GameplayAction 
	{
		[SerializeField]
		public InventoryObject ActionObject = null;
		
        public override void Invoke()
        {
            Debug.Log("ACTION! Add object to inventory: " + ActionObject.ID.Name);
            Inventory.Instance.AddObject(ActionObject);
        }
	}
}

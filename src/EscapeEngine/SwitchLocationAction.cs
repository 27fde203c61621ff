using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {
	
	/// <summary>
	/// Switch location. Works only with GameLocation object - not MinigameLocation
	/// despite of the fact that Minigames are also counted as Locations.
	/// </summary>
	[Serializable]
	public class SwitchLocationAction : GameplayAction {

		[SerializeField]
		public GameLocation LocationToSwitch 					= null;
		[SerializeField]
		public bool 		RemoveCurrentLocationFromLocationsStack = false;
		[SerializeField]
		public bool 		AddToLocationsStack 			    	= true;
		
		public SwitchLocationAction()
		{
		}

	    public override void Invoke()
	    {
	        Debug.Log("ACTION! Switch location: " + LocationToSwitch.ID.Name);
	        // Both flags are passed straight to PushLocation. By default the target is added to
	        // the stack and the current location stays on it.
	        LocationManager.Instance.PushLocation(LocationToSwitch, AddToLocationsStack, RemoveCurrentLocationFromLocationsStack);
	    }
	}

}

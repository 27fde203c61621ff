using System;
using UnityEngine;

using EscapeEngine;
using EscapeEngine.Minigame;

namespace EscapeEngine {

	[Serializable]
	public class StartMinigameAction : GameplayAction
	{
		[SerializeField]
		public EscapeEngine.Minigame.Minigame MinigameToStart = null; 

		private GameLocation _myLocation;
		
		public StartMinigameAction()
		{
		}
		
	    public override void Invoke()
	    {
			// The containing location is found on the first invocation and cached for all later
			// ones.
			if (_myLocation == null)
			{
				_myLocation = FindMyLocation();
			}
			
			// Looks like we can push current location to stack!
			if (_myLocation != null && !_myLocation.IsActive)
			{
				// An inactive containing location is pushed onto the location stack, keeping the
				// current entry, before the minigame is activated.
				LocationManager.Instance.PushLocation(_myLocation, true, false);
			}
			
			MinigameToStart.ActivateLocation();
			Debug.Log("Start minigame");
			
	    }

		/// <summary>
		/// Walks up from the minigame's parent to the first ancestor that has a GameLocation
		/// component. Returns null when no ancestor has one.
		/// </summary>
		private GameLocation FindMyLocation()
		{
			// We are looking for location in minigame parents!
			// Minigame -> MinigameContainer -> Location
			Transform transform = MinigameToStart.transform.parent;
			
			// Checking that some objects don't have GameLocation component...
			GameLocation location = transform.GetComponent<GameLocation>();
			if (location != null) return location;
			
			// transform.parent = Location transform...
			transform = transform.parent;
			
			// Checking that some objects don't have GameLocation component...
			while (transform != null)
			{
				location = transform.GetComponent<GameLocation>();
				if (location != null) return location;
				
				transform = transform.parent;
			}
			
			return location;
		}
	}
}

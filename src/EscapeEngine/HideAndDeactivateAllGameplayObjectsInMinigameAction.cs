/*
 * Sets IsVisible and IsActive to false on every gameplay object that the Minigame's
 * GetGameplayObjects returns.
 */
using System;
using UnityEngine;

using EscapeEngine;
using EscapeEngine.Minigame;

namespace EscapeEngine {

	[Serializable]
	public class HideAndDeactivateAllGameplayObjectsInMinigameAction : GameplayAction
	{
		[SerializeField]
		public EscapeEngine.Minigame.Minigame Minigame = null;

		public HideAndDeactivateAllGameplayObjectsInMinigameAction()
		{
		}
		
	    public override void Invoke()
	    {
	        Debug.Log("ACTION! HideAndDeactivateAllGameplayObjectsInMinigameAction: " + Minigame.ID.Name);
			
			GameplayObject[] gameplayObjects = Minigame.GetGameplayObjects();
			foreach (GameplayObject gameplayObject in gameplayObjects)
			{
				// Both flags are set on one object before the loop moves to the next, assigned
				// directly rather than through HideObject or DeactivateObject.
				gameplayObject.IsVisible = false;
				gameplayObject.IsActive = false;
			}
	    }
	}
}

/*
 * Sets IsVisible and IsActive to true on every gameplay object the Minigame's GetGameplayObjects
 * returns, the inverse of HideAndDeactivateAllGameplayObjectsInMinigameAction.
 */
using System;
using UnityEngine;

using EscapeEngine;
using EscapeEngine.Minigame;

namespace EscapeEngine {

	[Serializable]
	public class ShowAndActivateAllGameplayObjectsInMinigameAction : GameplayAction
	{
		[SerializeField]
		public EscapeEngine.Minigame.Minigame Minigame = null;

		public ShowAndActivateAllGameplayObjectsInMinigameAction()
		{
		}
		
	    public override void Invoke()
	    {
	        Debug.Log("ACTION! ShowAndActivateAllGameplayObjectsInMinigameAction: " + Minigame.ID.Name);
			
			// Only objects in the returned array change, and both flags are assigned directly
			// rather than through ShowObject or ActivateObject.
			GameplayObject[] gameplayObjects = Minigame.GetGameplayObjects();
			foreach (GameplayObject gameplayObject in gameplayObjects)
			{
				gameplayObject.IsVisible = true;
				gameplayObject.IsActive = true;
			}
	    }
	}
}

/*
 * Makes every gameplay object from the Minigame's GetGameplayObjects visible; IsActive is left
 * unchanged.
 */
using System;
using UnityEngine;

using EscapeEngine;
using EscapeEngine.Minigame;

namespace EscapeEngine {

	[Serializable]
	public class ShowAllGameplayObjectsInMinigameAction : GameplayAction
	{
		[SerializeField]
		public EscapeEngine.Minigame.Minigame Minigame = null;

		public ShowAllGameplayObjectsInMinigameAction()
		{
		}
		
	    public override void Invoke()
	    {
	        Debug.Log("ACTION! ShowAllGameplayObjectsInMinigameAction: " + Minigame.ID.Name);
			
			GameplayObject[] gameplayObjects = Minigame.GetGameplayObjects();
			foreach (GameplayObject gameplayObject in gameplayObjects)
			{
				// Sets the property directly rather than calling ShowObject as ShowAction does.
				gameplayObject.IsVisible = true;
			}
	    }
	}
}

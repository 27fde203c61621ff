/*
 * Makes every gameplay object returned by the Minigame's GetGameplayObjects invisible; their
 * active state is left alone.
 */
using System;
using UnityEngine;

using EscapeEngine;
using EscapeEngine.Minigame;

namespace EscapeEngine {

	[Serializable]
	public class HideAllGameplayObjectsInMinigameAction : GameplayAction
	{
		[SerializeField]
		public EscapeEngine.Minigame.Minigame Minigame = null;

		public HideAllGameplayObjectsInMinigameAction()
		{
		}
		
	    public override void Invoke()
	    {
	        Debug.Log("ACTION! HideAllGameplayObjectsInMinigameAction: " + Minigame.ID.Name);
			
			GameplayObject[] gameplayObjects = Minigame.GetGameplayObjects();
			foreach (GameplayObject gameplayObject in gameplayObjects)
			{
				// Sets the property directly rather than calling HideObject as HideAction does.
				gameplayObject.IsVisible = false;
			}
	    }
	}
}

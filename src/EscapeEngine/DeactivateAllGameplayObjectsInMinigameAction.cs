/*
 * Gameplay action that sets IsActive to false on every gameplay object under the assigned
 * Minigame.
 */
using System;

using UnityEngine;

using EscapeEngine.Minigame;

namespace EscapeEngine
{
    [Serializable]
    public class DeactivateAllGameplayObjectsInMinigameAction : GameplayAction
    {
		[SerializeField]
		public EscapeEngine.Minigame.Minigame Minigame;
		
        public override void Invoke()
        {
            Debug.Log("ACTION! DeactivateAllGameplayObjectsInMinigameAction: " + Minigame.ID.Name);
            // GetGameplayObjects includes inactive children and is cached after its first call, so
            // objects added later are not reached.
            foreach (var gameplayObject in Minigame.GetGameplayObjects())
            {
                gameplayObject.IsActive = false;
            }
        }
    }
}

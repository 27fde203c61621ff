/*
 * Gameplay action that places the target at an absolute Vector2i position by assigning its
 * Position property.
 */
using System;

using UnityEngine;
using EscapeEngine.Math;

namespace EscapeEngine
{
    [Serializable]
    public class ChangeGameplayObjectPositionToAction : GameplayAction
    {
        [SerializeField]
        public GameplayObject ActionObject = null;
        [SerializeField]
        public Vector2i Position;

        public override void Invoke()
        {
            Debug.Log("ACTION! Change position to: " + ActionObject.ID.Name);
            // Repeated calls write the same absolute value rather than adding to it.
            ActionObject.Position = Position;
        }
    }
}

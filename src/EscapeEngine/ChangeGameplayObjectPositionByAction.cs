/*
 * Gameplay action that moves the target by a relative Vector2i offset, using += on its Position
 * property.
 */
using System;

using UnityEngine;
using EscapeEngine.Math;

namespace EscapeEngine
{
    [Serializable]
    public class ChangeGameplayObjectPositionByAction : GameplayAction
    {
        [SerializeField]
        public GameplayObject ActionObject = null;
        [SerializeField]
        public Vector2i Position;
        public override void Invoke()
        {
            Debug.Log("ACTION! Change position by: " + ActionObject.ID.Name);
            // Each Invoke applies the offset again on top of the current Position, unlike the To
            // variant.
            ActionObject.Position += Position;
        }
    }
}

/*
 * Gameplay action whose Invoke logs the target's name and then assigns Colour in one step, with no
 * fade or blend.
 */
using System;

using UnityEngine;

namespace EscapeEngine
{
    /// <summary>
    /// Sets the target object's widget colour to Colour.
    /// </summary>
    [Serializable]
    public class ChangeGameplayObjectColorAction : GameplayAction
    {
        [SerializeField]
        public GameplayObject ActionObject = null;
        /// <summary>
        /// All four channels are written, so the alpha stored here replaces the widget's current
        /// alpha.
        /// </summary>
        [SerializeField]
        public Color Colour;

        public override void Invoke()
        {
            Debug.Log("ACTION! Change color: " + ActionObject.ID.Name);
            ActionObject.WidgetComponent.color = Colour;
        }
    }
}

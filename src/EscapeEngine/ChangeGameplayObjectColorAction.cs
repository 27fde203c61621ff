using System;

using UnityEngine;

namespace EscapeEngine
{
    /// <summary>
    /// Holds a target object and a colour. Invoke only writes the log line.
    /// </summary>
    [Serializable]
    public class ChangeGameplayObjectColorAction : GameplayAction
    {
        [SerializeField]
        public GameplayObject ActionObject = null;
        [SerializeField]
        public Color Colour;

        public override void Invoke()
        {
            Debug.Log("ACTION! Change color: " + ActionObject.ID.Name);
        }
    }
}

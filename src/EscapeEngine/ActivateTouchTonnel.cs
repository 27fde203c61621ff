/*
 * Gameplay action that logs the name of the assigned TouchTonnelObject and then calls its
 * ActivateObject, so ActionObject must be assigned before Invoke.
 */
using System;

using UnityEngine;

namespace EscapeEngine
{
	[Serializable]
	public class ActivateTouchTonnel : GameplayAction 
	{
		[SerializeField]
		public TouchTonnelObject ActionObject = null;
		
        public override void Invoke()
        {
            Debug.Log("ACTION! Activate object: " + ActionObject.ID.Name);
            ActionObject.ActivateObject();
        }
	}
}

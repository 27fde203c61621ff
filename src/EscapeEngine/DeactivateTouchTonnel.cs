/*
 * Deactivates the one TouchTonnelObject held in the serialized ActionObject field by calling its
 * DeactivateObject; unlike the other deactivate actions there is no group mode.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {

	[Serializable]
	public class DeactivateTouchTonnel : GameplayAction
	{
		[SerializeField]
	    public TouchTonnelObject ActionObject = null; 

		public DeactivateTouchTonnel()
		{
		}
	    public override void Invoke()
	    {
			Debug.Log("ACTION! Deactivate object: " + ActionObject.ID.Name);
	        ActionObject.DeactivateObject();
	    }
	}
}

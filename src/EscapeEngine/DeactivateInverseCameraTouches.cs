/*
 * Turns off inverse touch handling by clearing UICamera.IsInverseTouchActive, a static flag shared
 * by all readers rather than held per camera instance.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {

	[Serializable]
	public class DeactivateInverseCameraTouches : GameplayAction
	{
		public DeactivateInverseCameraTouches()
		{
		}
		
	    public override void Invoke()
	    {
			Debug.Log("ACTION! Activate inverse touches on camera");
	        UICamera.IsInverseTouchActive = false;
	    }
	}
}

/*
 * Gameplay action that turns on inverse touch handling by setting the static
 * UICamera.IsInverseTouchActive flag; this action never clears it.
 */
using System;

using UnityEngine;

namespace EscapeEngine
{
	[Serializable]
	public class ActivateInverseCameraTouches : GameplayAction 
	{
        public override void Invoke()
        {
            Debug.Log("ACTION! Activate inverse touches on camera");
            UICamera.IsInverseTouchActive = true;
        }
	}
}

/*
 * Plays the sound named by audioName through the GameManager singleton's AudioManager, passing the
 * name on unchanged.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {

	[Serializable]
	public class PlaySoundAction : GameplayAction
	{
		[SerializeField]
	    public string audioName;

		public PlaySoundAction()
	    {
	    }

	    public override void Invoke()
	    {
	 		Debug.Log("ACTION! PlaySoundAction: " + audioName);
			GameManager.Instance.AudioManager.PlaySound(audioName);
	    }
	}
}

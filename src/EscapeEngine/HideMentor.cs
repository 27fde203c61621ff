/*
 * Hides the game mentor through the static MentorController.HideGameMentor; the action has no
 * settings of its own.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {
	
	/// <summary>
	/// Hide mentor action.
	/// </summary>
	[Serializable]
	public class HideMentor : GameplayAction {
		
		public HideMentor()
		{
		}

        public override void Invoke()
        {
			Debug.Log("Hide mentor");
			MentorController.HideGameMentor();
        }
	}
}

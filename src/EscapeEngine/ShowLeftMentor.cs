/*
 * Shows the left mentor by calling the static MentorController.ShowLeftMentor, which takes no
 * arguments.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {
	
	/// <summary>
	/// Show mentor action.
	/// </summary>
	[Serializable]
	public class ShowLeftMentor : GameplayAction {
		
		[SerializeField]
		public string MessageText;

		public ShowLeftMentor()
		{
		}

		
        public override void Invoke()
        {
			Debug.Log("Show left mentor");
			MentorController.ShowLeftMentor();
        }
	}
	
}

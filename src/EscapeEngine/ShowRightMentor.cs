/*
 * Shows the right mentor by calling the static MentorController.ShowRightMentor with no arguments;
 * ShowMentor triggers the same call.
 */
using System;
using UnityEngine;

using EscapeEngine;
namespace EscapeEngine {

	/// <summary>
	/// Show mentor action.
	/// </summary>
	[Serializable]
	public class ShowRightMentor : GameplayAction {
		
		[SerializeField]
		public string MessageText;

		public ShowRightMentor()
		{
		}

		
        public override void Invoke()
        {
			Debug.Log("Show right mentor");
			MentorController.ShowRightMentor();
        }
	}
	
}

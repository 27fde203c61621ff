/*
 * Calls MentorController.ShowRightMentor, the same call ShowRightMentor makes, so the two actions
 * differ only in their log text.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {
	
	/// <summary>
	/// Show mentor action.
	/// </summary>
	[Serializable]
	public class ShowMentor : GameplayAction {
		
		[SerializeField]
		public string MessageText;
        
		public ShowMentor()
		{
		}

        public override void Invoke()
        {
			Debug.Log("Show mentor");
			MentorController.ShowRightMentor();
        }
	}
}

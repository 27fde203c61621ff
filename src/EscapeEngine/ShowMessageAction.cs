using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {
	
	/// <summary>
	/// Show message action - shows message from localization by provided in editor message key.
	/// </summary>
	[Serializable]
	public class ShowMessageAction : GameplayAction {
		/// <summary>
		/// textId for localization manager
		/// </summary>
		[SerializeField]
		public string MessageKey;
		
		public ShowMessageAction()
		{
		}

		
        public override void Invoke()
        {
			Debug.Log(string.Format("Show message: key: {0}, txt: {1} ", MessageKey, Localization.Get(MessageKey)));
            // The key is resolved through Localization at invoke time, so the text follows the
            // current language. The lookup runs twice, once for the log and once for display.
            MentorController.ShowInstruction(Localization.Get(MessageKey));
        }
	}
	
}

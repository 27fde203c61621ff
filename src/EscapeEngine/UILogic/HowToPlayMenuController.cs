using UnityEngine;
using EscapeEngine.GameLogic;

namespace EscapeEngine.UILogic
{
	/// <summary>
	/// How to play menu controller.
	/// </summary>
	public class HowToPlayMenuController : MonoBehaviour
	{
		/// <summary>
		/// Raises the back button click event.
		/// </summary>
		public void OnBackButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			if (GameManager.Instance.GameMenuController != null)
			{
				// Returns to whichever screen last stored this entry, so every caller must set it
				// before opening How To Play.
				GameManager.Instance.GameMenuController.MakeTransition(GameManager.Instance.lastTransition[TransitionMenuType.transition_HowToPlay]);
			}
			else
			{
				// Outside the level the stored name is loaded as a scene, so it must match a scene
				// name in the build.
				Application.LoadLevel(GameManager.Instance.lastTransition[TransitionMenuType.transition_HowToPlay]);
			}
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					OnBackButtonClick();
				}
			}
		}
	}
}

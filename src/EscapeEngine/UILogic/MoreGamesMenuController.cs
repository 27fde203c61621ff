/*
 * Runs the more-games screen. Android Escape acts as Back, which returns to the scene name another
 * menu stored under transition_MoreGamesAndroid, while Rate records this screen under
 * transition_Rate before opening the rate menu. Each route uses the in-game menu controller's
 * transition when one exists, and otherwise loads the scene directly.
 */
using UnityEngine;
using EscapeEngine.GameLogic;

namespace EscapeEngine.UILogic
{
	public class MoreGamesMenuController : MonoBehaviour
	{
		void Update()
		{
			//check back button on android
			if (Application.platform == RuntimePlatform.Android)
			{
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					OnBackButtonClick();
				}
			}
		}

		public void OnBackButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			if (GameManager.Instance.GameMenuController != null)
			{
				// The opening menu must set this entry first, as the start, options, select-level
				// and gameplay options menus do.
				GameManager.Instance.GameMenuController.MakeTransition(GameManager.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid]);
			}
			else
			{
				Application.LoadLevel(GameManager.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid]);
			}
		}
		
		public void OnRateButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			if (GameManager.Instance.GameMenuController != null)
			{
				GameManager.Instance.lastTransition[TransitionMenuType.transition_Rate] = "MoreGamesMenu";
				GameManager.Instance.GameMenuController.MakeTransition("RateMenu");
			}
			else
			{
				GameManager.Instance.lastTransition[TransitionMenuType.transition_Rate] = "MoreGamesMenu";
				Application.LoadLevel("RateMenu");
			}
		}
		
		public void OnFacebookButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
		}
	} 
}

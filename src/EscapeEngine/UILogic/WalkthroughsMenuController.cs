/*
 * Drives the walkthroughs menu. It initialises the walkthrough carousel, shows or hides the arrows
 * based on the carousel's first visible index, and routes back, bonus and more-games taps to other
 * screens. Each scene change uses the game menu controller's transition when one exists, and
 * otherwise loads the scene directly. The back target is read from the last-transition table, and
 * the more-games path records this menu there.
 */
using Boomlagoon.JSON;
using ELVEVIO;
using UnityEngine;

namespace EscapeEngine.UILogic
{
	public class WalkthroughsMenuController : MonoBehaviour
	{
		public WalkthroughsPrefabsController walkUIController;
		public GameObject leftButton;
		public GameObject rightButton;  
	
		private void Start()
		{
			// Calling the carousel's Start here makes its index valid before CheckButtons reads
			// it; its wasInit guard stops Unity's own later Start call from reloading the tiles.
			walkUIController.Start();
			CheckButtons();
		}

		private void CheckButtons()
		{
			if (walkUIController.StartPrefabIndex == 0)
			{
				leftButton.SetActive(false);
			}
			else
			{
				leftButton.SetActive(true);
			}

			// Three tiles are visible, so the right arrow hides once the first index reaches count
			// minus 3; with 10 levels it hides at index 7, where levels 7 to 9 are on screen.
			if (walkUIController.StartPrefabIndex >= MonoSingleton<PackConfigManager>.Instance.GetFullLevelList().Count - 3)
			{
				rightButton.SetActive(false);
			}
			else
			{
				rightButton.SetActive(true);
			}
		}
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

		public void OnBackButtonClick()
		{
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
            if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition(MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Walkthroughs]);
            }
            else
            {
                Application.LoadLevel(MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Walkthroughs]);
            }
		}

		public void OnBonusMenuClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
			{
                MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition("BonusMenu");
			}
			else 
            {
				Application.LoadLevel("BonusMenu");
			}
		}

		public void OnMoreGamesClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
			{
				MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid] = "WalkthroughsMenu";
				MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition("MoreGamesMenu");
			}
			else
			{
				MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid] = "WalkthroughsMenu";
				Application.LoadLevel("MoreGamesMenu");

			}
		}
		
        public void OnLeftButtonClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			if (walkUIController != null)
			{
                walkUIController.MovePrefabsToSide(walkUIController.StartPrefabIndex - 1, false);
                // MovePrefabsToSide sets the new index at once even when it animates, or leaves it
                // unchanged during a move or at an edge, so the arrows can be rechecked straight
                // away.
                CheckButtons();
			}
		}
		
		public void OnRightButtonClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			if (walkUIController != null)
			{
                walkUIController.MovePrefabsToSide(walkUIController.StartPrefabIndex + 1, true);
                CheckButtons();
			}
		}

		public void OnFacebookButtonClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
		}
	}
}

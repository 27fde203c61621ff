/*
 * Runs the rating prompt. The rate button checks connectivity through GameManager. If online, it
 * opens the configured rating URL and sets a static flag; if not, it shows an internet-error
 * alert. The skip button, also fired by the Android back key, plays a tap sound and leaves the
 * prompt by way of the transition value stored for the rate menu.
 */
using UnityEngine;
using EscapeEngine.UILogic;
using SettingsSystem;

namespace EscapeEngine.UILogic
{
	public class RateMenuController : MonoBehaviour 
	{	
		#region private section
		[SerializeField]
		private AlertUIController alert;
		#endregion
		
		#region private system methods
		private bool isMusic = false;

		private void Update()
		{			
			// Escape is the Android back key, so the check is limited to that platform, and back
			// acts as skip.
			if (Application.platform == RuntimePlatform.Android)
			{
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					//skip rate
					OnSkipButtonClick();
				}
			}
		}
		
		private void OnApplicationPause(bool isPause)
		{
		}
		
		private void OnApplicationFocus(bool isFocus)
		{
		}
		#endregion
		
		#region public clic callback methods
		public void OnRateButtonClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			// The first callback starts the rating and the second shows the internet alert.
			MonoSingleton<GameManager>.Instance.IsInternetAvailable
			(() => {
				StartRate();
			},
			() => {
				NotInternet();
			});
		}

		private void StartRate()
		{
			Application.OpenURL(ApplicationSettings.Get<RateMeSettings>().URL);
			// The static flag is set as soon as the URL is opened.
			UIGamePlayPanelControllerWithRate.WasRate = true; 
		}
		
		private void NotInternet()
		{
			// When no alert is assigned in the inspector, an offline tap only plays the sound.
			if (alert != null)
			{
				alert.SetAlertState(UIMiniMenuState.state_InternetError);
			}
		}
		
		public void OnSkipButtonClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
			{
				// The stored rate-menu transition picks the exit. The close-action constant closes
				// the menu, "RateMeInScene" closes only the rate menu, and any other value is
				// passed on as a transition to make.
				if (MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Rate].Equals(GameConstants.RateMeCloseAction))
				{
					MonoSingleton<GameManager>.Instance.GameMenuController.CloseMenu();
				}
				else if (MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Rate].Equals("RateMeInScene"))
				{
					MonoSingleton<GameManager>.Instance.GameMenuController.CloseRateMeMenu();
				}
				else
				{
					MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition(MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Rate]);
				}
			}
			else
			{
				// Without a menu controller, the same stored value is loaded as a scene.
				Application.LoadLevel(MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Rate]);
			}
		}
		#endregion
	}
}

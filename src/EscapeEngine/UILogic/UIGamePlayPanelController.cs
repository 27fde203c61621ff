using UnityEngine;

namespace EscapeEngine.UILogic
{
	/// <summary>
	/// Class for controlling game play panel.
	/// </summary>
	public class UIGamePlayPanelController : MonoBehaviour {

		/// <summary>
		/// Some actions on hint button click event.
		/// </summary>
		public void OnHintButtonClick() {
			// Both handlers play the tap sound before navigating, so it is heard whichever path is
			// taken.
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			// When a GameManager menu controller exists the help menu opens over the current
			// scene; otherwise the whole scene is replaced by loading HelpMenu.
			if(MonoSingleton<GameManager>.Instance.GameMenuController != null) {
				MonoSingleton<GameManager>.Instance.GameMenuController.OpenMenu("HelpMenu");
			}else{
				Application.LoadLevel("HelpMenu");
			}
		}
		/// <summary>
		/// Some actions on settings button click event.
		/// </summary>
		public void OnSettingsButtonClick() {
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			// Same fallback as the hint button: an overlay menu when a controller exists, else a
			// scene load by name.
			if(MonoSingleton<GameManager>.Instance.GameMenuController != null) {
				MonoSingleton<GameManager>.Instance.GameMenuController.OpenMenu("GameplayOptionsMenu");
			}else{
				Application.LoadLevel("GameplayOptionsMenu");
			}
		}
	}
}

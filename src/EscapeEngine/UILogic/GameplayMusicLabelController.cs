using UnityEngine;

namespace EscapeEngine.UILogic
{
	/// <summary>
	/// Gameplay music label controller controlling caption of enabling/disabling music in game.
	/// </summary>	
	public class GameplayMusicLabelController : MonoBehaviour {

		[SerializeField] private GameplayOptionsMenuController optMenuController;

		private void Start() {
			// Subscribing before the first check keeps the caption in step with later music
			// toggles; the immediate call sets the starting text.
			optMenuController.eventOnMusicChange += CheckMusicCaption;
			CheckMusicCaption();
		}

		private void OnDestroy() {
			// Unsubscribing stops the options menu from calling into a destroyed label.
			optMenuController.eventOnMusicChange -= CheckMusicCaption;
		}

		/// <summary>
		/// Check music caption.
		/// </summary>
		private void CheckMusicCaption() {
			if(MonoSingleton<GameManager>.Instance.AudioManager.MuteMusic) {
				gameObject.GetComponent<UILabel>().text = Localization.Get("music_off");
			}else{
				gameObject.GetComponent<UILabel>().text = Localization.Get("music_on");
			}
		}
	}
}

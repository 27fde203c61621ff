using UnityEngine;
using EscapeEngine.GameLogic;

namespace EscapeEngine.UILogic
{	
	/// <summary>
	/// Checking music caption at options menu.
	/// </summary>
	public class OptionsMenuMusicLabelController : MonoBehaviour
	{
		/// <summary>
		/// The option menu controller.
		/// </summary>
		[SerializeField]
		private OptionsMenuController optMenuController;
		
		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start ()
		{
			// Shows the right caption at once, then updates it after each music toggle.
			optMenuController.eventOnMusicChange += new System.Action(CheckMusicCaption);
			CheckMusicCaption();
		}
		
		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		void OnDestroy()
		{
			// Removing the handler stops the options controller from calling back into a destroyed
			// label.
			optMenuController.eventOnMusicChange -= new System.Action(CheckMusicCaption);
		}
		
		/// <summary>
		/// Checks control's text regards to music setting in the game.
		/// </summary>
		private void CheckMusicCaption()
		{
			if (GameManager.Instance.AudioManager.MuteMusic)
			{
				GetComponent<UILabel>().text = Localization.Get("music_off");
			}
			else
			{
				GetComponent<UILabel>().text = Localization.Get("music_on");
			}
		}
	}
}

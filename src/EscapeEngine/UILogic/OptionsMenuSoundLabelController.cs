using UnityEngine;
using EscapeEngine.GameLogic;

namespace EscapeEngine.UILogic
{
	/// <summary>
	/// Options menu sound label controller.
	/// </summary>
	public class OptionsMenuSoundLabelController : MonoBehaviour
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
			optMenuController.eventOnSoundChange += new System.Action(CheckSoundCaption);
			// Sets the first caption before any toggle happens.
			CheckSoundCaption();
		}
		
		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		void OnDestroy()
		{
			optMenuController.eventOnSoundChange -= new System.Action(CheckSoundCaption);
		}
		
		/// <summary>
		/// Checks the sound caption.
		/// </summary>
		private void CheckSoundCaption ()
		{
			if (GameManager.Instance.AudioManager.MuteSFX)
			{
				GetComponent<UILabel>().text = Localization.Get("sound_fx_off");
			}
			else
			{
				GetComponent<UILabel>().text = Localization.Get("sound_fx_on");
			}
		}
	}
}

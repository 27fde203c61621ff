using UnityEngine;
using EscapeEngine.GameLogic;

namespace EscapeEngine.UILogic
{
	/// <summary>
	/// Gameplay sound label controller.
	/// </summary>
	public class GameplaySoundLabelController : MonoBehaviour
	{
		/// <summary>
		/// The option menu controller.
		/// </summary>
		[SerializeField]
		private GameplayOptionsMenuController optMenuController;
		
		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start ()
		{
			// The caption is set once on start and then kept in step with each sound toggle
			// through the event.
			optMenuController.eventOnSoundChange += new System.Action(CheckSoundCaption);
			CheckSoundCaption();
		}
		
		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		void OnDestroy()
		{
			// A new delegate over the same method equals the one added, so this removal works;
			// without it the options controller would keep calling a destroyed label.
			optMenuController.eventOnSoundChange -= new System.Action(CheckSoundCaption);
		}
		
		/// <summary>
		/// Checks the sound caption.
		/// </summary>
		private void CheckSoundCaption ()
		{
			// The caption follows MuteSFX only, not the music flag.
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

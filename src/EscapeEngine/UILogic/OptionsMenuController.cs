using System;
using UnityEngine;
using EscapeEngine.GameLogic;

namespace EscapeEngine.UILogic
{
	/// <summary>
	/// Options menu controller.
	/// </summary>
	public class OptionsMenuController : MonoBehaviour
	{
		/// <summary>
		/// The music change event.
		/// </summary>
		public event Action eventOnMusicChange;
		
		/// <summary>
		/// The sound change event.
		/// </summary>
		public event Action eventOnSoundChange;
		
		/// <summary>
		/// Raises the application pause event.
		/// </summary>
		/// <param name='isPause'>
		/// Is pause.
		/// </param>
		void OnApplicationPause(bool isPause)
		{
			if (!isPause)
			{
				// On resume, the transition state is set back to the main menu, because this
				// screen belongs to the menu outside the game.
				GameManager.Instance.SwitchToGameTransitionState(GameTransitionState.MainMenu);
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
					OnButtonBackClick();
				}
			}
		}
		
		/// <summary>
		/// Raises the button back click event.
		/// </summary>
		public void OnButtonBackClick ()
		{	
			// These options live in a menu scene, so back always loads the start scene and never
			// closes an overlay.
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			Application.LoadLevel("StartMenu");
		}
		
		/// <summary>
		/// Raises the bonus button click event.
		/// </summary>
		public void OnBonusButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			// Written before loading so the Bonus screen's back button comes back to these
			// options.
			GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "OptionsMenu";
			
			Application.LoadLevel("BonusMenu");
		}
		
		/// <summary>
		/// Raises the more games button click event.
		/// </summary>
		public void OnMoreGamesButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			GameManager.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid] = "OptionsMenu";
			
			Application.LoadLevel("MoreGamesMenu");
		}
		
		/// <summary>
		/// Raises the how to play button click event.
		/// </summary>
		public void OnHowToPlayButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			GameManager.Instance.lastTransition[TransitionMenuType.transition_HowToPlay] = "OptionsMenu";
			
			Application.LoadLevel("HowToPlayMenu");
		}
		
		/// <summary>
		/// Raises the rate button click event.
		/// </summary>
		public void OnRateButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			GameManager.Instance.lastTransition[TransitionMenuType.transition_Rate] = "OptionsMenu";
			
			Application.LoadLevel("RateMenu");
		}

		/// <summary>
		/// Raises the walkthroughs button click event.
		/// </summary>
		public void OnWalkthroughsButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			GameManager.Instance.lastTransition[TransitionMenuType.transition_Walkthroughs] = "OptionsMenu";
			
			Application.LoadLevel("WalkthroughsMenu");
		}
		
		/// <summary>
		/// Raises the mute music button click event.
		/// </summary>
		public void OnMuteMusicButtonClick()
		{
			// Here the tap plays before the music toggle; it is an effect sound, so the music
			// state does not change whether it is heard.
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			//mute the music
			GameManager.Instance.AudioManager.MuteMusic = !GameManager.Instance.AudioManager.MuteMusic;
			
			//if event was not empty - throw it
			if (this.eventOnMusicChange != null)
			{
				// Raised after the flip so the music caption shows the new state.
				this.eventOnMusicChange();
			}
		}
		
		/// <summary>
		/// Raises the mute SFX button click event.
		/// </summary>
		public void OnMuteSFXButtonClick()
		{
			//mute the sound
			GameManager.Instance.AudioManager.MuteSFX = !GameManager.Instance.AudioManager.MuteSFX;
			
			//if event was not empty - throw it
			if (this.eventOnSoundChange != null)
			{
				this.eventOnSoundChange();
			}
			
			// Played after the toggle, so when effects have just been muted the tap is not heard.
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
		}

	}
}

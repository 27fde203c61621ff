using System;
using UnityEngine;
using EscapeEngine.GameLogic;

namespace EscapeEngine.UILogic
{	
	/// <summary>
	/// Gameplay options menu controller.
	/// </summary>
	public class GameplayOptionsMenuController : MonoBehaviour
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
		/// Start this instance.
		/// </summary>
		void Start ()
		{
			// Only in-game, where the menu controller exists, is this screen registered as the
			// Bonus return target on open, so Bonus leads back here instead of a menu scene.
			if (GameManager.Instance.GameMenuController != null)
			{
				GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "GameplayOptionsMenu";
			}
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update()
		{
			// The back key only counts on Android; on other platforms Escape does nothing here.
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
			// The tap sound plays before the close or scene load, so it starts while this screen
			// is still active.
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			// In-game the options sit over the running level and are just closed; without the
			// controller the current level's scene is reloaded instead.
			if (GameManager.Instance.GameMenuController != null)
			{
				GameManager.Instance.GameMenuController.CloseMenu();
			}
			else
			{
				Application.LoadLevel(PackConfigManager.Instance.GetActualLevel().LevelSceneName);
			}
		}
		
		/// <summary>
		/// Raises the bonus button click event.
		/// </summary>
		public void OnBonusButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			if (GameManager.Instance.GameMenuController != null)
			{
				// The return target must be written before the transition, because the Bonus
				// screen reads it to decide where its back button goes.
				GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "GameplayOptionsMenu";
				GameManager.Instance.GameMenuController.MakeTransition("BonusMenu");
			}
			else
			{
				GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "GameplayOptionsMenu";
				Application.LoadLevel("BonusMenu");
			}
		}
		
		/// <summary>
		/// Raises the more games button click event.
		/// </summary>
		public void OnMoreGamesButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			if (GameManager.Instance.GameMenuController != null)
			{
				// Written first so the More Games back button returns to this screen, not to the
				// last screen that set the key.
				GameManager.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid] = "GameplayOptionsMenu";
				GameManager.Instance.GameMenuController.MakeTransition("MoreGamesMenu");
			}
			else
			{
				GameManager.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid] = "GameplayOptionsMenu";
				Application.LoadLevel("MoreGamesMenu");
			}
		}
		
		/// <summary>
		/// Raises the how to play button click event.
		/// </summary>
		public void OnHowToPlayButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			if (GameManager.Instance.GameMenuController != null)
			{
				// How To Play reads this entry in its back handler, so it has to be set before
				// leaving.
				GameManager.Instance.lastTransition[TransitionMenuType.transition_HowToPlay] = "GameplayOptionsMenu";
				GameManager.Instance.GameMenuController.MakeTransition("HowToPlayMenu");
			}
			else
			{
				GameManager.Instance.lastTransition[TransitionMenuType.transition_HowToPlay] = "GameplayOptionsMenu";
				Application.LoadLevel("HowToPlayMenu");
			}
		}
		
		/// <summary>
		/// Raises the walkthroughs button click event.
		/// </summary>
		public void OnWalkthroughsButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			if (GameManager.Instance.GameMenuController != null)
			{
				GameManager.Instance.lastTransition[TransitionMenuType.transition_Walkthroughs] = "GameplayOptionsMenu";
				GameManager.Instance.GameMenuController.MakeTransition("WalkthroughsMenu");
			}
			else
			{
				GameManager.Instance.lastTransition[TransitionMenuType.transition_Walkthroughs] = "GameplayOptionsMenu";
				Application.LoadLevel("WalkthroughsMenu");
			}
		}
		
		/// <summary>
		/// Raises the sound button click event.
		/// </summary>
		public void OnSoundButtonClick()
		{
			//mute the sound
			GameManager.Instance.AudioManager.MuteSFX = !GameManager.Instance.AudioManager.MuteSFX;
			
			//if event was not empty - throw it
			if (this.eventOnSoundChange != null)
			{
				// Label listeners read MuteSFX when the event fires, so the flag must be flipped
				// before raising it.
				this.eventOnSoundChange();
			}
			
			// Played after the toggle, so the tap is heard only when effects have just been turned
			// on.
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
		}
		
		/// <summary>
		/// Raises the music button click event.
		/// </summary>
		public void OnMusicButtonClick()
		{
			//mute the music
			GameManager.Instance.AudioManager.MuteMusic = !GameManager.Instance.AudioManager.MuteMusic;
			
			//if event was not empty - throw it
			if (this.eventOnMusicChange != null)
			{
				// The flag is flipped first so listeners see the new music state.
				this.eventOnMusicChange();
			}
			
			// This is an effect sound, so it still plays whatever the music setting is.
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
		}
		
		/// <summary>
		/// Raises the menu button click event.
		/// </summary>
		public void OnMenuButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			// Leaves the level by loading the start scene, whether or not the in-game menu
			// controller is present.
			Application.LoadLevel("StartMenu");
		}
		
		/// <summary>
		/// Raises the select level button click event.
		/// </summary>
		public void OnSelectLevelButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			Application.LoadLevel("SelectLevelMenu");
		}
	}
}

using UnityEngine;
using EscapeEngine.GameLogic;

namespace EscapeEngine.UILogic
{	
	public class StartMenuController : MonoBehaviour
	{
		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start()
		{
			//game isnot running at the moment
			PackConfigManager.Instance.ActualPackIndex = -1;
			PackConfigManager.Instance.ActualLevelIndex = -1;
			GameManager.Instance.SwitchToGameTransitionState(GameTransitionState.MainMenu);
			
			// Reset so a Bonus screen opened from here returns to the start menu.
			GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "StartMenu";
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				//escape means quit the game
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					// On Android, back on the start screen exits the app.
					Application.Quit();
				}
			}
		}
		
		/// <summary>
		/// Raises the play button click event.
		/// </summary>
		public void OnPlayButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			//select the last opened pack
			for (int i=PackConfigManager.Instance.GetPacksCount()-1; i>=0; i--)
			{
				if (PackConfigManager.Instance.GetPackByIndex(i).IsPackOpen)
				{
					PackConfigManager.Instance.ActualPackIndex = i;
					break;
				}
			}
			
			Application.LoadLevel("SelectLevelMenu");
		}

		/// <summary>
		/// Raises the bonus button click event.
		/// </summary>
		public void OnBonusButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "StartMenu";
			
			Application.LoadLevel("BonusMenu");
		}

		/// <summary>
		/// Raises the more games button click event.
		/// </summary>
		public void OnMoreGamesButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			GameManager.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid] = "StartMenu";
			
			Application.LoadLevel("MoreGamesMenu");
		}

		/// <summary>
		/// Raises the options button click event.
		/// </summary>
		public void OnOptionsButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			Application.LoadLevel("OptionsMenu"); 
		}
	}
}

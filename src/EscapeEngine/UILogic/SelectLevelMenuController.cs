using UnityEngine;
using EscapeEngine.GameLogic;

namespace EscapeEngine.UILogic
{	
	/// <summary>
	/// Select level menu controller.
	/// </summary>
	public class SelectLevelMenuController : MonoBehaviour
	{
		/// <summary>
		/// The level user interface controller.
		/// </summary>
		public SelectLevelPrefabsController levelUIController;
		
		/// <summary>
		/// The left button.
		/// </summary>
		public GameObject leftButton;
		
		/// <summary>
		/// The right button.
		/// </summary>
		public GameObject rightButton;
		
		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start ()
		{
			// Called directly so the prefab controller has set StartPrefabIndex before
			// CheckButtons reads it.
			levelUIController.Start();
			CheckButtons();
			
			// Opening level selection makes the Bonus screen return to the start menu unless the
			// Bonus button here overwrites it.
			GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "StartMenu";
		}

		/// <summary>
		/// Checks the buttons in accordance with levels count and start prefab index.
		/// </summary>
		private void CheckButtons()
		{
			//activating left button if it's necessary to
			if (levelUIController.StartPrefabIndex == 0)
			{
				// At index 0 there is nothing to the left, so the button is hidden.
				leftButton.SetActive(false);
			}
			else
			{
				leftButton.SetActive(true);
			}
			
			//activating right button if it's necessary to
			if (levelUIController.StartPrefabIndex >= PackConfigManager.Instance.GetFullLevelList().Count - 3)
			{
				rightButton.SetActive(false);
			}
			else
			{
				rightButton.SetActive(true);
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
					OnBackButtonClick();
				}
			}
		}

		/// <summary>
		/// Raises the back button click event.
		/// </summary>
		public void OnBackButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			Application.LoadLevel("StartMenu");
		}
		
		/// <summary>
		/// Raises the bonus menu click event.
		/// </summary>
		public void OnBonusMenuClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			// Overrides the start-menu default set in Start so Bonus returns here.
			GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "SelectLevelMenu";
			
			Application.LoadLevel("BonusMenu");
		}
		
		/// <summary>
		/// Raises the more games button click event.
		/// </summary>
		public void OnMoreGamesButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			
			GameManager.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid] = "SelectLevelMenu";
			
			Application.LoadLevel("MoreGamesMenu");
		}
		
		/// <summary>
		/// Raises the left button click event.
		/// </summary>
		public void OnLeftButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			if (levelUIController != null)
			{
				// The new index is passed without range checks; the buttons are refreshed right
				// after so they match the new position.
				levelUIController.MovePrefabsToSide(levelUIController.StartPrefabIndex - 1, false);
				CheckButtons();
			}
		}
		
		/// <summary>
		/// Raises the right button click event.
		/// </summary>
		public void OnRightButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			if (levelUIController != null)
			{
				levelUIController.MovePrefabsToSide(levelUIController.StartPrefabIndex + 1, true);
				CheckButtons();
			}
		}
		
		/// <summary>
		/// Raises the facebook button click event.
		/// </summary>
		public void OnFacebookButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
		}
	}
}

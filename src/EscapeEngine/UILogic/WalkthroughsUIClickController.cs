/*
 * Handles a click on a walkthrough entry: it plays a tap sound, then reads the state of the
 * WalkthroughsUIController on the same object. The Free state leads to BonusMenu, while any state
 * other than Close stores the index as the current video and asks GameManager to check
 * connectivity, which calls back IsInternetAction or NotInternetAction. Each branch uses the
 * GameMenuController transition when one exists, otherwise it loads a scene by name.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
	public class WalkthroughsUIClickController : MonoBehaviour {
	    [SerializeField]
	    AlertUIController alert;
		
		/// <summary>
		/// Stays -1 until a caller sets CurrentLevelIndex, and OnClick passes it on without any
		/// range check.
		/// </summary>
		int index = -1;
		public int CurrentLevelIndex{
			get{
				return index;
			}
			set{
				index = value;
			}
		}
		
		void OnClick()
		{		
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
			{
				if (gameObject.GetComponent<WalkthroughsUIController>().GetWalkthroughsState() == UIWalkthroughsState.walkthroughs_Free)
				{
					MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition("BonusMenu");
				}
				else if (gameObject.GetComponent<WalkthroughsUIController>().GetWalkthroughsState() != UIWalkthroughsState.walkthroughs_Close)
				{
					// Stored before the connectivity check so the index is already set whichever
					// callback runs.
					MonoSingleton<GameManager>.Instance.CurrentVideoIndex = index;
					
					MonoSingleton<GameManager>.Instance.IsInternetAvailable(IsInternetAction, NotInternetAction);
				}
			}
			else
			{
				if (gameObject.GetComponent<WalkthroughsUIController>().GetWalkthroughsState() == UIWalkthroughsState.walkthroughs_Free)
				{
					Application.LoadLevel("BonusMenu");
				}
				else if (gameObject.GetComponent<WalkthroughsUIController>().GetWalkthroughsState() != UIWalkthroughsState.walkthroughs_Close)
				{
					MonoSingleton<GameManager>.Instance.CurrentVideoIndex = index;
						
					MonoSingleton<GameManager>.Instance.IsInternetAvailable(IsInternetAction, NotInternetAction);
				}
			}
		}
		
		void IsInternetAction() {
			if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
			{
				// Records WalkthroughsMenu as the return target of the video transition before
				// leaving.
				MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_WatchVideo] = "WalkthroughsMenu";
				MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition("WatchVideoMenu");
			}
			else
			{
				MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_WatchVideo] = "WalkthroughsMenu";
				Application.LoadLevel("WatchVideoMenu");
			}
		}
		
		void NotInternetAction() {
			Debug.Log("Start");
			// With no alert assigned, the failure only shows as the log line.
			if (alert != null) {
				alert.SetAlertState(UIMiniMenuState.state_InternetError);
			}
		}
	}
}

using UnityEngine;
using Boomlagoon.JSON;
using EscapeEngine.GameLogic;

namespace EscapeEngine.UILogic
{
	/// <summary>
	/// Help menu controller.
	/// </summary>
	public class HelpMenuController : MonoBehaviour
	{
		/// <summary>
		/// The alert menu.
		/// </summary>
		[SerializeField]
		private AlertUIController alert;
		
		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start ()
		{
			// Subscribes to a static event, so the matching removal in OnDestroy is needed to stop
			// a destroyed menu from being called back.
			ELVEVIO.ELVEVIO_YouTube.VideoPlaybackEvent += new ELVEVIO.ELVEVIO_VideoStoppedDel(VideoStoppedPlaying);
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
					// On Android the back key acts like the Later button.
					OnLaterButtonClick();
				}
			}
		}
		
		/// <summary>
		/// Raises the watch button click event.
		/// </summary>
		public void OnWatchButtonClick()
		{
			// The video path runs only when the connection check calls back with success;
			// otherwise the internet error alert is shown.
			GameManager.Instance.IsInternetAvailable(StartWatchVideo, NotInternet);
		}
		
		/// <summary>
		/// Starts the watch video.
		/// </summary>
		void StartWatchVideo()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			// Stores the flat index of the current pack and level so the video screen knows which
			// walkthrough to play.
			GameManager.Instance.CurrentVideoIndex = PackConfigManager.Instance.GetFullIndex(PackConfigManager.Instance.ActualPackIndex, PackConfigManager.Instance.ActualLevelIndex);
				
			// transition to game video menu
			if (GameManager.Instance.GameMenuController != null)
			{
				// Set before the transition so the video screen can return to Help.
				GameManager.Instance.lastTransition[TransitionMenuType.transition_WatchVideo] = "HelpMenu";
				GameManager.Instance.GameMenuController.MakeTransition("WatchVideoMenu");
			}
			else
			{
				GameManager.Instance.lastTransition[TransitionMenuType.transition_WatchVideo] = "HelpMenu";
				Application.LoadLevel("WatchVideoMenu");
			}
		}
		
		void NotInternet()
		{
			// With no alert assigned, a missing connection gives no feedback at all.
			if (alert != null)
			{
				alert.SetAlertState(UIMiniMenuState.state_InternetError);
			}
		}
		
		/// <summary>
		/// Raises the later button click event.
		/// </summary>
		public void OnLaterButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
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
		/// Watches the video.
		/// </summary>
		void WatchVideo()
		{
			GameManager.Instance.PlayVideoWithParameters(0, true, true);
		}

		/// <summary>
		/// Only logs; the stop result is not used.
		/// </summary>
		void VideoStoppedPlaying(JSONObject result)
		{
			Debug.Log("Video is stopped");
		}

		void OnDestroy()
		{
			ELVEVIO.ELVEVIO_YouTube.VideoPlaybackEvent -= new ELVEVIO.ELVEVIO_VideoStoppedDel(VideoStoppedPlaying);
		} 
	}
}

/*
 * Runs the watch-walkthrough screen as a small state machine held in currentState. On enable it
 * mutes music if it was playing, then either opens the walkthrough at once for ad-free players or
 * first shows a video ad, falling back to an interstitial. The end of an ad leads to
 * ShowWalkthroughVideo, which moves to the showWalkthrough state and opens the video link outside
 * the app. When the app resumes or regains focus in that state, or the video plugin reports a
 * stop, ReturnToLastMenu restores music and goes back to the screen recorded for this transition.
 * Handlers added in Awake are removed in OnDestroy.
 */
using UnityEngine;

using ELVEVIO;
using Boomlagoon.JSON;

namespace EscapeEngine.UILogic
{
    public class WatchVideoController : MonoBehaviour
    {
        private VideoProcessState currentState;
        private bool cantLoadYouTube = false;
        [SerializeField]
        private VideoAdController videoController;

        public bool isPurchased;

        private bool muteMusic;

        private bool youtubeIsPlayingNow = false;

        private AudioManager audioManager;

        private bool isSDKVesrionAvailable;

		private bool needResumeAction;
        private bool wasReturnTransition;

        private bool isVideoShowing;

        private bool isMusicOn;

		void Awake()
		{
            // The flag is set to false here and is not set anywhere else in this class, so the
            // YouTube Init call is skipped and ShowWalkthroughVideo takes the OpenURL branch.
            isSDKVesrionAvailable = false;
            audioManager = MonoSingleton<GameManager>.Instance.AudioManager;
            if (isSDKVesrionAvailable)
            {
                ELVEVIO_YouTube.Init(SettingsSystem.ApplicationSettings.Get<YouTubeSettings>().YouTubePublicKey);					// Google Public key
            }
			// OnDestroy removes this handler using a new delegate to the same method, which C#
			// delegate equality matches to the one added here.
			ELVEVIO_YouTube.VideoPlaybackEvent += new ELVEVIO_VideoStoppedDel(OnWalkthroughVideoStop);
            // Ad-free players return before any ad handler is attached; removing a handler that
            // was never added has no effect on a standard C# event, so OnDestroy can remove all of
            // them.
            isPurchased = !MonoSingleton<GameManager>.Instance.bIsAdsEnabled;
            if (isPurchased)
            {
                return;
            }
            // Every way an ad can end (closed, dismissed, clicked, failed) leads to StopShowAd,
            // which opens the walkthrough.
            // With no ad controller assigned, ShowVideoAdIfNeed falls back to the interstitial.
            if (videoController != null)
            {
                videoController.Init();
                videoController.OnAdUnavailableEvent += OnVideoAdUnavailable; 
                videoController.OnAdClosedEvent += StopShowAd;
            }

            MoPubController.OnInterstitialDismissedEvent += StopShowAd;
            MoPubController.OnInterstitialClickedEvent += StopShowAd;
            MoPubController.OnInterstitialFailedEvent += StopShowAd;
		}
        void OnDestroy()
        {
            // Music is unmuted only if this screen muted it, so a player who had music off keeps
            // it off.
            if (isMusicOn)
            {
                if (MonoSingleton<GameManager>.Instance.AudioManager.MuteMusic)
                {
                    MonoSingleton<GameManager>.Instance.AudioManager.MuteMusic = false;
                }
            }
			ELVEVIO_YouTube.VideoPlaybackEvent -= new ELVEVIO_VideoStoppedDel(OnWalkthroughVideoStop);
            if (videoController != null)
            {
                videoController.OnAdUnavailableEvent -= OnVideoAdUnavailable; 
                videoController.OnAdClosedEvent -= StopShowAd;
                videoController.Clean();
            }
            MoPubController.OnInterstitialDismissedEvent -= StopShowAd;
            MoPubController.OnInterstitialClickedEvent -= StopShowAd;
            MoPubController.OnInterstitialFailedEvent -= StopShowAd;
        }

        void OnApplicationPause(bool isPause)
        {
            PauseAction(isPause);

        }
        /// <summary>
        /// Losing focus counts as a pause and regaining it as a resume; the first resume resets
        /// currentState, so a second resume callback does not navigate again.
        /// </summary>
        void OnApplicationFocus(bool isFocus)
        {
            PauseAction(!isFocus);
        }

        void PauseAction(bool isPause)
        {
            Debug.Log("Pause action");
            if (isPause)
            {
                needResumeAction = true;
            }
            // Coming back to the app while the walkthrough was opened outside it is treated as the
            // end of viewing.
            if (!isPause && currentState == VideoProcessState.showWalkthrough)
            {
                Debug.Log("OnApplicationPause isPause = " + isPause + " isVideoShowing = " + isVideoShowing);
                currentState = VideoProcessState.videoDefault;
				ReturnToLastMenu();
            }
        }

        void OnEnable()
        {
            isPurchased = !MonoSingleton<GameManager>.Instance.bIsAdsEnabled;
            Debug.Log("Enable");
            // Only a fresh visit starts the flow, so re-enabling the object during an ad or a
            // walkthrough restarts nothing.
            if (currentState == VideoProcessState.videoDefault)
            {
                // isMusicOn records whether music was audible before this screen, so
                // ReturnToLastMenu and OnDestroy undo only the mute this screen applied.
                isMusicOn = !MonoSingleton<GameManager>.Instance.AudioManager.MuteMusic;
                if (isMusicOn)
                {
                    MonoSingleton<GameManager>.Instance.AudioManager.MuteMusic = true;
                }
                if (isPurchased)
                {
                    ShowWalkthroughVideo(MonoSingleton<GameManager>.Instance.CurrentVideoIndex);
                    return;
                }
                Debug.Log("Start video AD");
				needResumeAction = false;
                ShowVideoAdIfNeed();
            }
            wasReturnTransition = false;
        }

        private void ShowVideoAdIfNeed()
        {
            if (isPurchased)
            {
                ShowWalkthroughVideo(MonoSingleton<GameManager>.Instance.CurrentVideoIndex);
                return;
            }
            if (videoController != null)
            {
                Debug.Log("Start play video ad video");
                currentState = VideoProcessState.showVideoAd;
                videoController.PlayVideoAd();
            }
            else
            {
                Debug.Log("Try show mopub, because videoController = null");
                currentState = VideoProcessState.showMopub;
                MoPubController.ShowInterstitialAd();
            }
        }
        /// <summary>
        /// When the video ad cannot play, the interstitial is shown instead, rather than skipping
        /// straight to the walkthrough.
        /// </summary>
        private void OnVideoAdUnavailable()
        {
            if (isPurchased)
            {
                ShowWalkthroughVideo(MonoSingleton<GameManager>.Instance.CurrentVideoIndex);
                return;
            }
            Debug.Log("Vungle video unavailable");
            currentState = VideoProcessState.showMopub;
            MoPubController.ShowInterstitialAd();
        }
        public void StopShowAd()
        {
            Debug.Log("Stop ad");
            ShowWalkthroughVideo(MonoSingleton<GameManager>.Instance.CurrentVideoIndex);
        }
        private void ShowWalkthroughVideo(int levelVideoIndex)
        {
            Debug.Log("Show walkthrough video");
            currentState = VideoProcessState.showWalkthrough;
            if (isSDKVesrionAvailable)
            {
                MonoSingleton<GameManager>.Instance.PlayVideoWithParameters(levelVideoIndex, true, true);
            }
            else
            {
                WalkthroughLinks walkthroughLinks = SettingsSystem.ApplicationSettings.Get<WalkthroughLinks>();
                youtubeIsPlayingNow = true;
                // The URL is the prefix followed by the link at the current video index; since
                // currentState is already showWalkthrough, the next resume returns to the previous
                // menu.
                Application.OpenURL(GameConstants.kYouTubePrefix + walkthroughLinks.Links[levelVideoIndex]); 
            }         
        }

        /// <summary>
        /// A stop report from the video plugin ends the walkthrough the same way a resume does.
        /// </summary>
        private void OnWalkthroughVideoStop(JSONObject result)
        {
            Debug.Log("Stop walk video");
            youtubeIsPlayingNow = false;
            currentState = VideoProcessState.videoDefault;
            ReturnToLastMenu();
        }
        /// <summary>
        /// Resets currentState before navigating, so a later resume callback cannot trigger a
        /// second return; the destination is the transition_WatchVideo entry in lastTransition.
        /// </summary>
        public void ReturnToLastMenu()
		{
            Debug.Log("Return to last menu");
            needResumeAction = false;
            if (isMusicOn)
            {
                if (MonoSingleton<GameManager>.Instance.AudioManager.MuteMusic)
                {
                    MonoSingleton<GameManager>.Instance.AudioManager.MuteMusic = false;
                }
            }
            currentState = VideoProcessState.videoDefault;
            if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition(MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_WatchVideo]);
            }
            else
            {
                Application.LoadLevel(MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_WatchVideo]);
            }
        }
        void Update()
        {
            // The Escape key leaves this screen on any platform, once per press.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Debug.Log("Back button");
                ReturnToLastMenu();
            }
        }
    }

}

/*
 * Builds the walkthrough carousel by hand: four cards, each carrying a button, a card controller
 * and a click controller, with the fourth card as the carousel's spare. The Watch screen's
 * components are wired while its object is inactive, and the object is then activated inside a log
 * capture, so that screen's start-up output is what the tests inspect. The tests cover arrow
 * navigation and tapping a card. They also check that the ad request is logged before the link
 * opens and that music is muted while away. A pause, resume and focus must return to the menu with
 * one load and unmute the music. The last tests cover the ads-off path from Help, a Watch screen
 * with no ad controller, and the offline error alert.
 */
using EscapeEngine;
using EscapeEngine.UILogic;
using UnityEngine;
using Xunit;

/// <summary>
/// The walkthrough cards and Help's Watch: connection check, the ad unless ads are off, the link, the return.
/// </summary>
public class WalkthroughTests : GameTest
{
	/// <summary>
	/// Set by OpenMenu so that the tests can read its arrow buttons afterwards.
	/// </summary>
	WalkthroughsMenuController menu;

	// The WalkthroughsMenu scene: three cards and the spare of the carousel, without animation.
	GameObject[] OpenMenu(AlertUIController alert)
	{
		GameObject[] cards = new GameObject[4];
		for (int i = 0; i < cards.Length; i++)
		{
			// The card fields are private, so Set assigns them by name through reflection.
			cards[i] = new GameObject("Card" + i, typeof(UIButton), typeof(WalkthroughsUIController), typeof(WalkthroughsUIClickController));
			WalkthroughsUIController card = cards[i].GetComponent<WalkthroughsUIController>();
			Set(card, "levelImage", Make<UISprite>());
			Set(card, "caption", Make<UILabel>());
			Set(cards[i].GetComponent<WalkthroughsUIClickController>(), "alert", alert);
		}
		WalkthroughsPrefabsController carousel = Make<WalkthroughsPrefabsController>();
		// cards[..3] takes indices 0 to 2 as the level list, and index 3 becomes the spare.
		Set(carousel, "prefabLevelList", cards[..3]);
		Set(carousel, "additionalLevelPrefab", cards[3]);
		menu = Make<WalkthroughsMenuController>();
		menu.walkUIController = carousel;
		menu.leftButton = new GameObject("Left");
		menu.rightButton = new GameObject("Right");
		UnityHost.RunFrames(1);
		return cards;
	}

	// The WatchVideoMenu scene, opened by the host after the load.
	static string OpenWatchVideo()
	{
		UnityHost.RunFrames(1);
		GameObject screen = new GameObject("WatchVideo");
		// Unity runs a component's start-up on an inactive object only once the object becomes
		// active. That lets the video controller be wired first, and the activation's output is
		// then caught in the returned log.
		screen.SetActive(false);
		Set(screen.AddComponent<WatchVideoController>(), "videoController", screen.AddComponent<VideoAdController>());
		return CaptureLog(() => screen.SetActive(true));
	}

	[Fact]
	public void CardPlaysTheAdThenOpensTheWalkthroughThenReturns()
	{
		GameObject[] cards = OpenMenu(null);
		Assert.False(menu.leftButton.activeSelf);
		Assert.True(menu.rightButton.activeSelf);
		menu.OnRightButtonClick();
		Assert.True(menu.leftButton.activeSelf);
		// One click right moves the first card's index from 0 to 1. The click left then brings
		// that card back to the open state.
		Assert.Equal(1, cards[0].GetComponent<WalkthroughsUIClickController>().CurrentLevelIndex);
		menu.OnLeftButtonClick();
		Assert.Equal(UIWalkthroughsState.walkthroughs_Open, cards[0].GetComponent<WalkthroughsUIController>().GetWalkthroughsState());

		// Only the open first card loads a scene; the tap on the second card leaves
		// loadedLevelName null.
		UnityHost.Tap(cards[1]);
		Assert.Null(Application.loadedLevelName);
		UnityHost.Tap(cards[0]);
		Assert.Equal("WatchVideoMenu", Application.loadedLevelName);

		string log = OpenWatchVideo();
		int ad = log.IndexOf("MoPub requestInterstitalAd");
		// The range from 0 to the link's index proves both that the ad request was logged, since
		// the index is not -1, and that it came before the link was opened.
		Assert.InRange(ad, 0, log.IndexOf("OpenURL: http://youtu.be/walkthrough_level_1"));
		Assert.True(GameManager.Instance.AudioManager.MuteMusic);

		// Counts level loads during the pause, resume and focus sequence. Exactly one load, back
		// to the menu, is expected.
		int loads = 0;
		System.Action<string> count = name => loads++;
		UnityHost.LevelRequested += count;
		try
		{
			UnityHost.SendApplicationPause(true);
			UnityHost.SendApplicationPause(false);
			UnityHost.SendApplicationFocus(true);
		}
		finally
		{
			UnityHost.LevelRequested -= count;
		}
		Assert.Equal(1, loads);
		Assert.Equal("WalkthroughsMenu", Application.loadedLevelName);
		Assert.False(GameManager.Instance.AudioManager.MuteMusic);
	}

	[Fact]
	public void HelpWatchWithAdsOffOpensTheLevelsLinkAtOnceAndBackReturnsToHelp()
	{
		GameManager.Instance.bIsAdsEnabled = false;
		PackConfigManager.Instance.ActualPackIndex = 0;
		// Pack 0 with zero-based level index 4 makes the opened link name level 5.
		PackConfigManager.Instance.ActualLevelIndex = 4;
		Make<HelpMenuController>().OnWatchButtonClick();
		Assert.Equal("WatchVideoMenu", Application.loadedLevelName);

		string log = OpenWatchVideo();
		Assert.DoesNotContain("AdColony", log);
		Assert.DoesNotContain("MoPub request", log);
		Assert.Contains("OpenURL: http://youtu.be/walkthrough_level_5", log);
		// Escape needs one frame to be handled before the scene changes back to HelpMenu.
		UnityHost.PressKey(KeyCode.Escape);
		UnityHost.RunFrames(1);
		Assert.Equal("HelpMenu", Application.loadedLevelName);
	}

	[Fact]
	public void WithNoAdControllerTheInterstitialIsShownInstead()
	{
		UnityHost.RunFrames(1);
		// The controller is created and destroyed at once with no video controller wired in. The
		// log must show the interstitial request and no error.
		string log = CaptureLog(() => Object.Destroy(new GameObject("WatchVideo", typeof(WatchVideoController))));
		Assert.Contains("MoPub requestInterstitalAd", log);
		Assert.DoesNotContain("LogError", log);
	}

	[Fact]
	public void OfflineCardAndHelpShowTheInternetError()
	{
		// Offline, a card tap shows the localized no-internet caption, and tapping the alert
		// dismisses it. Help's Watch then shows the alert again and loads no scene.
		Application.internetReachability = NetworkReachability.NotReachable;
		AlertUIController alert = PurchaseTests.NewAlert();
		UnityHost.Tap(OpenMenu(alert)[0]);
		Assert.Equal(Localization.Get("internet_is_not_available"), PurchaseTests.Caption(alert));
		UnityHost.Tap(alert.gameObject);

		HelpMenuController help = Make<HelpMenuController>();
		Set(help, "alert", alert);
		help.OnWatchButtonClick();
		Assert.True(alert.gameObject.activeSelf);
		Assert.Null(Application.loadedLevelName);
	}
}

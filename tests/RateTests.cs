/*
 * Tests the rate prompt. It checks whether the prompt is due when a level's gameplay panel starts,
 * and that rating opens the configured URL and stops later prompts. It also checks that rating
 * offline only shows the internet alert, and where skipping from the rate menu leads. PromptDueAt
 * sets the current level, starts the panel for one frame and reads GameManager.NeedRate.
 */
using EscapeEngine;
using EscapeEngine.UILogic;
using UnityEngine;
using Xunit;

public class RateTests : LevelSceneTest
{
	/// <summary>A level's gameplay panel starts: is the rate prompt due?</summary>
	static bool PromptDueAt(int fullIndex)
	{
		SetActualLevel(fullIndex);
		Make<UIGamePlayPanelControllerWithRate>();
		UnityHost.RunFrames(1);
		return GameManager.Instance.NeedRate;
	}

	static void Online(bool online)
	{
		Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		// Update is called directly, so the new reachability is seen without waiting for a frame.
		ReachabilityManager.Instance.Update();
	}

	[Fact]
	public void RatingOpensTheRatePageAndNoPromptFollows()
	{
		// Indexes count from zero, so 3 is the fourth level, where the first prompt is due.
		Assert.True(PromptDueAt(3));
		Online(true);
		Make<RateMenuController>().OnRateButtonClick();
		Assert.Equal(SettingsSystem.ApplicationSettings.Get<RateMeSettings>().URL, Application.lastOpenedURL);
		Assert.False(PromptDueAt(7));
	}

	[Fact]
	public void PromptIsDueAtTheFourthAndEighthLevelsOnceEach()
	{
		Assert.False(PromptDueAt(2));
		Assert.True(PromptDueAt(3));
		Assert.False(PromptDueAt(4));
		// Once shown at a level, the prompt is not due there again.
		Assert.False(PromptDueAt(3));
		UnityHost.Reset();   // the game restarts: the rated level is kept
		Assert.False(PromptDueAt(3));
		// After the restart, the eighth level still prompts once.
		Assert.True(PromptDueAt(7));
		Assert.False(PromptDueAt(7));
		Assert.False(PromptDueAt(3));
	}

	[Fact]
	public void OfflineRateShowsTheInternetAlertAndOpensNothing()
	{
		GameObject root = new GameObject("UI Root");
		new GameObject("Camera").transform.parent = root.transform;
		AlertUIController alert = Make<AlertUIController>();
		foreach (string field in new[] { "resultCaption", "text" })
			Set(alert, field, Make<UILabel>());
		Set(alert, "background", Make<UISprite>());
		RateMenuController rate = Make<RateMenuController>();
		Set(rate, "alert", alert);

		Online(false);
		rate.OnRateButtonClick();
		// Offline, no URL is opened and WasRate stays false.
		Assert.Null(Application.lastOpenedURL);
		Assert.False(UIGamePlayPanelControllerWithRate.WasRate);
		Assert.Equal(Localization.Get("internet_is_not_available"), ((UILabel)Get(alert, "resultCaption")).text);
		Assert.True(alert.gameObject.activeSelf);
		UnityHost.Tap(alert.gameObject);
		Assert.False(alert.gameObject.activeSelf);
	}

	// Skip (here the Android back key) closes the menu, goes to the stored panel, or out of a level
	// loads the stored scene.
	[Theory]
	[InlineData("CloseAndContinueGame", true, "", null)]
	[InlineData("MoreGamesMenu", true, "MoreGamesMenu,Background", null)]
	[InlineData("MoreGamesMenu", false, "", "MoreGamesMenu")]
	public void SkipReturnsWhereTheRateMenuWasOpenedFrom(string from, bool inLevel, string shown, string scene)
	{
		// In a level, the rate menu is opened inside the level's menu; otherwise it stands alone
		// as a scene.
		if (inLevel)
			InLevelMenu().OpenMenu("RateMenu");
		Make<RateMenuController>();
		GameManager.Instance.lastTransition[TransitionMenuType.transition_Rate] = from;

		UnityHost.PressKey(KeyCode.Escape);
		UnityHost.RunFrames(1);
		Assert.Equal(shown, Shown());
		// Requested holds the scenes asked to load: only outside a level does skip load the stored
		// scene.
		Assert.Equal(scene == null ? new string[0] : new[] { scene }, Requested);
	}
}

/*
 * Drives the start menu controller after the initializer has set up the game. Scene subscribes to
 * level requests, creates the initializer and the menu, and runs one frame, so requested then
 * holds the name of the last level load. Dispose unsubscribes before the base teardown. The tests
 * cover Play, the other buttons called by name, and Escape on each platform.
 */
using EscapeEngine;
using EscapeEngine.UILogic;
using UnityEngine;
using Xunit;

/// <summary>The start menu's buttons and Android back.</summary>
public class StartMenuTests : GameTest
{
	/// <summary>
	/// Stays null until a level load is requested through the host.
	/// </summary>
	string requested;

	StartMenuController Scene()
	{
		// The subscription comes before the initializer is made, so loads it requests are recorded
		// too.
		UnityHost.LevelRequested += OnLevel;
		Make<StartGameInitializerObject>();
		StartMenuController menu = Make<StartMenuController>();
		UnityHost.RunFrames(1);
		return menu;
	}

	void OnLevel(string name) { requested = name; }

	public override void Dispose()
	{
		// LevelRequested is a static event, so without removal this instance would keep receiving
		// loads from later tests.
		UnityHost.LevelRequested -= OnLevel;
		base.Dispose();
	}

	[Fact]
	public void PlayPicksTheLastOpenPackAndLoadsLevelSelection()
	{
		StartMenuController menu = Scene();
		Assert.Equal(GameTransitionState.MainMenu, GameManager.Instance.CurrentTransitionState);
		// -1 means no pack is chosen yet; once pack 1 is opened, Play selects index 1.
		Assert.Equal(-1, PackConfigManager.Instance.ActualPackIndex);
		PackConfigManager.Instance.GetPackByIndex(1).IsPackOpen = true;
		menu.OnPlayButtonClick();
		Assert.Equal("SelectLevelMenu", requested);
		Assert.Equal(1, PackConfigManager.Instance.ActualPackIndex);
	}

	[Theory]
	[InlineData("OnBonusButtonClick", "BonusMenu", TransitionMenuType.transition_Bonus)]
	[InlineData("OnMoreGamesButtonClick", "MoreGamesMenu", TransitionMenuType.transition_MoreGamesAndroid)]
	[InlineData("OnOptionsButtonClick", "OptionsMenu", null)]
	public void MenuButtonsLoadTheirSceneAndComeBackHere(string button, string scene, TransitionMenuType? back)
	{
		StartMenuController menu = Scene();
		GameManager gm = GameManager.Instance;
		// Both return entries are preset to OptionsMenu, so the assertion can tell that the button
		// reset its own entry to StartMenu. Options has no entry, so its back value is null.
		foreach (TransitionMenuType t in new[] { TransitionMenuType.transition_Bonus, TransitionMenuType.transition_MoreGamesAndroid })
			gm.lastTransition[t] = "OptionsMenu";
		// Calls the handler named in the inline data by reflection, so a renamed handler fails
		// here at run time.
		typeof(StartMenuController).GetMethod(button).Invoke(menu, null);
		Assert.Equal(scene, Application.loadedLevelName);
		if (back != null)
			Assert.Equal("StartMenu", gm.lastTransition[back.Value]);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, true)]
	[InlineData(RuntimePlatform.IPhonePlayer, false)]
	public void BackKeyQuitsOnlyOnAndroid(RuntimePlatform platform, bool quits)
	{
		Scene();
		try
		{
			Application.platform = platform;
			UnityHost.PressKey(KeyCode.Escape);
			string log = CaptureLog(() => UnityHost.RunFrames(1));
			Assert.Equal(quits, log.Contains("Application.Quit"));
		}
		finally
		{
			// The platform is global, so it is set back to Android even when an assertion throws.
			Application.platform = RuntimePlatform.Android;
		}
	}
}

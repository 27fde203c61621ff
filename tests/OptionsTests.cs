/*
 * Exercises the main and in-game options menus. The mute toggles update the caption labels, the
 * saved UserPrefs and the background music. The menu buttons load their scenes and record the
 * options menu as the place each transition returns to. Caption wires a label's caption controller
 * to a menu, and Music finds the AudioSource behind the audio manager's background sound.
 */
using EscapeEngine;
using EscapeEngine.UILogic;
using SettingsSystem;
using UnityEngine;
using Xunit;

/// <summary>The options menus mute music and effects, their captions follow, and their buttons lead on.</summary>
public class OptionsTests : GameTest
{
	static UILabel Caption<T>(Component menu) where T : Component
	{
		// The object is made inactive before the controller is added, so its menu field is set
		// before the controller wakes up; activation then starts it with the menu in place.
		GameObject go = new GameObject(typeof(T).Name, typeof(UILabel));
		go.SetActive(false);
		Set(go.AddComponent<T>(), "optMenuController", menu);
		go.SetActive(true);
		return go.GetComponent<UILabel>();
	}

	static AudioSource Music()
	{
		return ((Component)Get(GameManager.Instance.AudioManager, "_backgroundSound")).GetComponent<AudioSource>();
	}

	[Fact]
	public void MutingInTheOptionsMenuChangesCaptionsMusicAndPrefs()
	{
		// Starting the game this way is what gets the background music playing before the first
		// mute.
		Make<StartGameInitializerObject>();
		OptionsMenuController menu = Make<OptionsMenuController>();
		UILabel music = Caption<OptionsMenuMusicLabelController>(menu);
		UILabel sound = Caption<OptionsMenuSoundLabelController>(menu);
		UnityHost.RunFrames(1);
		Assert.Equal(("Music: On", "Sound FX: On"), (music.text, sound.text));
		Assert.True(Music().isPlaying);

		menu.OnMuteMusicButtonClick();
		Assert.Equal(("Music: Off", "Sound FX: On"), (music.text, sound.text));
		Assert.True(UserSettings.Get<UserPrefs>().MuteMusic);
		Assert.False(UserSettings.Get<UserPrefs>().MuteSFX);
		// isPlaying is checked only after RunFrames(3, 1f), which gives the mute time to take
		// effect.
		UnityHost.RunFrames(3, 1f);
		Assert.False(Music().isPlaying);

		menu.OnMuteSFXButtonClick();
		Assert.Equal(("Music: Off", "Sound FX: Off"), (music.text, sound.text));
		Assert.True(UserSettings.Get<UserPrefs>().MuteSFX);

		menu.OnMuteMusicButtonClick();
		Assert.Equal("Music: On", music.text);
		Assert.False(UserSettings.Get<UserPrefs>().MuteMusic);
		// Unmuting restarts the music at once, without running any frame.
		Assert.True(Music().isPlaying);

		// Escape from the main options menu loads StartMenu.
		UnityHost.PressKey(KeyCode.Escape);
		UnityHost.RunFrames(1);
		Assert.Equal("StartMenu", Application.loadedLevelName);
	}

	[Fact]
	public void InGameCaptionsStartFromSavedPrefsAndFollowToggles()
	{
		// The prefs are saved before the menu exists, so its captions start from the muted music.
		UserPrefs prefs = UserSettings.Get<UserPrefs>();
		prefs.MuteMusic = true;
		UserSettings.Set(prefs);
		GameplayOptionsMenuController menu = Make<GameplayOptionsMenuController>();
		UILabel music = Caption<GameplayMusicLabelController>(menu);
		UILabel sound = Caption<GameplaySoundLabelController>(menu);
		UnityHost.RunFrames(1);
		Assert.Equal(("Music: Off", "Sound FX: On"), (music.text, sound.text));

		menu.OnSoundButtonClick();
		menu.OnMusicButtonClick();
		Assert.Equal(("Music: On", "Sound FX: Off"), (music.text, sound.text));
		prefs = UserSettings.Get<UserPrefs>();
		Assert.Equal((false, true), (prefs.MuteMusic, prefs.MuteSFX));

		// Once the label is destroyed, the toggle no longer updates it, so its text keeps the
		// caption from before the click.
		Object.Destroy(music.gameObject);
		menu.OnMusicButtonClick();
		Assert.Equal("Music: On", music.text);
	}

	[Theory]
	[InlineData("OnBonusButtonClick", "BonusMenu", TransitionMenuType.transition_Bonus)]
	[InlineData("OnMoreGamesButtonClick", "MoreGamesMenu", TransitionMenuType.transition_MoreGamesAndroid)]
	[InlineData("OnHowToPlayButtonClick", "HowToPlayMenu", TransitionMenuType.transition_HowToPlay)]
	[InlineData("OnRateButtonClick", "RateMenu", TransitionMenuType.transition_Rate)]
	[InlineData("OnWalkthroughsButtonClick", "WalkthroughsMenu", TransitionMenuType.transition_Walkthroughs)]
	public void OptionsMenuButtonsLoadTheirSceneAndComeBackHere(string button, string scene, TransitionMenuType back)
	{
		OptionsMenuController menu = Make<OptionsMenuController>();
		// Each button is invoked by name, so one body covers all five.
		typeof(OptionsMenuController).GetMethod(button).Invoke(menu, null);
		Assert.Equal(scene, Application.loadedLevelName);
		// lastTransition maps each transition to the scene that leads back to this menu.
		Assert.Equal("OptionsMenu", GameManager.Instance.lastTransition[back]);
	}

	[Fact]
	public void InGameOptionsSwitchPanelsInALevelAndLoadScenesOutsideIt()
	{
		GameManager gm = GameManager.Instance;
		GameplayOptionsMenuController options = Make<GameplayOptionsMenuController>();
		// Outside a level, the in-game options menu loads HowToPlayMenu as a scene.
		options.OnHowToPlayButtonClick();
		Assert.Equal("HowToPlayMenu", Application.loadedLevelName);
		Assert.Equal("GameplayOptionsMenu", gm.lastTransition[TransitionMenuType.transition_HowToPlay]);
		UnityHost.RunFrames(1);

		// The level's menu is made inactive and every panel field is filled before activation, so
		// the controller starts with all panels set.
		GameObject level = new GameObject("InGameMenu");
		level.SetActive(false);
		InGameMenuController inGame = level.AddComponent<InGameMenuController>();
		foreach (string panel in new[] { "backgroundPanel", "helpMenuPanel", "gameplayOptionsMenu", "bonusMenu", "howToPlayMenu",
			"walkthroughsMenu", "moreGamesMenu", "rateMenu", "blackRateMenu", "watchMenu", "lockNextLevelMenu", "winGameMenu" })
			Set(inGame, panel, new GameObject(panel, typeof(UIPanel)).GetComponent<UIPanel>());
		level.SetActive(true);
		bool Shown(string panel) => ((UIPanel)Get(inGame, panel)).gameObject.activeSelf;
		options = Make<GameplayOptionsMenuController>();
		UnityHost.RunFrames(1);
		// Just starting the in-level options menu records it as the place the Bonus transition
		// returns to.
		Assert.Equal("GameplayOptionsMenu", gm.lastTransition[TransitionMenuType.transition_Bonus]);
		// Inside a level, Walkthroughs swaps panels instead of loading a scene.
		options.OnWalkthroughsButtonClick();
		Assert.True(Shown("walkthroughsMenu"));
		Assert.False(Shown("gameplayOptionsMenu"));
		Assert.Equal("GameplayOptionsMenu", gm.lastTransition[TransitionMenuType.transition_Walkthroughs]);
		UnityHost.PressKey(KeyCode.Escape);
		UnityHost.RunFrames(1);
		Assert.False(Shown("walkthroughsMenu"));
		Assert.False(Shown("backgroundPanel"));
		// The loaded scene is still the HowToPlayMenu from before, so Escape closed the panels
		// without loading anything.
		Assert.Equal("HowToPlayMenu", Application.loadedLevelName);
	}
}

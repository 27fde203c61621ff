/*
 * Checks how the menu controllers move between in-level panels and scene loads. LevelSceneTest
 * records in Requested each scene that UnityHost is asked to load. It builds an
 * InGameMenuController whose panel fields are set while it is inactive, and Shown reports the
 * active panels by name. Tests call the controllers' button handlers directly or press Escape,
 * then compare Shown and Requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EscapeEngine;
using EscapeEngine.UILogic;
using UnityEngine;
using Xunit;

/// <summary>
/// A scene with the scenes it asks for recorded and, in a level, the in-game menu's panels.
/// </summary>
public abstract class LevelSceneTest : GameTest
{
	/// <summary>
	/// Fields and Names are parallel arrays: the panel made for Fields[i] is named Names[i], the
	/// name that Panel and Shown use.
	/// </summary>
	static readonly string[] Fields = { "helpMenuPanel", "gameplayOptionsMenu", "bonusMenu", "howToPlayMenu", "walkthroughsMenu", "moreGamesMenu", "rateMenu", "watchMenu", "lockNextLevelMenu", "winGameMenu", "backgroundPanel", "blackRateMenu" };
	static readonly string[] Names = { "HelpMenu", "GameplayOptionsMenu", "BonusMenu", "HowToPlayMenu", "WalkthroughsMenu", "MoreGamesMenu", "RateMenu", "WatchVideoMenu", "LockNextLevelMenu", "WinGameMenu", "Background", "BlackRateMenu" };
	readonly List<GameObject> panels = new List<GameObject>();
	protected readonly List<string> Requested = new List<string>();

	protected LevelSceneTest()
	{
		// Adding the list's Add method records each requested scene in order, and Dispose removes
		// the same delegate.
		UnityHost.LevelRequested += Requested.Add;
	}

	public override void Dispose()
	{
		UnityHost.LevelRequested -= Requested.Add;
		base.Dispose();
	}

	/// <summary>The level scene's InGameMenuController, its panels hidden.</summary>
	protected InGameMenuController InLevelMenu()
	{
		GameObject go = new GameObject("InGameMenu");
		go.SetActive(false);
		InGameMenuController menu = go.AddComponent<InGameMenuController>();
		for (int i = 0; i < Fields.Length; i++)
		{
			GameObject panel = new GameObject(Names[i], typeof(UIPanel));
			panel.SetActive(false);
			panels.Add(panel);
			Set(menu, Fields[i], panel.GetComponent<UIPanel>());
		}
		go.SetActive(true);
		return menu;
	}

	protected GameObject Panel(string name)
	{
		return panels.First(p => p.name == name);
	}

	/// <summary>The panels the player sees.</summary>
	protected string Shown()
	{
		return string.Join(",", panels.Where(p => p.activeSelf).Select(p => p.name));
	}

	/// <summary>Once the game is up (GameManager restores the saved level), the player picks a level.</summary>
	protected static void SetActualLevel(int fullIndex)
	{
		// Reading Instance creates GameManager first, so its restore of the saved level runs
		// before the pick below.
		_ = GameManager.Instance;
		PackConfigManager.Instance.SetActualPackByFullIndex(fullIndex);
		PackConfigManager.Instance.SetActualIndexByFull(fullIndex);
	}
}

public class InGameMenuTests : LevelSceneTest
{
	[Fact]
	public void OptionsOpenOverTheLevelAndHowToPlayReturnsToThem()
	{
		InLevelMenu();
		UIGamePlayPanelController gamePanel = Make<UIGamePlayPanelController>();
		GameplayOptionsMenuController options = Make<GameplayOptionsMenuController>();
		HowToPlayMenuController howTo = Make<HowToPlayMenuController>();

		gamePanel.OnSettingsButtonClick();
		// Options open together with Background, and Shown lists panels in field order.
		Assert.Equal("GameplayOptionsMenu,Background", Shown());
		options.OnHowToPlayButtonClick();
		Assert.Equal("HowToPlayMenu,Background", Shown());
		howTo.OnBackButtonClick();
		Assert.Equal("GameplayOptionsMenu,Background", Shown());
		options.OnButtonBackClick();
		Assert.Equal("", Shown());
		gamePanel.OnHintButtonClick();
		Assert.Equal("HelpMenu,Background", Shown());
		// Every step stayed within the level's panels, so no scene was requested.
		Assert.Empty(Requested);
	}

	// Each back button: in a level it switches to the stored panel (or closes the menu); in a menu
	// scene it loads the stored scene (or the actual level).
	[Theory]
	[InlineData(typeof(HowToPlayMenuController), "OnBackButtonClick", "HelpMenu,Background", "HelpMenu")]
	[InlineData(typeof(MoreGamesMenuController), "OnBackButtonClick", "HelpMenu,Background", "HelpMenu")]
	[InlineData(typeof(WalkthroughsMenuController), "OnBackButtonClick", "HelpMenu,Background", "HelpMenu")]
	[InlineData(typeof(BonusMenuController), "OnBackButtonClick", "HelpMenu,Background", "HelpMenu")]
	[InlineData(typeof(HelpMenuController), "OnLaterButtonClick", "", "Level5")]
	[InlineData(typeof(GameplayOptionsMenuController), "OnButtonBackClick", "", "Level5")]
	[InlineData(typeof(UIGamePlayPanelController), "OnHintButtonClick", "HelpMenu,Background", "HelpMenu")]
	public void BackButtonsFollowTheStoredTarget(Type controller, string button, string shownInLevel, string sceneFromMenu)
	{
		SetActualLevel(4);
		GameManager manager = GameManager.Instance;
		// Every transition target is set to HelpMenu, so each back button has the same stored
		// destination.
		foreach (TransitionMenuType t in manager.lastTransition.Keys.ToList())
			manager.lastTransition[t] = "HelpMenu";
		Component c = new GameObject("Menu", controller).GetComponent(controller);

		// With no in-level menu yet, the handler loads a scene: the stored HelpMenu, or Level5,
		// the scene of full index 4, for the handlers that go to the actual level.
		controller.GetMethod(button).Invoke(c, null);
		Assert.Equal(new[] { sceneFromMenu }, Requested);

		Requested.Clear();
		// Now an in-level menu exists with options open, so the same handler switches panels
		// instead. It shows HelpMenu with Background, or no panel when it closes the menu.
		InLevelMenu().OpenMenu("GameplayOptionsMenu");
		controller.GetMethod(button).Invoke(c, null);
		Assert.Equal(shownInLevel, Shown());
		Assert.Empty(Requested);
	}

	[Theory]
	[InlineData(false, "mentor_bonus_pack1_text")]
	[InlineData(true, "mentor_bonus_pack2_text")]
	public void LockNextLevelMenuNamesTheMissingPackAndBackGoesToSelection(bool pack1Open, string textKey)
	{
		if (pack1Open)
			PackConfigManager.Instance.UnlockPack(1);
		GameObject panel = new GameObject("LockNextLevelMenu");
		panel.SetActive(false);
		LockNextLevelMenuController menu = panel.AddComponent<LockNextLevelMenuController>();
		UILabel label = Make<UILabel>();
		Set(menu, "mainText", label);

		panel.SetActive(true);
		// The text key depends on whether pack 1 is unlocked: the pack1 text when it is not, the
		// pack2 text when it is. The NotEqual check makes sure the key was localized.
		Assert.Equal(Localization.Get(textKey), label.text);
		Assert.NotEqual(textKey, label.text);
		// Escape is handled on the next frame and requests SelectLevelMenu; the continue button
		// then requests BonusMenu.
		UnityHost.PressKey(KeyCode.Escape);
		UnityHost.RunFrames(1);
		Make<LockNextLevelMenuController>().OnContinueButtonClick();
		Assert.Equal(new[] { "SelectLevelMenu", "BonusMenu" }, Requested);
	}

	[Fact]
	public void WinGameMenuLeavesForMoreGamesOnAndroidBack()
	{
		Make<WinGameMenuController>();
		try
		{
			// On iPhone, Escape requests nothing; the platform is static, so it is set back to
			// Android in finally.
			Application.platform = RuntimePlatform.IPhonePlayer;
			UnityHost.PressKey(KeyCode.Escape);
			UnityHost.RunFrames(1);
			Assert.Empty(Requested);
		}
		finally
		{
			Application.platform = RuntimePlatform.Android;
		}
		// Back on Android, the same key press requests MoreGamesMenu.
		UnityHost.PressKey(KeyCode.Escape);
		UnityHost.RunFrames(1);
		Assert.Equal(new[] { "MoreGamesMenu" }, Requested);
	}
}

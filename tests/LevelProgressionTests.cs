/*
 * Tests of how finishing a level moves the player on, run against the bundled pack config. The
 * full-index cases show that config holds 15 levels: pack 0 has full indices 0 to 8, pack 1 has 9
 * to 11 and pack 2 has 12 to 14. Finish drives a LoadLevelAction as a level's end would. Requested
 * is checked as the list of scenes asked to load, and Shown as the menu opened.
 */
using EscapeEngine;
using EscapeEngine.UILogic;
using UnityEngine;
using Xunit;

public class LevelProgressionTests : LevelSceneTest
{
	static PackConfigManager Packs { get { return PackConfigManager.Instance; } }

	static LevelState State(int fullIndex)
	{
		// Levels are looked up by full index in the flat list that spans all packs.
		return Packs.GetFullLevelList()[fullIndex].CurrentLevelState;
	}

	static void Finish(string target)
	{
		// A fresh action made in code with only its target set; bracketed targets such as [Next
		// Level] are special names, not scenes.
		LoadLevelAction action = ScriptableObject.CreateInstance<LoadLevelAction>();
		action.LevelName = target;
		action.Invoke();
	}

	[Fact]
	public void WinningTheFirstRoomOpensAndLoadsTheSecond()
	{
		new GameObject("Camera", typeof(Camera));
		InLevelMenu();
		SetActualLevel(0);

		// From full index 0 the next level is Level2, full index 1.
		Finish("[Next Level]");
		Assert.Equal(LevelState.Level_Complete, State(0));
		Assert.Equal(LevelState.Level_Open, State(1));
		Assert.Equal(new[] { "Level2" }, Requested);
		Assert.Equal(1, Packs.ActualLevelIndex);
		// After advancing, the saved index is that of the new level, 1.
		Assert.Equal(1, SettingsSystem.UserSettings.Get<UserData>().SavedLevelIndex);
		Assert.NotNull(Object.FindObjectOfType<LoadingScreenController>());
		Assert.Equal("", Shown());
	}

	[Theory]
	[InlineData(0, 0, 0)]
	[InlineData(8, 0, 8)]
	[InlineData(9, 1, 0)]
	[InlineData(14, 2, 2)]
	[InlineData(15, -1, -1)]
	[InlineData(-1, -1, -1)]
	public void FullIndexCountsLevelsAcrossPacks(int fullIndex, int pack, int level)
	{
		Assert.Equal(pack, Packs.GetPackIndexByFullIndex(fullIndex));
		Assert.Equal(level, Packs.GetLevelIndexByFullIndex(fullIndex));
		if (pack >= 0)
		{
			Assert.Equal(fullIndex, Packs.GetFullIndex(pack, level));
			// Scene names are one-based: full index 0 is Level1.
			Assert.Equal(fullIndex, Packs.GetFullIndexBySceneName("Level" + (fullIndex + 1)));
			Assert.Same(Packs.GetFullLevelList()[fullIndex], Packs.GetPackByIndex(pack).GetLevelByIndex(level));
		}
	}

	// Winning completes the level and opens the next one only if it is closed and in an open pack.
	[Theory]
	[InlineData(0, true, LevelState.Level_Close, LevelState.Level_Open)]
	[InlineData(0, true, LevelState.Level_Complete, LevelState.Level_Complete)]
	[InlineData(8, false, LevelState.Level_Close, LevelState.Level_Close)]
	public void WinLevelOpensTheNextOnlyInAnOpenPack(int fullIndex, bool nextPackOpen, LevelState nextBefore, LevelState nextAfter)
	{
		SetActualLevel(fullIndex);
		// The pack holding the next level is opened or closed as the case needs; from index 8 the
		// next level is the first of pack 1.
		Packs.GetPackByIndex(Packs.GetPackIndexByFullIndex(fullIndex + 1)).IsPackOpen = nextPackOpen;
		Packs.GetFullLevelList()[fullIndex + 1].CurrentLevelState = nextBefore;

		GameManager.Instance.LevelHelper.WinLevel();
		Assert.Equal(LevelState.Level_Complete, State(fullIndex));
		Assert.Equal(nextAfter, State(fullIndex + 1));
		// WinLevel on its own saves the index of the level just won.
		Assert.Equal(fullIndex, SettingsSystem.UserSettings.Get<UserData>().SavedLevelIndex);
	}

	// The level's end: the next level, the lock-pack menu, the win-game menu, or back to StartMenu;
	// a named level loads only if open or complete. The loading screen shows only when a level loads.
	[Theory]
	[InlineData("[Next Level]", 8, false, null, "LockNextLevelMenu")]
	[InlineData("[Next Level]", 8, true, "StartMenu", "")]
	[InlineData("[Next Level]", 14, true, null, "WinGameMenu")]
	[InlineData("[Win all Game]", 0, false, null, "WinGameMenu")]
	[InlineData("Level1", 0, false, "Level1", "")]
	[InlineData("Level3", 0, false, "StartMenu", "")]
	[InlineData("Level10", 0, false, null, "LockNextLevelMenu")]
	public void LevelEndGoesWhereItsTargetAllows(string target, int fullIndex, bool packsOpen, string scene, string shown)
	{
		new GameObject("Camera", typeof(Camera));
		InLevelMenu();
		SetActualLevel(fullIndex);
		// Packs 1 and 2 are opened or closed together.
		Packs.GetPackByIndex(1).IsPackOpen = Packs.GetPackByIndex(2).IsPackOpen = packsOpen;

		Finish(target);
		// Only a named level that is open or complete loads. On a fresh config Level1 is open,
		// while Level3 is closed and falls back to StartMenu; Level10, at index 9 in closed pack
		// 1, shows the lock menu.
		Assert.Equal(scene == null ? new string[0] : new[] { scene }, Requested);
		Assert.Equal(shown, Shown());
		// A loading screen appears only when the target itself loads, which here is only the
		// Level1 case.
		Assert.Equal(scene == target, Object.FindObjectOfType<LoadingScreenController>() != null);
	}

	[Fact]
	public void DueRatePromptDefersTheNextLevelUntilSkipped()
	{
		new GameObject("Camera", typeof(Camera));
		InLevelMenu();
		SetActualLevel(3);
		Make<UIGamePlayPanelControllerWithRate>();
		UnityHost.RunFrames(1);

		Finish("[Next Level]");
		// A due rate prompt holds back the load, but the level is still marked complete.
		Assert.Empty(Requested);
		Assert.Equal("BlackRateMenu", Shown());
		Assert.Equal(LevelState.Level_Complete, State(3));

		Make<RateMenuController>().OnSkipButtonClick();
		// Skipping the prompt loads the next level, full index 4.
		Assert.Equal(new[] { "Level5" }, Requested);
		Assert.Equal("", Shown());
	}
}

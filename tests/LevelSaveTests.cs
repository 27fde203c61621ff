/*
 * Tests of saving and restoring a level through LevelSettingsHandler. Objects, minigames and the
 * inventory are saved, the scene is then put back as if freshly loaded, and loading the save must
 * bring back the played state. Saves live under SavedData in the persistent data path, and that
 * folder is deleted before and after each test so no run sees another's files. The last test
 * checks that the user data file is written when the app pauses.
 */
using System.Collections.Generic;
using System.IO;
using EscapeEngine;
using EscapeEngine.Math;
using EscapeEngine.Minigame;
using EscapeEngine.Minigame.WinRules.PositionRule;
using UnityEngine;
using Xunit;

public class LevelSaveTests : GameplaySceneTest
{
	/// <summary>
	/// A single handler serves every save and load in a test, so they go through the same files.
	/// </summary>
	readonly LevelSettingsHandler handler = new LevelSettingsHandler();

	public LevelSaveTests()
	{
		DeleteSaves();
	}

	public override void Dispose()
	{
		DeleteSaves();
		base.Dispose();
	}

	static void DeleteSaves()
	{
		string path = Path.Combine(Application.persistentDataPath, "SavedData");
		// Directory.Delete throws on a missing folder, hence the check; the true flag deletes the
		// contents as well.
		if (Directory.Exists(path))
			Directory.Delete(path, true);
	}

	[Fact]
	public void ASavedLevelIsRestoredIntoTheReloadedScene()
	{
		var vase = Obj("vase");
		var note = Obj("note");
		var hide = ScriptableObject.CreateInstance<HideAndDeactivateAction>();
		hide.ActionObject = vase;
		var remove = ScriptableObject.CreateInstance<RemoveAction>();
		remove.ActionObject = note;
		// Count(null) gives a move action; by the checks below, each run steps its object one cell
		// along x, taking the chest from (0,0) to (1,0) and then to (2,0).
		var move = (ChangeGameplayObjectPositionByAction)Count(null);
		var turn = ScriptableObject.CreateInstance<ChangeGameplayObjectRotationByAction>();
		turn.RotationDegrees = 90;
		// The two first-click operations marked true run once and are then dropped, which leaves
		// two of the four.
		var ops = new List<GameplayOperation>
		{
			Op(GameplayEvent.FirstClick, hide, true),
			Op(GameplayEvent.FirstClick, remove, true),
			Op(GameplayEvent.SimpleClick, move),
			Op(GameplayEvent.NotFirstClick, turn),
		};
		var chest = Obj("chest", ops.ToArray());
		move.ActionObject = turn.ActionObject = chest;

		// The first tap hides the vase, removes the note and moves the chest; the turn waits for a
		// later tap.
		UnityHost.Tap(chest.gameObject);
		UnityHost.RunFrames(1);
		handler.SaveGameplayObjectsData();

		// The scene loads anew: every object at its start, the note back.
		Set(chest, "operationsList", ops);
		// The full list of four operations is put back and the objects reset, as a fresh scene
		// load would leave them.
		chest.Reset();
		vase.Reset();
		// This new note plays the scene's own copy, which loading the save must remove again.
		var newNote = Obj("note");
		Assert.True(vase.IsVisible && chest.Position == new Vector2i(0, 0));

		handler.LoadGameplayObjectData();
		UnityHost.RunFrames(1);
		// Unity's == counts a destroyed object as null.
		Assert.True(newNote == null);
		Assert.False(vase.IsVisible || vase.IsActive);
		Assert.Equal(new Vector2i(1, 0), chest.Position);
		// The saved list of two replaces the full list of four.
		Assert.Equal(2, chest.OperationsList.Length);
		UnityHost.Tap(chest.gameObject);
		// The second tap is not a first click, so the turn runs and the chest moves on to (2,0).
		Assert.Equal(90, chest.Rotation);
		Assert.Equal(new Vector2i(2, 0), chest.Position);
		Assert.False(vase.IsVisible);

		handler.RemoveFilesOfContainingFolder("GameplayObjects");
		Assert.False(Directory.Exists(Path.Combine(Application.persistentDataPath, "SavedData/GameplayObjects")));
	}

	[Fact]
	public void AnUnsolvedPuzzleIsSavedAtItsStart()
	{
		var piece = Obj("piece");
		var vase = Obj("vase");
		var rule = ScriptableObject.CreateInstance<PositionRule>();
		// The puzzle is won once the piece stands at (2,0).
		rule.PositionBlocks = new[] { new PositionBlock { gameplayObject = piece, positions = new[] { new Vector2i(2, 0) } } };
		var puzzle = Scene<Minigame>("puzzle", null, ("_winRule", rule));
		puzzle.ActivateLocation();
		// Each object moves one step before the save, so both the piece and the vase stand at
		// (1,0).
		Count(piece).Invoke();
		Count(vase).Invoke();
		handler.SaveMinigameData();
		handler.SaveGameplayObjectsData();

		// A second step wins the puzzle after the save.
		Count(piece).Invoke();
		Count(vase).Invoke();
		Assert.True(puzzle.IsWin);
		handler.LoadMinigamesData();
		handler.LoadGameplayObjectData();
		Assert.False(puzzle.IsWin);
		// The puzzle's piece comes back at its start rather than its saved (1,0), while the vase,
		// which is not in the rule, keeps its saved step.
		Assert.Equal(new Vector2i(0, 0), piece.Position);
		Assert.Equal(new Vector2i(1, 0), vase.Position);
	}

	[Fact]
	public void ResetPutsAnObjectBackAsTheSceneHeldIt()
	{
		var go = new GameObject("lever");
		go.SetActive(false);
		// The transform is set while the object is inactive, so the object wakes with it as its
		// scene state.
		go.transform.localPosition = new Vector3(2, 3, 0);
		go.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 45));
		var lever = go.AddComponent<GameplayObject>();
		go.SetActive(true);
		lever.Position = new Vector2i(5, 5);
		lever.Rotation = 90;
		lever.HideObject();
		lever.DeactivateObject();

		// Reset restores the position and rotation held at wake and shows and activates the object
		// again.
		lever.Reset();
		Assert.Equal(new Vector2i(2, 3), lever.Position);
		Assert.Equal(new Vector3(2, 3, 0), lever.transform.localPosition);
		Assert.Equal(45, lever.Rotation);
		Assert.True(lever.IsVisible && lever.IsActive);
	}

	[Fact]
	public void TheInventoryComesBackInItsOrder()
	{
		var key = Scene<InventoryObject>("key");
		var coin = Scene<InventoryObject>("coin");
		var rope = Scene<InventoryObject>("rope");
		var inventory = Inventory.Instance;
		// Reinit empties the inventory before the test fills it.
		inventory.Reinit();
		// The coin is added before the key, and the load must keep that order.
		inventory.AddObject(coin);
		inventory.AddObject(key);
		// The rope is used up.
		rope.HideObject();
		rope.DeactivateObject();
		handler.SaveInventoryData();
		// The level loads anew: the inventory empty, the rope as the scene holds it.
		inventory.RemoveObject(coin);
		inventory.RemoveObject(key);
		rope.ShowObject();
		rope.ActivateObject();

		handler.LoadInventoryData();
		Assert.Equal(new[] { coin, key }, inventory.AddedInventoryObjects);
		Assert.True(key.IsVisible && key.IsActive);
		// The used-up rope stays hidden and inactive after the load, even though the scene showed
		// it.
		Assert.False(rope.IsVisible || rope.IsActive);
	}

	[Fact]
	public void PausingTheAppSavesTheLevelBeingPlayed()
	{
		// Reading the instance creates the manager that reacts to the pause.
		_ = GameManager.Instance;
		PackConfigManager.Instance.ActualPackIndex = 0;
		PackConfigManager.Instance.ActualLevelIndex = 2;
		string file = Path.Combine(Application.persistentDataPath, "UserSettings", "UserData.xml");
		UnityHost.SendApplicationPause(false);
		// Resuming (false) writes nothing that holds the index.
		Assert.DoesNotContain("\"2\"", File.ReadAllText(file));
		UnityHost.SendApplicationPause(true);
		// Pausing writes the level index set above into the user data file.
		Assert.Contains("savedlevelindex=\"2\"", File.ReadAllText(file));
	}
}

/*
 * Builds a level's inventory panel in code and moves items into, between and out of its cells
 * through taps and GameplayActions. PuzzleTest supplies Build, which sets fields before waking a
 * component, plus helpers for child objects, actions and operations. Panel wires an
 * InventoryCellBuilder and an InventoryObjectsManager, starts the level and runs a frame so the
 * cells exist. Look reads each cell as its sprite name plus "*" when selected, and the tests
 * compare cells, selection and the inventory list after each step.
 */
using System;
using System.Collections.Generic;
using EscapeEngine;
using EscapeEngine.UILogic;
using UnityEngine;
using Xunit;

/// <summary>Scene building shared by the inventory, minigame and mentor tests.</summary>
public abstract class PuzzleTest : GameTest
{
	/// <summary>A scene object whose fields are set before it wakes, as a scene file's are.</summary>
	protected static T Build<T>(string name, Component parent = null, Action<T> setup = null, bool active = true) where T : Component
	{
		var go = new GameObject(name);
		// The object stays inactive while setup runs, so Awake and OnEnable see the fields;
		// passing active false leaves it asleep.
		go.SetActive(false);
		if (parent != null)
			go.transform.parent = parent.transform;
		T c = go.AddComponent<T>();
		setup?.Invoke(c);
		go.SetActive(active);
		return c;
	}

	protected static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		var go = new GameObject(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	protected static T Act<T>(Action<T> setup = null) where T : GameplayAction
	{
		T a = ScriptableObject.CreateInstance<T>();
		setup?.Invoke(a);
		return a;
	}

	protected static GameplayOperation Op(GameplayEvent e, GameplayAction a, InventoryObject held = null)
	{
		var op = new GameplayOperation();
		Set(op, "gameEvent", e);
		Set(op, "gameAction", a);
		Set(op, "holdingInventoryObject", held);
		return op;
	}

	protected static void Ops(InteractiveObject o, params GameplayOperation[] ops)
	{
		// The operations go in as a new list, so any earlier operations on the object are
		// replaced.
		Set(o, "operationsList", new List<GameplayOperation>(ops));
	}
}

public class InventoryTests : PuzzleTest
{
	InventoryObjectsManager panel;

	// The level's inventory panel: cells built from a cell prefab under a caption, on a background.
	List<UICellItemController> Panel(int cellCount = 6, Action beforeStart = null)
	{
		var background = Make<UISprite>("Background");
		background.width = 200;
		background.height = 320;
		var caption = Make<UILabel>("Caption");
		caption.transform.localPosition = new Vector3(0, 300, 0);
		var cell = new GameObject("Cell", typeof(UISprite), typeof(BoxCollider), typeof(UICellItemController));
		Set(cell.GetComponent<UICellItemController>(), "selectedSpriteMask", Child(cell, "Mask", typeof(UISprite)).GetComponent<UISprite>());
		var builder = Make<InventoryCellBuilder>();
		Set(builder, "backgroundPanel", background);
		Set(builder, "topCaption", caption);
		Set(builder, "cellPrefab", cell);
		Set(builder, "cellCount", cellCount);
		Set(builder, "startDYspace", 40f);
		panel = Build<InventoryObjectsManager>("InventoryPanel", null, m =>
		{
			// The inventory and builder are set before the manager wakes, as a scene would hold
			// them.
			Set(m, "_inventory", Inventory.Instance);
			Set(m, "_cellBuilder", builder);
		});
		// The start initializer is made before the frame, and beforeStart lets a test change the
		// inventory before the panel first reads it.
		Make<StartLevelInitializerObject>();
		beforeStart?.Invoke();
		UnityHost.RunFrames(1);
		// The cell list is read after the frame, once the manager has built its cells.
		return (List<UICellItemController>)Get(panel, "cellList");
	}

	// What the player sees of a cell: its sprite, and '*' when the selection frame shows.
	static string Look(UICellItemController cell)
	{
		return cell.GetComponent<UISprite>().spriteName + (((UISprite)Get(cell, "selectedSpriteMask")).enabled ? "*" : "");
	}

	[Fact]
	public void KeyFromTheDrawerIsSelectedInItsCellAndUsedOnTheDoor()
	{
		var key = Build<InventoryObject>("Key");
		key.HideObject();
		var drawer = Build<GameplayObject>("Drawer");
		var door = Build<GameplayObject>("Door");
		Ops(drawer, Op(GameplayEvent.SimpleClick, Act<AddObjectToInventory>(a => a.ActionObject = key)));
		// Both door operations need the key held: one takes the key out of the inventory, the
		// other hides the door.
		Ops(door, Op(GameplayEvent.ClickWithInventoryObject, Act<RemoveObjectFromInventory>(a => a.ActionObject = key), key),
			Op(GameplayEvent.ClickWithInventoryObject, Act<HideAction>(a => a.ActionObject = door), key));
		var cells = Panel();
		Assert.All(cells, c => Assert.Equal("cell_empty", Look(c)));

		// Tapped with nothing held, the door matches neither key operation and stays visible.
		UnityHost.Tap(door.gameObject);
		Assert.True(door.IsVisible);
		UnityHost.Tap(drawer.gameObject);
		// The drawer's action adds the key to the inventory, shows it and fills cell 0.
		Assert.Equal(new[] { key }, Inventory.Instance.AddedInventoryObjects);
		Assert.True(key.IsVisible);
		Assert.Equal("cell", Look(cells[0]));

		UnityHost.Tap(cells[0].gameObject);
		Assert.Same(key, Inventory.Instance.SelectedObject);
		Assert.Equal("cell*", Look(cells[0]));

		// With the key selected, both operations run; removal also clears the selection, hides the
		// key and empties its cell.
		UnityHost.Tap(door.gameObject);
		Assert.False(door.IsVisible);
		Assert.Empty(Inventory.Instance.AddedInventoryObjects);
		Assert.Null(Inventory.Instance.SelectedObject);
		Assert.False(key.IsVisible);
		Assert.Equal("cell_empty", Look(cells[0]));
	}

	[Fact]
	public void OnlyOneItemIsSelectedAndTappingItAgainOrTheActionsChangeThat()
	{
		var a = Build<InventoryObject>("A");
		var b = Build<InventoryObject>("B");
		var cells = Panel();
		Inventory.Instance.AddObject(a);
		Inventory.Instance.AddObject(b);

		UnityHost.Tap(cells[0].gameObject);
		// Selecting B moves the selection off A, so only one item is selected at a time.
		UnityHost.Tap(cells[1].gameObject);
		Assert.Same(b, Inventory.Instance.SelectedObject);
		Assert.False(a.IsSelected);
		Assert.Equal(new[] { "cell", "cell*" }, new[] { Look(cells[0]), Look(cells[1]) });

		// Tapping the selected cell again clears the selection.
		UnityHost.Tap(cells[1].gameObject);
		Assert.Null(Inventory.Instance.SelectedObject);
		Assert.Equal("cell", Look(cells[1]));

		// The select and deselect actions change the same selection that taps do, and the cell
		// frame follows.
		Act<SelectObjectInInventory>(s => s.ActionObject = a).Invoke();
		Assert.Same(a, Inventory.Instance.SelectedObject);
		Assert.Equal("cell*", Look(cells[0]));
		Act<DeselectObjectInInventory>().Invoke();
		Assert.Null(Inventory.Instance.SelectedObject);
		Assert.Equal("cell", Look(cells[0]));
	}

	[Fact]
	public void AnItemUsedOnAnotherCombinesThemAndAnyOtherItemIsSelectedInstead()
	{
		var rope = Build<InventoryObject>("Rope");
		var hook = Build<InventoryObject>("Hook");
		var grapnel = Build<InventoryObject>("Grapnel");
		grapnel.HideObject();
		// Both hook operations fire while the rope is held: one swaps the hook for the grapnel,
		// the other removes the rope.
		Ops(hook, Op(GameplayEvent.ClickWithInventoryObject, Act<RemoveObjectAndAddObjectToInventory>(a =>
			{
				a.RemoveObject = hook;
				a.AddObject = grapnel;
			}), rope),
			Op(GameplayEvent.ClickWithInventoryObject, Act<RemoveObjectFromInventory>(a => a.ActionObject = rope), rope));
		var cells = Panel();
		// The level starts again with the same scene objects.
		Inventory.Instance.Reinit();
		Inventory.Instance.AddObject(rope);
		Inventory.Instance.AddObject(hook);

		UnityHost.Tap(cells[1].gameObject);
		UnityHost.Tap(cells[0].gameObject);
		Assert.Same(rope, Inventory.Instance.SelectedObject);
		Assert.False(hook.IsSelected);

		// Tapping the hook with the rope selected removes the rope, swaps the hook for the grapnel
		// and clears the selection. Cell 0 is then empty and the grapnel sits in cell 1, so items
		// do not shift up into freed cells.
		UnityHost.Tap(cells[1].gameObject);
		Assert.Equal(new[] { grapnel }, Inventory.Instance.AddedInventoryObjects);
		Assert.Null(Inventory.Instance.SelectedObject);
		// The hook compares equal to null straight away, with no frame run.
		Assert.True(hook == null);
		Assert.Equal(new[] { "cell_empty", "cell" }, new[] { Look(cells[0]), Look(cells[1]) });
		Assert.Same(grapnel, cells[1].GetObjectFromCell());
	}

	[Fact]
	public void CellsAreLaidOutUnderTheCaptionAndShowItemsHeldBeforeThePanelStarted()
	{
		var a = Build<InventoryObject>("A");
		var b = Build<InventoryObject>("B");
		var c = Build<InventoryObject>("C");
		var cells = Panel(2, () =>
		{
			foreach (var item in new[] { a, b, c })
				Inventory.Instance.AddObject(item);
			// c is added and then removed before the panel starts, so only a and b should fill the
			// two cells.
			Inventory.Instance.RemoveObject(c);
		});

		// 540 units shared by 2 cells, plus one; the panel is half the 640 design height.
		Assert.Equal(new[] { a, b }, new[] { cells[0].GetObjectFromCell(), cells[1].GetObjectFromCell() });
		Assert.Equal(192, cells[0].GetComponent<UISprite>().width);
		Assert.Equal(271, cells[0].GetComponent<UISprite>().height);
		Assert.Equal(300 - 50 - 20 - 135, cells[0].transform.localPosition.y, 3);
		// Cell 1 sits one cell height, 271, below cell 0, so the cells stack with no gap between
		// them.
		Assert.Equal(300 - 50 - 20 - 135 - 271, cells[1].transform.localPosition.y, 3);
		// The collider is 2 units wider and 1 taller than the cell's 192 by 271 sprite.
		Assert.Equal(new Vector3(194, 272, 0), cells[0].GetComponent<BoxCollider>().size);
	}

	[Fact]
	public void AnItemNotInTheLevelAtStartCannotBeAdded()
	{
		Panel();
		var late = Build<InventoryObject>("Late");
		// An item made after the panel started is rejected with IndexOutOfRangeException, and the
		// inventory stays empty.
		Assert.Throws<IndexOutOfRangeException>(() => Inventory.Instance.AddObject(late));
		Assert.Empty(Inventory.Instance.AddedInventoryObjects);
	}

	[Theory]
	[InlineData(-1, -1, "Inventory")]
	[InlineData(0, 1, "level_name_2")]
	public void CaptionNamesTheActualLevel(int pack, int level, string key)
	{
		// Indexes of -1 give the Inventory caption; pack 0, level 1 gives level_name_2, whose
		// number is one above the level index.
		PackConfigManager.Instance.ActualPackIndex = pack;
		PackConfigManager.Instance.ActualLevelIndex = level;
		var caption = new GameObject("Caption", typeof(UILabel), typeof(UIInventoryCaptionController));
		UnityHost.RunFrames(1);
		Assert.Equal(Localization.Get(key), caption.GetComponent<UILabel>().text);
	}
}

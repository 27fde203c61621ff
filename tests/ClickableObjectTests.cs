/*
 * Builds level objects in code and taps them through UnityHost to check which GameplayOperations
 * run for each click event, held item and group. GameplaySceneTest supplies the pieces. Scene
 * wakes a component only after its fields are set, and Obj and Op wire operations into a
 * GameplayObject. Count turns a marker's x position into a run counter, which Runs reads back.
 * Each test then checks visibility, rotation, position, removal or counters after its taps.
 */
using System.Collections.Generic;
using System.Linq;
using EscapeEngine;
using EscapeEngine.Math;
using UnityEngine;
using Xunit;

/// <summary>Level scene parts for the gameplay tests.</summary>
public abstract class GameplaySceneTest : GameTest
{
	/// <summary>A scene object whose serialized fields are set before it wakes, as a loaded scene's are.</summary>
	protected static T Scene<T>(string name, Transform parent = null, params (string, object)[] fields) where T : Component
	{
		var go = new GameObject(name);
		// Deactivating first holds back Awake and OnEnable until the fields below are set, so
		// reactivating at the end wakes the component with them in place.
		go.SetActive(false);
		if (parent != null)
			go.transform.parent = parent;
		T c = go.AddComponent<T>();
		foreach (var (field, value) in fields)
			Set(c, field, value);
		go.SetActive(true);
		return c;
	}

	protected static GameplayObject Obj(string name, params GameplayOperation[] ops)
	{
		return Scene<GameplayObject>(name, null, ("operationsList", ops.ToList()));
	}

	protected static GameplayOperation Op(GameplayEvent e, GameplayAction action, bool once = false, InventoryObject item = null)
	{
		// Op fills the operation's non-public fields by reflection; once defaults to false and the
		// held item to null unless a test passes them.
		var op = new GameplayOperation();
		Set(op, "gameEvent", e);
		Set(op, "gameAction", action);
		Set(op, "onlyOnce", once);
		Set(op, "holdingInventoryObject", item);
		return op;
	}

	/// <summary>Moves a marker object one cell right per run, so its x counts the runs.</summary>
	protected static GameplayAction Count(GameplayObject marker)
	{
		var a = ScriptableObject.CreateInstance<ChangeGameplayObjectPositionByAction>();
		a.ActionObject = marker;
		// Each run adds (1, 0) to the marker, so a marker made by Obj at x 0 reads x = 3 after
		// three runs.
		a.Position = new Vector2i(1, 0);
		return a;
	}

	protected static GameplayObject[] Markers(int n)
	{
		return Enumerable.Range(0, n).Select(i => Obj("marker" + i)).ToArray();
	}

	protected static int[] Runs(GameplayObject[] markers)
	{
		return markers.Select(m => m.Position.x).ToArray();
	}
}

public class ClickableObjectTests : GameplaySceneTest
{
	[Fact]
	public void TappingABoxRevealsAKeyThatIsTakenAway()
	{
		var key = Obj("key");
		// The key starts hidden and inactive, so the first tap on it below leaves it hidden.
		key.HideObject();
		key.DeactivateObject();
		var show = ScriptableObject.CreateInstance<ShowAndActivateAction>();
		show.ActionObject = key;
		var sound = ScriptableObject.CreateInstance<PlaySoundAction>();
		sound.audioName = "Tap the screen";
		var paint = ScriptableObject.CreateInstance<ChangeGameplayObjectColorAction>();
		paint.ActionObject = key;
		paint.Colour = new Color(1, 0, 0, 1);
		var turn = ScriptableObject.CreateInstance<ChangeGameplayObjectRotationByAction>();
		var taps = Obj("taps");
		// The box has two one-time FirstClick operations, a SimpleClick sound, a NotFirstClick
		// turn and an AnyClick counter; after the first tap the two one-time operations are
		// expected to be gone, which leaves three.
		var box = Obj("box", Op(GameplayEvent.FirstClick, show, true), Op(GameplayEvent.FirstClick, paint, true),
			Op(GameplayEvent.SimpleClick, sound), Op(GameplayEvent.NotFirstClick, turn), Op(GameplayEvent.AnyClick, Count(taps)));
		turn.ActionObject = box;
		turn.RotationDegrees = 90;
		var remove = ScriptableObject.CreateInstance<RemoveAction>();
		remove.ActionObject = key;
		Set(key, "operationsList", new List<GameplayOperation> { Op(GameplayEvent.SimpleClick, remove) });

		UnityHost.Tap(key.gameObject);
		Assert.False(key.IsVisible);
		string log = CaptureLog(() => UnityHost.Tap(box.gameObject));
		Assert.Contains("AudioSource plays Tap the screen", log);
		Assert.True(key.IsVisible && key.IsActive);
		Assert.Equal(paint.Colour, key.WidgetComponent.color);
		// Rotation is still 0 because NotFirstClick skips the first tap, while FirstClick and
		// SimpleClick both ran on it.
		Assert.Equal(0, box.Rotation);
		UnityHost.Tap(box.gameObject);
		Assert.Equal(90, box.Rotation);
		Assert.Equal(90f, box.transform.localRotation.eulerAngles.z, 3);
		// AnyClick ran on both taps, so the counter stands at x = 2.
		Assert.Equal(2, taps.Position.x);
		Assert.Equal(3, box.OperationsList.Length);

		UnityHost.Tap(key.gameObject);
		// A removed object is destroyed only at the end of a frame, so one frame must run before
		// the key compares equal to null.
		UnityHost.RunFrames(1);
		Assert.True(key == null);
	}

	[Fact]
	public void ASelectedItemFiresOnlyItsOwnOperationsAndAnyClick()
	{
		var key = Scene<InventoryObject>("key");
		var coin = Scene<InventoryObject>("coin");
		Inventory.Instance.Reinit();
		Inventory.Instance.AddObject(key);
		Inventory.Instance.AddObject(coin);
		var m = Markers(4);
		var door = Obj("door",
			Op(GameplayEvent.ClickWithInventoryObject, Count(m[0]), true, key),
			Op(GameplayEvent.AnyClick, Count(m[1])),
			Op(GameplayEvent.SimpleClick, Count(m[2])),
			Op(GameplayEvent.FirstClick, Count(m[3])));

		// Tapping coin selects it, so the door is tapped while coin is held. The key-only
		// operation does not match, and only AnyClick runs, which gives 0,1,0,0.
		UnityHost.Tap(coin.gameObject);
		UnityHost.Tap(door.gameObject);
		Assert.Equal(new[] { 0, 1, 0, 0 }, Runs(m));
		UnityHost.Tap(key.gameObject);
		Assert.True(key.IsSelected);
		Assert.False(coin.IsSelected);
		// With key held, the once-only key operation and AnyClick run, which gives 1,2,0,0.
		// SimpleClick and FirstClick are skipped, and the key operation is then dropped, which
		// leaves three.
		UnityHost.Tap(door.gameObject);
		Assert.Equal(new[] { 1, 2, 0, 0 }, Runs(m));
		Assert.Equal(3, door.OperationsList.Length);

		Inventory.Instance.ResetSelectedObject();
		// With nothing held, AnyClick, SimpleClick and FirstClick all run, which gives 1,3,1,1.
		// FirstClick runs here on the door's third tap, the first one made with no item held.
		UnityHost.Tap(door.gameObject);
		Assert.Equal(new[] { 1, 3, 1, 1 }, Runs(m));
	}

	[Fact]
	public void GroupActionsReachEveryMember()
	{
		var a = Obj("lampA");
		var b = Obj("lampB");
		var group = new Group();
		Set(group, "groupName", "lamps");
		Set(group, "members", new List<GameplayObject> { a, b });
		var groups = Scene<GroupManager>("groups", null, ("groupsList", new List<Group> { group }));
		var off = ScriptableObject.CreateInstance<HideAndDeactivateAction>();
		var on = ScriptableObject.CreateInstance<ShowAndActivateAction>();
		var turn = ScriptableObject.CreateInstance<ChangeGameplayObjectRotationByAction>();
		var remove = ScriptableObject.CreateInstance<RemoveAction>();
		// dynamic binds IsGroupAction, GroupName and LevelGroupManager on each action's runtime
		// type.
		foreach (dynamic action in new GameplayAction[] { off, on, turn, remove })
		{
			action.IsGroupAction = true;
			action.GroupName = "lamps";
			action.LevelGroupManager = groups;
		}
		turn.RotationDegrees = -90;
		// Group lookup is case-sensitive: "Lamps" does not find the group named "lamps".
		Assert.Null(groups.GetGroup("Lamps"));

		off.Invoke();
		Assert.All(new[] { a, b }, o => Assert.False(o.IsVisible || o.IsActive));
		on.Invoke();
		Assert.All(new[] { a, b }, o => Assert.True(o.IsVisible && o.IsActive));
		turn.Invoke();
		turn.Invoke();
		// Two turns of -90 reach -180, and each lamp reports 180, so Rotation is wrapped to a
		// non-negative angle.
		Assert.All(new[] { a, b }, o => Assert.Equal(180, o.Rotation));
		remove.Invoke();
		UnityHost.RunFrames(1);
		Assert.True(a == null && b == null);
	}

	[Theory]
	[InlineData(true, 2f)]
	[InlineData(false, 2.7f)]
	public void PositionsAndRotationsAreWholeGridSteps(bool snap, float placedX)
	{
		var go = new GameObject("piece");
		go.SetActive(false);
		// The scene position (2.7, -3.2) lies between cells. Position takes the whole part of each
		// coordinate, (2, -3), in both cases. Snapping also moves the transform to x 2; without
		// snapping, x stays 2.7.
		go.transform.localPosition = new Vector3(2.7f, -3.2f, 0);
		var piece = go.AddComponent<GameplayObject>();
		piece.CorrectGameplayObjectPositionAndRotation = snap;
		go.SetActive(true);
		Assert.Equal(new Vector2i(2, -3), piece.Position);
		Assert.Equal(placedX, piece.transform.localPosition.x, 3);

		var by = ScriptableObject.CreateInstance<ChangeGameplayObjectPositionByAction>();
		by.ActionObject = piece;
		by.Position = new Vector2i(1, -1);
		by.Invoke();
		// Adding (1, -1) to (2, -3) gives (3, -4), and the transform then sits exactly on that
		// cell even when the piece was never snapped.
		Assert.Equal(new Vector2i(3, -4), piece.Position);
		Assert.Equal(new Vector3(3, -4, 0), piece.transform.localPosition);
		var to = ScriptableObject.CreateInstance<ChangeGameplayObjectPositionToAction>();
		to.ActionObject = piece;
		to.Position = new Vector2i(5, 5);
		to.Invoke();
		Assert.Equal(new Vector2i(5, 5), piece.Position);
		var rotate = ScriptableObject.CreateInstance<ChangeGameplayObjectRotationToAction>();
		rotate.ActionObject = piece;
		rotate.RotationDegrees = -90;
		rotate.Invoke();
		// Setting -90 stores 270, the same wrap to a non-negative angle as the group turns.
		Assert.Equal(270, piece.Rotation);
	}

	[Fact]
	public void TouchTunnelsAndInverseTouchesSwitchOffAndOn()
	{
		var tunnel = Scene<TouchTonnelObject>("tunnel");
		var off = ScriptableObject.CreateInstance<DeactivateTouchTonnel>();
		off.ActionObject = tunnel;
		var on = ScriptableObject.CreateInstance<ActivateTouchTonnel>();
		on.ActionObject = tunnel;
		off.Invoke();
		// Deactivating turns off the game object, its collider and its widget together.
		Assert.False(tunnel.gameObject.activeSelf || tunnel.ColliderComponent.enabled || tunnel.WidgetComponent.enabled);
		on.Invoke();
		Assert.True(tunnel.IsActive);

		try
		{
			ScriptableObject.CreateInstance<ActivateInverseCameraTouches>().Invoke();
			Assert.True(UICamera.IsInverseTouchActive);
			ScriptableObject.CreateInstance<DeactivateInverseCameraTouches>().Invoke();
			Assert.False(UICamera.IsInverseTouchActive);
		}
		finally
		{
			// IsInverseTouchActive is static on UICamera, so it is reset here even when an
			// assertion fails, and later tests do not inherit it.
			UICamera.IsInverseTouchActive = false;
		}
	}
}

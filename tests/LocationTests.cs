/*
 * Tests of walking between locations. Place builds a location with its root flag and operations,
 * LocOp builds an operation that runs on entering or leaving, and Arrow builds an on-screen arrow
 * for one side. The tests drive arrows, taps, the Escape key and SwitchLocationAction, then check
 * which location is current and active and how often each marker ran. Back pops the location stack
 * that LocationManager keeps.
 */
using System.Collections.Generic;
using EscapeEngine;
using UnityEngine;
using Xunit;

public class LocationTests : GameplaySceneTest
{
	static LocationOperation LocOp(LocationEvent e, GameplayAction action, bool once = false)
	{
		var op = new LocationOperation();
		// The operation's fields are set by name, each paired with the value the test needs.
		Set(op, "locationEvent", e);
		Set(op, "locationAction", action);
		Set(op, "onlyOnce", once);
		return op;
	}

	static GameLocation Place(string name, bool root = false, params LocationOperation[] ops)
	{
		return Scene<GameLocation>(name, null, ("_isRoot", root), ("operationsList", new List<LocationOperation>(ops)));
	}

	static UIChangeLocationButtonController Arrow(UIChangeLocationButtonController.ChangeLocationButtonType type)
	{
		var arrow = new GameObject(type.ToString(), typeof(UIAnchor), typeof(UIChangeLocationButtonController)).GetComponent<UIChangeLocationButtonController>();
		arrow.buttonType = type;
		return arrow;
	}

	[Fact]
	public void ArrowsAndBackWalkBetweenLocationsRunningTheirOperations()
	{
		var m = Markers(4);
		// Markers m0 to m3 count runs of: entering the room, leaving the room (once only),
		// entering the hall (once only) and entering the hall.
		var room = Place("Room", true, LocOp(LocationEvent.EnterLocation, Count(m[0])), LocOp(LocationEvent.LeaveLocation, Count(m[1]), true));
		var hall = Place("Hall", false, LocOp(LocationEvent.EnterLocation, Count(m[2]), true), LocOp(LocationEvent.EnterLocation, Count(m[3])));
		var closeup = Place("Closeup");
		var arrows = room.gameObject.AddComponent<LocationTransitionController>();
		Set(arrows, "useLeftButton", true);
		Set(arrows, "leftButtonTransition", hall.gameObject);
		Set(arrows, "useRightButton", true);
		Set(arrows, "rightButtonTransition", closeup.gameObject);
		var zoom = ScriptableObject.CreateInstance<SwitchLocationAction>();
		zoom.LocationToSwitch = closeup;
		var door = Obj("door", Op(GameplayEvent.SimpleClick, zoom));
		door.transform.parent = hall.transform;

		// The initializer makes the root room current on the first frame.
		Make<StartLevelInitializerObject>();
		var left = Arrow(UIChangeLocationButtonController.ChangeLocationButtonType.LeftButton);
		var right = Arrow(UIChangeLocationButtonController.ChangeLocationButtonType.RightButton);
		UnityHost.RunFrames(1);
		Assert.Same(room, LocationManager.Instance.currentLocation);
		Assert.True(room.IsActive && !hall.IsActive && !closeup.IsActive);
		Assert.True(left.gameObject.activeSelf && right.gameObject.activeSelf);

		UnityHost.Tap(left.gameObject);
		Assert.True(hall.IsActive && !room.IsActive);
		// The room's once-only leave operation and the hall's once-only enter operation were
		// dropped after they ran.
		Assert.Single(room.OperationsList);
		Assert.Single(hall.OperationsList);
		Assert.True(left.gameObject.activeSelf);
		Assert.False(right.gameObject.activeSelf);

		UnityHost.Tap(door.gameObject);
		Assert.True(closeup.IsActive && !hall.IsActive);
		// Escape backs out of the close-up to the hall beneath it on the stack.
		UnityHost.PressKey(KeyCode.Escape);
		UnityHost.RunFrames(1);
		Assert.Same(hall, LocationManager.Instance.currentLocation);
		UnityHost.Tap(left.gameObject);
		Assert.Same(room, LocationManager.Instance.currentLocation);
		Assert.True(left.gameObject.activeSelf && right.gameObject.activeSelf);
		// Escape in the root room leaves the room current.
		UnityHost.PressKey(KeyCode.Escape);
		UnityHost.RunFrames(1);
		Assert.Same(room, LocationManager.Instance.currentLocation);
		UnityHost.Tap(right.gameObject);
		Assert.Same(closeup, LocationManager.Instance.currentLocation);
		// Trace: the room is entered at start and on return (2), left once (1), the hall's
		// once-only operation runs (1), and the hall is entered from the room and again on backing
		// out of the close-up (2).
		Assert.Equal(new[] { 2, 1, 1, 2 }, Runs(m));
	}

	[Theory]
	[InlineData(true, false, "A")]
	[InlineData(false, false, "Room")]
	[InlineData(true, true, "Room")]
	public void BackReturnsToTheLocationBelowOnTheStack(bool addToStack, bool replaceCurrent, string expected)
	{
		var room = Place("Room", true);
		var a = Place("A");
		var b = Place("B");
		var manager = LocationManager.Instance;
		// A is pushed on the stack above the root room.
		manager.PushLocation(a, true);
		var switchAction = ScriptableObject.CreateInstance<SwitchLocationAction>();
		switchAction.LocationToSwitch = b;
		switchAction.AddToLocationsStack = addToStack;
		switchAction.RemoveCurrentLocationFromLocationsStack = replaceCurrent;
		switchAction.Invoke();
		Assert.True(b.IsActive && !a.IsActive && !room.IsActive);
		manager.PopLocation();
		// When added to the stack, B sits over A, so back returns to A; when not added, or added
		// in place of A, back returns to the room.
		Assert.Equal(expected, manager.currentLocation.name);
		Assert.True(manager.currentLocation.IsActive && !b.IsActive);
	}
}

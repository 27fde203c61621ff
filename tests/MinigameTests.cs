/*
 * Tests minigames: entering one from a room, its win rules, its restart and restore behaviour, and
 * the actions that work on all of its objects. Level builds the shared fixture and keeps its
 * pieces in the fields: a root room and a separate location holding a lock minigame. The lock's
 * dial turns 90 degrees per tap and wins at 180. Tests then tap, press back with Back and assert
 * on the fields. Verdicts hooks a rule's CheckWinCompleted before StartCheck, so the rule tests
 * can change object properties and compare the captured verdicts in order.
 */
using System.Collections.Generic;
using System.Linq;
using EscapeEngine;
using EscapeEngine.Math;
using EscapeEngine.Minigame;
using EscapeEngine.Minigame.WinRules.PositionRule;
using EscapeEngine.Minigame.WinRules.RotationRule;
using EscapeEngine.Minigame.WinRules.StateRule;
using UnityEngine;
using Xunit;

/// <summary>A level designer's action that only counts its calls.</summary>
public class CountAction : GameplayAction
{
	/// <summary>
	/// Raised by one on each Invoke, so a test can compare it with how often an event's operations
	/// ran.
	/// </summary>
	public int Count;

	public override void Invoke()
	{
		Count++;
	}
}

public class MinigameTests : PuzzleTest
{
	GameLocation room, view;
	Minigame lockGame;
	GameplayObject dial;
	StartMinigameAction start;

	/// <summary>
	/// Pairs a minigame event with the action it fires; Level takes a list of these as the
	/// minigame's operations.
	/// </summary>
	static MinigameOperation MOp(MinigameEvent e, GameplayAction a)
	{
		var op = new MinigameOperation();
		Set(op, "minigameEvent", e);
		Set(op, "minigameAction", a);
		return op;
	}

	// A room (the root location) and a lock minigame in its own location; the dial turns by 90 at
	// each tap and the lock opens at 180.
	void Level(params MinigameOperation[] ops)
	{
		// The root flag makes this the location that is active after start and the one Back
		// returns to.
		room = Build<GameLocation>("Room", null, r => Set(r, "_isRoot", true));
		view = Build<GameLocation>("LockView");
		var rule = ScriptableObject.CreateInstance<RotationRule>();
		// ops.ToList() gives an empty operations list when Level is called with no arguments.
		lockGame = Build<Minigame>("Lock", view, m =>
		{
			Set(m, "_winRule", rule);
			Set(m, "_minigameOperations", ops.ToList());
		}, false);
		// Each simple click turns the dial by 90, so two taps reach the 180 that the rule asks
		// for.
		dial = Build<GameplayObject>("Dial", lockGame, d => Ops(d, Op(GameplayEvent.SimpleClick, Act<ChangeGameplayObjectRotationByAction>(a =>
		{
			a.ActionObject = d;
			a.RotationDegrees = 90;
		}))));
		// The rule is filled only after the dial exists, because its block must point at that dial
		// object.
		rule.RotationBlocks = new[] { new RotationBlock { gameplayObject = dial, angles = new[] { 180 } } };
		start = Act<StartMinigameAction>(a => a.MinigameToStart = lockGame);
		// Starting the level and running one frame leaves the room active and the lock's location
		// inactive, as the first test asserts.
		Make<StartLevelInitializerObject>();
		UnityHost.RunFrames(1);
	}

	void Back()
	{
		UnityHost.PressKey(KeyCode.Escape);
		UnityHost.RunFrames(1);
	}

	static List<bool> Verdicts(WinRule rule)
	{
		var verdicts = new List<bool>();
		// The handler is attached before StartCheck; in the rule tests each later change to a
		// listed object adds exactly one verdict.
		rule.CheckWinCompleted += (sender, e) => verdicts.Add(e.IsWin);
		rule.StartCheck();
		return verdicts;
	}

	[Fact]
	public void OpeningTheLockShowsThePrizeAndBackReturnsToTheRoom()
	{
		var prize = Build<GameplayObject>("Prize");
		// The prize starts hidden, so seeing it later can only come from the win operation.
		prize.HideObject();
		var lockUp = Act<DeactivateAllGameplayObjectsInMinigameAction>();
		Level(MOp(MinigameEvent.WinMinigame, Act<ShowAction>(a => a.ActionObject = prize)), MOp(MinigameEvent.WinMinigame, lockUp));
		// The deactivate action can only point at lockGame once Level has built it.
		lockUp.Minigame = lockGame;
		var box = Build<GameplayObject>("Box", room, b => Ops(b, Op(GameplayEvent.SimpleClick, start)));
		Assert.True(room.IsActive);
		Assert.False(view.IsActive);

		// Tapping the box runs the start action: the room turns inactive and the dial becomes
		// reachable.
		UnityHost.Tap(box.gameObject);
		Assert.False(room.IsActive);
		Assert.True(dial.gameObject.activeInHierarchy);
		// The first tap gives 90, which is no win, so the prize stays hidden; the second gives 180
		// and wins.
		UnityHost.Tap(dial.gameObject);
		Assert.False(prize.IsVisible);
		UnityHost.Tap(dial.gameObject);
		Assert.True(lockGame.IsWin);
		Assert.True(prize.IsVisible);
		// Once the lock is won, a further tap does not turn the dial, so it stays at 180 rather
		// than 270.
		UnityHost.Tap(dial.gameObject);
		Assert.Equal(180, dial.Rotation);

		// Escape plus one frame leaves the minigame and makes the room the active location again.
		Back();
		Assert.True(room.IsActive);
		Assert.False(view.IsActive);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ARestartResetsAndRunsTheRepeatOperationsUntilTheWin(bool showContentAfterWin)
	{
		CountAction first = Act<CountAction>(), again = Act<CountAction>(), run = Act<CountAction>(), leave = Act<CountAction>();
		Level(MOp(MinigameEvent.RunMiniGameFirstTime, first), MOp(MinigameEvent.RunMiniGameNotFirstTime, again),
			MOp(MinigameEvent.RunMiniGame, run), MOp(MinigameEvent.LeaveMinigame, leave));
		lockGame.showContentAfterWin = showContentAfterWin;

		// First entry fires the first-time and general run events; one tap leaves the dial at 90
		// with no win, and Back fires the leave event, giving 1, 0, 1, 1.
		start.Invoke();
		UnityHost.Tap(dial.gameObject);
		Back();
		Assert.Equal(new[] { 1, 0, 1, 1 }, new[] { first.Count, again.Count, run.Count, leave.Count });
		// After leaving, the minigame stays active only when showContentAfterWin is set, even
		// though this run had no win.
		Assert.Equal(showContentAfterWin, lockGame.IsActive);

		// A second entry resets the dial from 90 to 0 and fires the not-first-time event in place
		// of the first-time one.
		start.Invoke();
		Assert.Equal(0, dial.Rotation);
		Assert.Equal(new[] { 1, 1, 2 }, new[] { first.Count, again.Count, run.Count });
		UnityHost.Tap(dial.gameObject);
		UnityHost.Tap(dial.gameObject);
		Assert.True(lockGame.IsWin);
		// Once won, leaving and entering again neither resets the dial nor fires any event, so
		// every count, leave included, stays where it was.
		int left = leave.Count;
		Back();
		start.Invoke();
		Assert.Equal(180, dial.Rotation);
		Assert.Equal(new[] { 1, 1, 2, left }, new[] { first.Count, again.Count, run.Count, leave.Count });
		Assert.Equal(showContentAfterWin, lockGame.IsActive);
	}

	[Fact]
	public void AMinigameThatDoesNotRestoreItselfKeepsItsStateWhenEnteredAgain()
	{
		CountAction run = Act<CountAction>(), leave = Act<CountAction>();
		Level(MOp(MinigameEvent.RunMiniGame, run), MOp(MinigameEvent.LeaveMinigame, leave));
		// With selfRestored off, re-entry keeps the dial at 90, RunMiniGame does not fire again
		// and Back fires no LeaveMinigame.
		lockGame.selfRestored = false;

		start.Invoke();
		UnityHost.Tap(dial.gameObject);
		Back();
		start.Invoke();
		Assert.Equal(90, dial.Rotation);
		Assert.Equal(new[] { 1, 0 }, new[] { run.Count, leave.Count });
	}

	[Fact]
	public void AWrongStepInASequenceMinigameResetsItsObjects()
	{
		var parent = Make<GameLocation>("Room");
		var rule = ScriptableObject.CreateInstance<SequenceStateRule>();
		var game = Build<Minigame>("Switches", parent, m =>
		{
			Set(m, "_winRule", rule);
			m.gameObject.AddComponent<SequenceMinigameAddition>();
		}, false);
		var lamps = new[] { "A", "B" }.Select(n => Build<GameplayObject>(n, game, g => Ops(g, Op(GameplayEvent.SimpleClick, Act<HideAction>(a => a.ActionObject = g))))).ToArray();
		rule.StateBlocks = lamps.Select(g => new StateBlock { gameplayObject = g, isVisible = false }).ToArray();
		// With no fail objects, only a wrong order can break the sequence here.
		rule.FailGameplayObject = new GameplayObject[0];
		Act<StartMinigameAction>(a => a.MinigameToStart = game).Invoke();

		// Hiding B before A is a wrong step: the sequence addition restores the objects, so B is
		// visible again and nothing is won.
		UnityHost.Tap(lamps[1].gameObject);
		Assert.True(lamps[1].IsVisible);
		Assert.False(game.IsWin);
		// The right order, A and then B, wins.
		UnityHost.Tap(lamps[0].gameObject);
		UnityHost.Tap(lamps[1].gameObject);
		Assert.True(game.IsWin);
	}

	[Fact]
	public void PositionRuleWantsEveryBlockOnOneOfItsCells()
	{
		GameplayObject a = Make<GameplayObject>("A"), b = Make<GameplayObject>("B");
		var rule = ScriptableObject.CreateInstance<PositionRule>();
		rule.PositionBlocks = new[]
		{
			new PositionBlock { gameplayObject = a, positions = new[] { new Vector2i(1, 0), new Vector2i(2, 0) } },
			new PositionBlock { gameplayObject = b, positions = new[] { new Vector2i(0, 1) } }
		};
		// a on (2,0) is allowed, but b is not yet on (0,1), so the first verdict is false; placing
		// b gives true; moving a to (3,0) gives false.
		var verdicts = Verdicts(rule);
		a.Position = new Vector2i(2, 0);
		b.Position = new Vector2i(0, 1);
		a.Position = new Vector2i(3, 0);
		Assert.Equal(new[] { false, true, false }, verdicts);
	}

	[Fact]
	public void RotationRuleWantsEveryBlockAtOneOfItsAngles()
	{
		GameplayObject a = Make<GameplayObject>("A"), b = Make<GameplayObject>("B");
		var rule = ScriptableObject.CreateInstance<RotationRule>();
		rule.RotationBlocks = new[]
		{
			new RotationBlock { gameplayObject = a, angles = new[] { 90 } },
			new RotationBlock { gameplayObject = b, angles = new[] { 0, 180 } }
		};
		// Angles match modulo 360: 450 counts as 90 and -180 as 180, so only the third change,
		// with a at 450 and b at -180, is a win.
		var verdicts = Verdicts(rule);
		b.Rotation = 90;
		a.Rotation = 450;
		b.Rotation = -180;
		a.Rotation = 0;
		Assert.Equal(new[] { false, false, true, false }, verdicts);
	}

	[Fact]
	public void StateRuleWantsEveryBlockActiveAndVisibleAsListed()
	{
		GameplayObject a = Make<GameplayObject>("A"), b = Make<GameplayObject>("B");
		var rule = ScriptableObject.CreateInstance<StateRule>();
		rule.StateBlocks = new[]
		{
			new StateBlock { gameplayObject = a, isActive = false },
			new StateBlock { gameplayObject = b, isVisible = false }
		};
		// A block's unset fields still count: a must also stay visible, so hiding it on the last
		// step turns the win back to false.
		var verdicts = Verdicts(rule);
		a.IsActive = false;
		b.IsVisible = false;
		a.IsVisible = false;
		Assert.Equal(new[] { false, true, false }, verdicts);
	}

	// Upper case hides the object, lower case deactivates it; F is a fail object. The blocks A, B, C
	// are to be hidden in that order. Each event gives W (win), L (loss) or - (no verdict).
	[Theory]
	[InlineData("ABC", 0, "--W")]
	[InlineData("B", 0, "L")]
	[InlineData("a", 0, "L")]
	[InlineData("B", 1, "-")]
	[InlineData("ABF", 1, "--L")]
	[InlineData("AFBC", 1, "---W")]
	public void SequenceStateRuleWantsTheBlocksInOrder(string events, int skip, string expected)
	{
		// A, B and C are the blocks, to be hidden in that order; the fourth object, F, is used
		// only as the fail object.
		var objects = "ABCF".Select(c => Make<GameplayObject>(c.ToString())).ToArray();
		var rule = ScriptableObject.CreateInstance<SequenceStateRule>();
		rule.StateBlocks = objects.Take(3).Select(o => new StateBlock { gameplayObject = o, isVisible = false }).ToArray();
		rule.FailGameplayObject = new[] { objects[3] };
		// The rows with 1 show steps that give no verdict where 0 gives a loss: B alone is L with
		// 0 and - with 1.
		rule.skipFirstFailEvent = skip;
		var verdicts = Verdicts(rule);
		string seen = "";
		foreach (char c in events)
		{
			int before = verdicts.Count;
			// The index is looked up in upper case, so the lower-case 'a' still finds object A.
			GameplayObject o = objects["ABCF".IndexOf(char.ToUpper(c))];
			if (char.IsUpper(c))
				o.IsVisible = false;
			else
				o.IsActive = false;
			// Only the first verdict an event raises is recorded; an event that raises none adds
			// '-'.
			seen += verdicts.Count == before ? "-" : verdicts[before] ? "W" : "L";
		}
		Assert.Equal(expected, seen);
	}

	// Before: the first object active and visible, the second (on an inactive child) neither.
	[Theory]
	[InlineData(typeof(HideAllGameplayObjectsInMinigameAction), "TF FF")]
	[InlineData(typeof(ShowAllGameplayObjectsInMinigameAction), "TT FT")]
	[InlineData(typeof(HideAndDeactivateAllGameplayObjectsInMinigameAction), "FF FF")]
	[InlineData(typeof(ShowAndActivateAllGameplayObjectsInMinigameAction), "TT TT")]
	[InlineData(typeof(DeactivateAllGameplayObjectsInMinigameAction), "FT FF")]
	public void MinigameWideActionsReachEveryObjectInIt(System.Type action, string expected)
	{
		// A plain WinRule is enough here because only the actions are tested, not winning.
		var game = Build<Minigame>("Game", Make<GameLocation>("Room"), m => Set(m, "_winRule", ScriptableObject.CreateInstance<WinRule>()));
		var on = Build<GameplayObject>("On", game);
		var off = Build<GameplayObject>("Off", game, null, false);
		off.IsActive = false;
		off.IsVisible = false;
		// The action type comes from the row and its Minigame field is set by name, so one body
		// covers all five actions.
		var act = (GameplayAction)ScriptableObject.CreateInstance(action);
		Set(act, "Minigame", game);
		act.Invoke();
		// Each pair reads active and then visible: ShowAndActivate turning the inactive object
		// into TT shows that the actions reach it.
		string State(GameplayObject o) => (o.IsActive ? "T" : "F") + (o.IsVisible ? "T" : "F");
		Assert.Equal(expected, State(on) + " " + State(off));
	}
}

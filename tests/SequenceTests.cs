/*
 * Tests Sequence, which shows one of three marker objects at a time and, when the shown one is
 * tapped, moves to the next according to its SequenceType. Build makes the sequence over fresh
 * markers kept in elements. Shown lists the indexes that are both visible and active, and TapShown
 * taps the first visible element.
 */
using System.Linq;
using EscapeEngine;
using EscapeEngine.Sequence;
using UnityEngine;
using Xunit;

public class SequenceTests : GameplaySceneTest
{
	GameplayObject[] elements;

	Sequence Build(SequenceType type, bool activeOnStart = true)
	{
		elements = Markers(3);
		return Scene<Sequence>("dial", null,
			("sequenceType", type),
			("activeOnStart", activeOnStart),
			("sequenceElements", elements.Select((e, i) => new SequenceElement(e, i)).ToList()));
	}

	string Shown()
	{
		return string.Join(",", Enumerable.Range(0, 3).Where(i => elements[i].IsVisible && elements[i].IsActive));
	}

	// The player taps whichever element shows.
	void TapShown()
	{
		UnityHost.Tap(elements.First(e => e.IsVisible).gameObject);
	}

	[Fact]
	public void TappingTheShownElementShowsTheNextOne()
	{
		Build(SequenceType.Ascending);
		Assert.Equal("0", Shown());
		// Tapping an element that is not shown does nothing.
		UnityHost.Tap(elements[1].gameObject);
		Assert.Equal("0", Shown());
		UnityHost.Tap(elements[0].gameObject);
		Assert.Equal("1", Shown());
	}

	[Theory]
	[InlineData(SequenceType.Ascending, "1,2,0,1,2", "1")]
	[InlineData(SequenceType.Descending, "2,1,0,2,1", "2")]
	[InlineData(SequenceType.PingPong, "1,2,1,0,1", "1")]
	public void EachBehaviourStepsItsOwnWayAndResetStartsOver(SequenceType type, string steps, string afterReset)
	{
		var dial = Build(type);
		string seen = "";
		// From 0, Ascending wraps from 2 to 0, Descending runs 2, 1, 0 and wraps, and PingPong
		// turns back at each end.
		for (int i = 0; i < 5; i++)
		{
			TapShown();
			seen += (i > 0 ? "," : "") + Shown();
		}
		Assert.Equal(steps, seen);
		string before = Shown();
		// Reset keeps the shown element in place, but the next tap steps from element 0: for
		// Descending it gives 2, even though 1 was shown.
		dial.Reset();
		Assert.Equal(before, Shown());
		TapShown();
		Assert.Equal(afterReset, Shown());
	}

	[Fact]
	public void AnInactiveSequenceLeavesItsElementsAloneUntilTheFirstTap()
	{
		Build(SequenceType.Descending, false);
		// Inactive, the sequence leaves all three elements shown; the first tap starts it from 0,
		// and Descending moves to 2.
		Assert.Equal("0,1,2", Shown());
		UnityHost.Tap(elements[0].gameObject);
		Assert.Equal("2", Shown());
	}
}

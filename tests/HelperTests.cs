/*
 * Checks three helpers: interface lookup on a component and its children, Vector2i arithmetic,
 * equality and formatting, and AndroidBridge's YouTube check off a device. GameplayObject is the
 * IResettable used throughout.
 */
using EscapeEngine;
using EscapeEngine.Math;
using EscapeEngine.Minigame;
using UnityEngine;
using Xunit;

/// <summary>The small public helpers the rest of the game uses.</summary>
public class HelperTests : GameTest
{
	[Fact]
	public void InterfaceComponentsAreFoundOnTheObjectAndItsActiveChildren()
	{
		GameplayObject parent = Make<GameplayObject>("Parent");
		GameplayObject shown = Make<GameplayObject>("Shown");
		GameplayObject hidden = Make<GameplayObject>("Hidden");
		shown.transform.parent = parent.transform;
		hidden.transform.parent = parent.transform;
		hidden.gameObject.SetActive(false);
		Transform plain = new GameObject("Plain").transform;

		Assert.Same(parent, parent.GetInterfaceComponent<IResettable>());
		Assert.Null(plain.GetInterfaceComponent<IResettable>());
		Assert.Single(parent.GetInterfaceComponents<IResettable>());
		Assert.Empty(plain.GetInterfaceComponents<IResettable>());
		// Without the flag, the inactive child is skipped, which gives parent then shown; passing
		// true adds hidden, for 3.
		Assert.Equal(new IResettable[] { parent, shown }, parent.GetInterfaceComponentsInChildren<IResettable>());
		Assert.Equal(3, parent.GetInterfaceComponentsInChildren<IResettable>(true).Length);
	}

	[Fact]
	public void Vector2iArithmeticEqualityAndConversion()
	{
		Vector2i a = new Vector2i(3, -2), b = new Vector2i(1, 5);
		Assert.Equal(new Vector2i(4, 3), a + b);
		Assert.Equal(new Vector2i(2, -7), a - b);
		Assert.True(a == new Vector2i(3, -2) && a != b && a != new Vector2i(3, 2));
		// Equals is false for a Vector3 with the same coordinates and for null, even though the
		// explicit cast gives that very Vector3.
		Assert.False(a.Equals((object)new Vector3(3, -2, 0)));
		Assert.False(a.Equals(null));
		Assert.Equal(new Vector3(3, -2, 0), (Vector3)a);
		Assert.Equal("[3,-2]", a.ToString());
	}

	[Fact]
	public void AndroidBridgeSaysNoYouTubeOffTheDevice()
	{
		Assert.False(AndroidBridge.AndroidSDKVersionCanPlayYoutube());
	}
}

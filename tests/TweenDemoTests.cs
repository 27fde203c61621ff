using System;
using UnityEngine;
using Xunit;

/// <summary>The tween demos, played as their Play button would after the first frame.</summary>
public class TweenDemoTests : GameTest
{
	static Transform[] Cubes()
	{
		var cubes = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			cubes[i] = new GameObject("Cube" + i).transform;
			cubes[i].position = new Vector3(3 * i, 0, 0);
		}
		return cubes;
	}

	static bool Home(Transform cube, int i)
	{
		return cube.position.x == 3 * i && cube.position.y == 0;
	}

	[Fact]
	public void ChainMovesTheCubesOneAfterAnotherAndReportsAfterTwoPasses()
	{
		Transform[] cubes = Cubes();
		var demo = Make<TweenChainGUI>();
		demo.cubes = cubes;
		UnityHost.RunFrames(1);
		demo.Play();

		// Each cube's tween goes out and back in 1 s; the chain's pass lasts 3 s.
		UnityHost.RunFrames(25);
		Assert.True(cubes[0].position.y > 7f, cubes[0].position.ToString());
		Assert.True(Home(cubes[1], 1) && Home(cubes[2], 2));
		UnityHost.RunFrames(50);
		Assert.True(Home(cubes[0], 0));
		Assert.False(Home(cubes[1], 1));

		string early = CaptureLog(() => UnityHost.RunFrames(215));
		Assert.DoesNotContain("chain complete", early);
		string log = CaptureLog(() => UnityHost.RunFrames(20));
		Assert.Equal(2, log.Split("chain complete").Length);
		for (int i = 0; i < 3; i++)
			Assert.True(Home(cubes[i], i));
	}

	[Fact]
	public void FlowOverlapsTheCubesAndReportsAfterTwoPasses()
	{
		Transform[] cubes = Cubes();
		var demo = Make<TweenFlowGUI>();
		demo.cubes = cubes;
		UnityHost.RunFrames(1);
		demo.Play();

		// Starts at 0, 0.25 and 0.5 s: at 0.4 s the first two move, the third waits.
		UnityHost.RunFrames(20);
		Assert.False(Home(cubes[0], 0) || Home(cubes[1], 1));
		Assert.True(Home(cubes[2], 2));

		// One pass lasts 1.5 s, two passes 3 s.
		string early = CaptureLog(() => UnityHost.RunFrames(125));
		Assert.DoesNotContain("flow complete", early);
		string log = CaptureLog(() => UnityHost.RunFrames(10));
		Assert.Contains("flow complete", log);
		for (int i = 0; i < 3; i++)
			Assert.True(Home(cubes[i], i));
	}
}

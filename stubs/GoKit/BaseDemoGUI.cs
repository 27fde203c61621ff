// Small replacement for the GoKit tween library (the demos' base behaviour): own code written from the game's calls; not GoKit's code.
using UnityEngine;

/// <summary>Holds a demo's tween; Play, Pause and Restart are what the demo's buttons do with it.</summary>
public class BaseDemoGUI : MonoBehaviour
{
	protected AbstractGoTween _tween;

	public void Play()
	{
		if (_tween != null) _tween.play();
	}

	public void Pause()
	{
		if (_tween != null) _tween.pause();
	}

	public void Restart()
	{
		if (_tween != null) _tween.restart();
	}
}

// Small replacement for the GoKit tween library (the demos' base behaviour): own code written from the game's calls; not GoKit's code.
using UnityEngine;

/// <summary>Holds a demo's tween; Play is what the demo's button does with it.</summary>
public class BaseDemoGUI : MonoBehaviour
{
	protected AbstractGoTween _tween;

	public void Play()
	{
		if (_tween != null) _tween.play();
	}
}

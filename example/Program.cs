using System;
using UnityEngine;
using EscapeEngine;
using EscapeEngine.UILogic;

/// <summary>
/// The start example: plays Unity's part for the first scene, StartMenu, on the Unity stand-in.
/// </summary>
static class Program
{
	static void Main()
	{
		string requested = null;
		UnityHost.LevelRequested += name => requested = name;

		// The StartMenu scene's scripted objects.
		new GameObject("UI Root", typeof(UIRoot), typeof(UIController));
		new GameObject("StartGameInitializerObject", typeof(StartGameInitializerObject));
		StartMenuController menu = new GameObject("StartMenu", typeof(StartMenuController)).GetComponent<StartMenuController>();
		UnityHost.RunFrames(3);

		// The Play button's tap.
		menu.OnPlayButtonClick();
		UnityHost.RunFrames(1);

		Console.WriteLine("Scene asked for: " + requested);
		Console.WriteLine("Actual pack index: " + PackConfigManager.Instance.ActualPackIndex);
	}
}

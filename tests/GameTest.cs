using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts on an empty scene with the bundled settings and no PlayerPrefs, as a fresh install would, on a device that is online.
/// </summary>
public abstract class GameTest : IDisposable
{
	[ModuleInitializer]
	internal static void UseOwnDataFolder()
	{
		string path = Path.Combine(Path.GetTempPath(), "escape-tests-" + Environment.ProcessId);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", path);
	}

	protected GameTest()
	{
		UnityHost.Reset();
		Unibiller.ResetForTests();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Application.lastOpenedURL = null;
		File.Delete(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
		foreach (string dir in new[] { "UserSettings", "ApplicationSettings" })
		{
			string path = Path.Combine(Application.persistentDataPath, dir);
			if (Directory.Exists(path))
				Directory.Delete(path, true);
		}
		ClearCache(typeof(SettingsSystem.UserSettings));
		ClearCache(typeof(SettingsSystem.ApplicationSettings));
	}

	public virtual void Dispose()
	{
		UnityHost.Reset();
	}

	/// <summary>Forgets the settings' in-memory copies, as a new run of the game would.</summary>
	protected static void ClearCache(Type settingsClass)
	{
		object settings = settingsClass.GetField("_settings", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		foreach (string name in new[] { "dataDictionary", "noneKeyDictionary" })
			(settings.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(settings) as IDictionary)?.Clear();
	}

	/// <summary>A scene object holding the given components, as a scene file would.</summary>
	protected static T Make<T>(string name = null) where T : Component
	{
		return new GameObject(name ?? typeof(T).Name, typeof(T)).GetComponent<T>();
	}

	/// <summary>Sets a [SerializeField] field as Unity's scene loader would.</summary>
	protected static void Set(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (f != null)
			{
				f.SetValue(target, value);
				return;
			}
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	protected static object Get(object target, string field)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
			if (f != null)
				return f.GetValue(target);
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	/// <summary>Captures what the game logs (Debug.Log writes to the console).</summary>
	protected static string CaptureLog(Action action)
	{
		TextWriter old = Console.Out;
		var writer = new StringWriter();
		Console.SetOut(writer);
		try { action(); }
		finally { Console.SetOut(old); }
		return writer.ToString();
	}
}

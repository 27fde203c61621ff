// Stand-in for the Unity engine (UnityEngine): not Unity's code; only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public sealed class Application
	{
		static NetworkReachability? reachability;

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "unity-standin-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// This has a setter and defaults to Android, whereas Unity's platform is read-only and
		/// reports the device actually running.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				while (!c.IsNeutralCulture && c.Parent != c && c.Parent != CultureInfo.InvariantCulture) c = c.Parent;
				return Enum.TryParse(c.EnglishName, out SystemLanguage l) ? l : SystemLanguage.Unknown;
			}
		}

		// from the machine's network interfaces unless set
		public static NetworkReachability internetReachability
		{
			get
			{
				// Reachability is checked once and then kept until set, whereas Unity's read-only
				// value follows the device's current connection.
				if (reachability == null)
				{
					reachability = NetworkReachability.NotReachable;
					foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
						if (n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
							reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
				}
				return reachability.Value;
			}
			set { reachability = value; }
		}

		public static string loadedLevelName { get; internal set; }

		// stand-in only: the last URL given to OpenURL (opening it is the device's part)
		public static string lastOpenedURL { get; set; }

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Engine.LoadLevel(name);
		}

		public static void OpenURL(string url)
		{
			Console.Out.WriteLine("OpenURL: " + url);
			lastOpenedURL = url;
		}

		public static void Quit()
		{
			Console.Out.WriteLine("Application.Quit");
			Engine.Broadcast("OnApplicationQuit", null);
		}
	}

	// int values kept in <persistentDataPath>/PlayerPrefs.txt, one "key=value" a line
	public sealed class PlayerPrefs
	{
		internal static Dictionary<string, int> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, int>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int eq = line.LastIndexOf('=');
						if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
					}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> p in Values) lines.Add(p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture));
			File.WriteAllLines(FilePath, lines);
		}
	}

	public sealed class Screen
	{
		/// <summary>
		/// These are fixed at 1920 by 1080 and can be set, whereas Unity's Screen size is read-only
		/// and reports the real display.
		/// </summary>
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	public sealed class Input
	{
		internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// This is true for every frame the key is held, like GetKey, whereas Unity's GetKeyDown is
		/// true only on the frame the key goes down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public sealed class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
		French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
		Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
		ChineseSimplified, ChineseTraditional, Unknown
	}
}

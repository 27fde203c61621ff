// Stand-in for the Unity engine (UnityEngine): not Unity's code; only what the game's scripts call.
//
// Resources reads <AppContext.BaseDirectory>/Resources (the game's src/Resources copied beside the binaries).
// A path has no extension; only a file's last extension is dropped ("a.json" finds "a.json.txt").
// .txt .xml .json .csv -> TextAsset; .wav -> AudioClip; .png -> Texture2D; .prefab -> GameObject template.
//
// Prefab file format (plain text; '#' starts a comment line; two spaces of indent per level):
//   object <Name>                 a GameObject; an indented `object` is a child of the one above it
//     component <TypeName>        full type name (namespace.Type), looked up in every loaded assembly
//       <field> = <value>         a field/property of that component; the value &<ObjectName>/<TypeName> is a
//                                 component of an object of the prefab
// A template is not in the scene: it gets no messages and no Find finds it; Instantiate makes live copies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public sealed class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Root;
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length - 1 && dir != null; i++) dir = Match(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], parts[i]);
			if (dir == null || !Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir))
				if (string.Equals(Path.GetFileNameWithoutExtension(file), parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase))
				{
					Object asset = Asset(file);
					if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
				}
			return null;
		}

		static string Match(string[] entries, string name)
		{
			foreach (string e in entries) if (string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase)) return e;
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = new List<T>();
			string dir = Path.Combine(Root, path);
			if (Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
					if (Asset(file) is T asset) found.Add(asset);
			return found.ToArray();
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> p in new List<KeyValuePair<string, Object>>(loaded))
				if (ReferenceEquals(p.Value, assetToUnload)) loaded.Remove(p.Key);
		}

		static Object Asset(string file)
		{
			if (loaded.TryGetValue(file, out Object asset)) return asset;
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".txt": case ".xml": case ".json": case ".csv":
					asset = new TextAsset(File.ReadAllText(file)); break;
				case ".wav":
					asset = new AudioClip(WavLength(File.ReadAllBytes(file))); break;
				case ".png":
					Texture2D texture = new Texture2D(0, 0);
					texture.LoadImage(File.ReadAllBytes(file));
					asset = texture; break;
				case ".prefab":
					asset = Prefab.Read(File.ReadAllLines(file)); break;
				default:
					return null;
			}
			if (!(asset is GameObject)) asset.name = name;
			return loaded[file] = asset;
		}

		// seconds = size of the "data" chunk / bytes per second of the "fmt " chunk
		static float WavLength(byte[] wav)
		{
			int byteRate = 0;
			for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4) + (BitConverter.ToInt32(wav, i + 4) & 1))
			{
				string id = Encoding.ASCII.GetString(wav, i, 4);
				if (id == "fmt ") byteRate = BitConverter.ToInt32(wav, i + 16);
				if (id == "data") return byteRate == 0 ? 0 : (float)BitConverter.ToInt32(wav, i + 4) / byteRate;
			}
			return 0;
		}
	}

	static class Prefab
	{
		internal static GameObject Read(string[] lines)
		{
			List<GameObject> stack = new List<GameObject>(), all = new List<GameObject>();
			List<Action> references = new List<Action>();
			GameObject root = null, current = null;
			object target = null;
			foreach (string raw in lines)
			{
				string line = raw.Trim();
				if (line.Length == 0 || line[0] == '#') continue;
				int level = (raw.Length - raw.TrimStart().Length) / 2;
				if (line.StartsWith("object "))
				{
					current = new GameObject(line.Substring(7).Trim(), true) { template = true };
					if (level > 0) current.transform.SetParentRaw(stack[level - 1].transform);
					else root = current;
					stack.RemoveRange(level, stack.Count - level);
					stack.Add(current);
					all.Add(current);
					target = current;
				}
				else if (line.StartsWith("component "))
				{
					Type type = FindType(line.Substring(10).Trim());
					target = current.GetComponent(type) ?? current.AddComponent(type);
				}
				else
				{
					int eq = line.IndexOf('=');
					string member = line.Substring(0, eq).Trim(), value = line.Substring(eq + 1).Trim();
					object on = target;
					references.Add(() => Set(on, member, value, all));
				}
			}
			foreach (Action set in references) set();
			return root;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name);
				if (t != null) return t;
			}
			throw new TypeLoadException("Prefab: no type " + name);
		}

		static void Set(object on, string member, string value, List<GameObject> all)
		{
			for (Type t = on.GetType(); t != null; t = t.BaseType)
			{
				BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				FieldInfo f = t.GetField(member, flags);
				if (f != null) { f.SetValue(on, Reference(value, all)); return; }
				PropertyInfo p = t.GetProperty(member, flags);
				if (p != null && p.CanWrite) { p.SetValue(on, Reference(value, all)); return; }
			}
			throw new MissingMemberException(on.GetType().FullName, member);
		}

		// &<ObjectName>/<TypeName>
		static Component Reference(string value, List<GameObject> all)
		{
			string[] parts = value.Substring(1).Split('/');
			GameObject go = all.Find(g => g.name == parts[0]);
			foreach (Component c in go.components) if (c.GetType().FullName == parts[1] || c.GetType().Name == parts[1]) return c;
			return null;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public sealed class AudioClip : Object
	{
		internal AudioClip(float length) { this.length = length; }
		public float length { get; }
	}
}

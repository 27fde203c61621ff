// Stand-in for the Unity engine (UnityEngine): not Unity's code; the host's entry and the engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// Not a Unity API: what the host (start example, tests) drives the stand-in with.
	public static class UnityHost
	{
		public static event Action<string> LevelRequested;

		internal static void RaiseLevelRequested(string name) { LevelRequested?.Invoke(name); }

		public static void RunFrames(int count, float deltaTime = 0.02f)
		{
			for (int i = 0; i < count; i++) Engine.Frame(deltaTime);
		}

		public static void Tap(GameObject target)
		{
			if (target == null || !target.activeInHierarchy) return;
			Collider collider = target.GetComponent<Collider>();
			if (collider == null || collider.enabled) Engine.SendMessage(target, "OnClick");
		}

		public static void PressKey(KeyCode key) { Input.pending.Add(key); }

		public static void SendApplicationPause(bool paused) { Engine.Broadcast("OnApplicationPause", paused); }

		public static void SendApplicationFocus(bool focused) { Engine.Broadcast("OnApplicationFocus", focused); }

		public static void Reset()
		{
			Engine.Clear();
			Input.pending.Clear();
			Input.down.Clear();
			Application.loadedLevelName = null;
			PlayerPrefs.values = null;
		}
	}

	// The engine's state: the scene's objects, message calls, timers, coroutines, scene unloading.
	static class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Timer> Invokes = new List<Timer>();
		internal static readonly List<Routine> Routines = new List<Routine>();
		internal static readonly List<GameObject> Unload = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<string> levels = new List<string>();
		static int frame, levelIndex = -1;
		static double clock;

		internal static void Clear()
		{
			// an OnDestroy may make objects again (a singleton's Instance): they go too
			while (Objects.Exists(go => go.transform.parent == null))
				foreach (GameObject go in Objects.ToArray()) if (go.transform.parent == null) DestroyGameObject(go);
			Objects.Clear();
			Invokes.Clear();
			Routines.Clear();
			Unload.Clear();
			levelIndex = -1;
		}

		internal class Timer { public MonoBehaviour owner; public string method; public double due; }

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public double due;
			public int frame;
		}

		internal static void Register(GameObject go)
		{
			Objects.Add(go);
			foreach (Transform t in go.transform.children) Register(t.gameObject);
		}

		internal static List<Component> AllComponents(bool includeInactive)
		{
			List<Component> all = new List<Component>();
			foreach (GameObject go in Objects)
				if (includeInactive || go.activeInHierarchy) all.AddRange(go.components);
			return all;
		}

		// a message method by name at any visibility, the nearest declaration up the class chain
		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0)) found = m;
			return methods[(type, name)] = found;
		}

		internal static object Send(object target, string name, object arg = null) { Send(target, name, arg, out object result); return result; }

		// Unity logs a script's exception and goes on
		internal static bool Send(object target, string name, object arg, out object result)
		{
			result = null;
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] p = m.GetParameters();
			object[] args = p.Length == 0 ? null : new[] { arg ?? (p[0].ParameterType.IsValueType ? Activator.CreateInstance(p[0].ParameterType) : null) };
			try { result = m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		internal static void SendMessage(GameObject go, string name)
		{
			if (go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed) Send(c, name);
		}

		internal static void Broadcast(string name, object arg)
		{
			foreach (Component c in AllComponents(false)) if (c is MonoBehaviour && !c.destroyed) Send(c, name, arg);
		}

		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b) || b.destroyed) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabledField && !b.destroyed && b.gameObject.activeInHierarchy) EnableOne(b);
		}

		internal static void EnableOne(Behaviour b)
		{
			if (b.enabledCalled) return;
			b.enabledCalled = true;
			Send(b, "OnEnable");
		}

		internal static void DisableOne(Behaviour b)
		{
			if (!b.enabledCalled) return;
			b.enabledCalled = false;
			Send(b, "OnDisable");
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				Wake(c);
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.activeInHierarchy) Activate(t.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is Behaviour b) DisableOne(b);
				Routines.RemoveAll(r => r.owner == c);
			}
			foreach (Transform t in go.transform.children.ToArray()) Deactivate(t.gameObject);
		}

		internal static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed || go.dying) return;
			go.dying = true;
			if (go.activeInHierarchy) Deactivate(go);
			List<GameObject> tree = new List<GameObject>();
			Subtree(go, tree);
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray())
					if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
			go.transform.SetParentRaw(null);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.components) Forget(c);
				g.destroyed = true;
				Objects.Remove(g);
			}
		}

		static void Subtree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform t in go.transform.children) Subtree(t.gameObject, tree);
		}

		internal static void DestroyComponent(Component c)
		{
			if (c is Transform) return;
			if (c is Behaviour b)
			{
				DisableOne(b);
				if (b.awoken) Send(b, "OnDestroy");
			}
			c.gameObject.components.Remove(c);
			Forget(c);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			Invokes.RemoveAll(t => t.owner == c);
			Routines.RemoveAll(r => r.owner == c);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float seconds)
		{
			Invokes.Add(new Timer { owner = owner, method = method, due = clock + seconds });
		}

		static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner, routine = routine };
			Routines.Add(r);
			Step(r);
		}

		// runs a coroutine to its next yield
		static void Step(Routine r)
		{
			r.frame = frame;
			bool moved;
			try { moved = r.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); moved = false; }
			// Only WaitForSeconds delays; any other yielded value, a nested IEnumerator or
			// Coroutine included, resumes on the next frame, where Unity would wait for the inner
			// routine to finish.
			if (moved) r.due = r.routine.Current is WaitForSeconds w ? clock + w.seconds : clock;
			else Routines.Remove(r);
		}

		internal static void LoadLevel(string name)
		{
			// The index later passed to OnLevelWasLoaded is the order in which names were first
			// requested here, not the build-settings index Unity gives.
			if (!levels.Contains(name)) levels.Add(name);
			levelIndex = levels.IndexOf(name);
			Unload.AddRange(Objects);
			// No scene is read from disk: the host's LevelRequested handler must build the new
			// level's objects, and only the objects listed just before it runs are destroyed at
			// Frame's next unload step.
			UnityHost.RaiseLevelRequested(name);
		}

		// the old scene's objects go (kept ones stay), then the survivors hear OnLevelWasLoaded
		static void ProcessUnload()
		{
			if (levelIndex < 0) return;
			GameObject[] old = Unload.ToArray();
			Unload.Clear();
			foreach (GameObject go in old)
			{
				bool kept = false;
				for (Transform t = go.transform; t != null; t = t.parent) kept |= t.gameObject.keep;
				if (!kept) DestroyGameObject(go);
			}
			int index = levelIndex;
			levelIndex = -1;
			Broadcast("OnLevelWasLoaded", index);
		}

		internal static void Frame(float deltaTime)
		{
			frame++;
			clock += deltaTime;
			Time.deltaTime = deltaTime;
			Input.down.Clear();
			Input.down.UnionWith(Input.pending);
			Input.pending.Clear();
			ProcessUnload();
			foreach (Component c in AllComponents(false))
				if (c is MonoBehaviour mb && !mb.started && mb.enabledCalled && !mb.destroyed)
				{
					mb.started = true;
					if (Send(mb, "Start") is IEnumerator routine) StartRoutine(mb, routine);
				}
			foreach (Component c in AllComponents(false))
				if (c is MonoBehaviour mb && mb.started && mb.enabledCalled && !mb.destroyed) Send(mb, "Update");
			foreach (Timer t in Invokes.ToArray())
				if (clock >= t.due - 1e-6 && Invokes.Remove(t) && !t.owner.destroyed) Send(t.owner, t.method);
			foreach (Routine r in Routines.ToArray())
				if (Routines.Contains(r) && r.frame != frame && clock >= r.due - 1e-6) Step(r);
			ProcessUnload();
			Input.down.Clear();
		}
	}
}

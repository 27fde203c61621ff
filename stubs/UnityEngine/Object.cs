// Stand-in for the Unity engine (UnityEngine): not Unity's code; only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public string name
		{
			get { return this is Component c && c.gameObject != null ? c.gameObject.name : _name; }
			set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else _name = value; }
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public override bool Equals(object o)
		{
			if (o == null) return destroyed;
			return o is Object other ? this == other : false;
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return Cloner.Clone(go);
			if (original is Component c)
			{
				Cloner.Clone(c.gameObject, out Dictionary<object, object> map);
				return (Object)map[c];
			}
			Object o = (Object)Activator.CreateInstance(original.GetType(), true);
			Cloner.CopyFields(original, o, new Dictionary<object, object>());
			o._name = original._name;
			return o;
		}

		public static void Destroy(Object obj)
		{
			// Destruction happens at once here: OnDestroy runs and the object compares equal to
			// null before Destroy returns, whereas Unity puts off destroying until after the
			// current Update loop.
			if (IsNull(obj)) return;
			if (obj is GameObject go) Engine.DestroyGameObject(go);
			else if (obj is Component c) Engine.DestroyComponent(c);
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			// Unity accepts only a root GameObject or a component on one and warns otherwise; this
			// stub instead keeps the whole tree of the target's root.
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in Engine.AllComponents(false))
				if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) return c;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> found = new List<Object>();
			// Only objects registered in the scene are searched, inactive ones included, so prefab
			// templates, ScriptableObjects and other loaded assets are left out, unlike Unity's
			// FindObjectsOfTypeAll, which also returns assets.
			foreach (GameObject go in Engine.Objects)
			{
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	// Instantiate's copy: Unity's serialization rule (public or [SerializeField] fields of serializable types; private
	// ones too in the stand-in's own classes), references into the original remapped to their copies; other fields
	// keep the values the copy's constructor gave them.
	static class Cloner
	{
		public static GameObject Clone(GameObject original) { return Clone(original, out _); }

		public static GameObject Clone(GameObject original, out Dictionary<object, object> map)
		{
			map = new Dictionary<object, object>();
			GameObject copy = Build(original, null, map);
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = original.transform.position;
			copy.transform.localRotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			Engine.Register(copy);
			if (copy.activeInHierarchy) Engine.Activate(copy);
			return copy;
		}

		static GameObject Build(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go.activeSelf = src.activeSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			if (parent != null) t.SetParentRaw(parent);
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				if (c is Behaviour b) ((Behaviour)n).enabledField = b.enabledField;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children) Build(child.gameObject, t, map);
			return go;
		}

		public static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool own = t.Assembly == typeof(Object).Assembly;
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !(own || f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
					if (!Serializable(f.FieldType)) continue;
					f.SetValue(dst, Copy(f.GetValue(src), map, depth));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.Assembly == typeof(object).Assembly) return false;
			return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Copy(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (v is Array a)
			{
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, depth), i);
				return r;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList r = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) r.Add(Copy(e, map, depth));
				return r;
			}
			if (v.GetType().IsValueType || depth > 7 || v.GetType().Assembly == typeof(object).Assembly || v is Delegate) return v;
			object n = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, n, map, depth + 1);
			return n;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.Send(o, "Awake");
			Engine.Send(o, "OnEnable");
			return o;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Fixed at true; Unity gives false in a player built without the development option.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("LogWarning: " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("LogError: " + message); }
		/// <summary>
		/// Messages go to standard output with a text prefix instead of Unity's log, and an
		/// exception's lines are joined with " | " into one line.
		/// </summary>
		public static void LogException(Exception exception) { Console.Out.WriteLine("LogError: " + exception.ToString().Replace(Environment.NewLine, " | ")); }
	}
}

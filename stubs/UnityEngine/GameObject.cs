// Stand-in for the Unity engine (UnityEngine): not Unity's code; only what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, template, dying;
		readonly Transform _transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			Engine.Register(this);
			foreach (Type t in components) AddComponent(t);
		}

		// a GameObject outside the scene (prefab parts, copies under construction)
		internal GameObject(string name, bool detached)
		{
			this.name = name;
			_transform = new Transform();
			_transform.gameObject = this;
			this.components.Add(_transform);
		}

		public Transform transform { get { return _transform; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here, whereas Unity throws when the tag is not defined
		/// in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy
		{
			get { return !destroyed && !template && activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		// active ignoring scene membership (so a prefab template's parts count as active)
		internal bool ActiveTree { get { return !destroyed && activeSelf && (_transform.parent == null || _transform.parent.gameObject.ActiveTree); } }

		public void SetActive(bool value)
		{
			if (value == activeSelf || destroyed) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) Engine.Activate(this);
			else if (was && !activeInHierarchy) Engine.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component[] GetComponents(Type type) { return Collect(type, false, false); }

		public T GetComponentInChildren<T>()
		{
			Component[] found = Collect(typeof(T), true, false);
			return found.Length > 0 ? (T)(object)found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return (T[])(object)Collect(typeof(T), true, includeInactive); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect(type, true, includeInactive); }

		// own object first, then children depth first; the result array is of the asked type
		internal Component[] Collect(Type type, bool children, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Walk(this, type, children, includeInactive, found);
			Array result = Array.CreateInstance(type.IsInterface || type.IsValueType ? typeof(Component) : type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return result as Component[] ?? found.ToArray();
		}

		static void Walk(GameObject go, Type type, bool children, bool includeInactive, List<Component> found)
		{
			if (children && !includeInactive && !go.ActiveTree) return;
			foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			if (children) foreach (Transform t in go._transform.children) Walk(t.gameObject, type, true, includeInactive, found);
		}

		public static GameObject Find(string name)
		{
			// A name containing '/' is matched whole here, whereas Unity reads it as a path down
			// the hierarchy.
			foreach (GameObject go in Engine.Objects) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here, whereas Unity throws for an undefined
			// tag.
			foreach (GameObject go in Engine.Objects) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): not Unity's code; only what the game's scripts call.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
		public Transform transform { get { return _gameObject.transform; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return _gameObject.GetComponents(type); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return _gameObject.GetComponentsInChildren(t, includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true, awoken, enabledCalled;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (!destroyed && awoken && gameObject.activeInHierarchy)
				{
					if (value) Engine.EnableOne(this); else Engine.DisableOne(this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public MonoBehaviour() { }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}

	// a device: plays nothing, keeps its state
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play here only logs the clip and sets isPlaying, which stays true until Pause or Stop
		/// even for a clip that does not loop, whereas Unity clears it when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; Debug.Log("AudioSource plays " + (clip != null ? clip.name : "nothing") + (loop ? " (loop)" : "")); }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}
}

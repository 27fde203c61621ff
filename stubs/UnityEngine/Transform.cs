// Stand-in for the Unity engine (UnityEngine): not Unity's code; only what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		// scale of the whole chain (rotations are not folded into it)
		Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition); }
			set { localPosition = _parent == null ? value : Vector3.Unscale(Quaternion.Inverse(_parent.rotation) * (value - _parent.position), _parent.lossyScale); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (value == _parent) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				bool was = gameObject.activeInHierarchy;
				SetParentRaw(value);
				position = pos;
				rotation = rot;
				localScale = _parent == null ? scale : Vector3.Unscale(scale, _parent.lossyScale);
				if (!was && gameObject.activeInHierarchy) Engine.Activate(gameObject);
				else if (was && !gameObject.activeInHierarchy) Engine.Deactivate(gameObject);
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if ((object)_parent != null) _parent.children.Remove(this);
			_parent = value;
			if ((object)value != null) value.children.Add(this);
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }
	}
}

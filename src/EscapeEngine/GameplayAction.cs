/*
 * Base class for gameplay actions: subclasses override the empty Invoke, and ID lazily supplies a
 * GOID.
 */
using Utilities;
using Utilities.GOID;
using UnityEngine;

namespace EscapeEngine {
	public class GameplayAction : ScriptableObject
	{
		[SerializeField][HideInInspector]
	    private GOID    _goid  = null;

		public GOID ID {
			get {
				// A GOID that is missing or has an empty Name is replaced with a new one on this
				// access.
				if (_goid == null || string.IsNullOrEmpty(_goid.Name))
				{
					_goid = new GOID(this);
				}
				return _goid;
			}
		}
		
	    public virtual void Invoke()
	    {

	    }
	}

}

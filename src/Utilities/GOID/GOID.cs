/*
 * Serializable identity for a GameplayAction or a GameObject. It pairs a prefix naming the
 * object's kind with a numeric ID kept by UniqueGOIDManager. Both constructors register the target
 * with the manager at once. ID asks the manager again on every read rather than storing a value,
 * and Name joins the prefix with the object's name.
 */
using System;
using UnityEngine;

using EscapeEngine;
using EscapeEngine.Minigame;


namespace Utilities.GOID
{
	[System.Serializable]
	public class GOID
	{
		public GOID( GameplayAction ga )
		{
			_ga = ga;
			_prefix = "[GameplayAction] ";
			MonoSingleton<UniqueGOIDManager>.Instance.GetObjectID(_ga);
		}

		public GOID( GameObject go )
		{
			_go = go;
			var gp = go.GetComponent<GameplayObject>();
			var io = go.GetComponent<InventoryObject>();
			var mg = go.GetComponent<EscapeEngine.Minigame.Minigame>();
			var loc = go.GetComponent<EscapeEngine.Location>();
			var tto = go.GetComponent<TouchTonnelObject>();

			// Only the combination of all three components is rejected. Any other mix resolves to
			// the first match in the order below, so a GameObject with InventoryObject and
			// Location gets the Inventory prefix.
			if( gp != null && io != null && mg != null )
				throw new NotSupportedException( "Components GameplayObject, InventoryObject and Minigame in one GameObject are not supported" );

			if( gp != null )
				_prefix = "[Gameplay] ";
			else if( io != null )
				_prefix = "[Inventory] ";
			else if( mg != null )
				_prefix = "[Minigame] ";
			else if ( loc != null)
				_prefix = "[Location] ";
			else if( tto != null )
				_prefix = "[TouchTonnel] ";
			else
				throw new NotImplementedException( "Component GameplayObject, InventoryObject or Minigame in GameObject are not implemented" );

			MonoSingleton<UniqueGOIDManager>.Instance.GetObjectID(_go);
		}

		public string Name
		{
			get
			{
				if( _go != null )
					return _prefix + _go.name;
				if( _ga != null )
					return _prefix + _ga;

				return string.Empty;
			}
		}
		public int ID
		{
			get
			{
				if( _go != null )
					return MonoSingleton<UniqueGOIDManager>.Instance.GetObjectID(_go);
				if( _ga != null )
					return MonoSingleton<UniqueGOIDManager>.Instance.GetObjectID(_ga);

				// -1 when neither a GameObject nor a GameplayAction is set.
				return -1;
			}
		}

		public override string ToString()
		{
			return string.Format( "{0}, ID: {1}", Name, ID );
		}

		[SerializeField]
		private string _id;
		[SerializeField]
		private string _prefix;
		[SerializeField]
		private GameObject _go;
		[SerializeField]
		private GameplayAction _ga;

	}
}

/*
 * Gives its GameObject a cached GOID, recreating it whenever the cached one is null or has an
 * empty Name.
 */
using UnityEngine;
using Utilities.GOID;

namespace Utilities.GOID
{
	[ExecuteInEditMode]
	public class GOIDComponent : MonoBehaviour
	{
		public GOID ID
		{
			get
			{
				if( _goid == null || string.IsNullOrEmpty(_goid.Name) )
					_goid = new GOID( gameObject );

				return _goid;
			}
		}

		[HideInInspector]
		[SerializeField]
		private GOID _goid;
	}
}

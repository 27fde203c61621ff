using System;
using System.Collections.Generic;
using UnityEngine;

using EscapeEngine;

namespace Utilities.GOID
{
	public class UniqueGOIDManager : MonoSingleton<UniqueGOIDManager>
	{
		private static System.Random rnd = new System.Random();
		[SerializeField]
		private List<IDContainder> idIDContainderList = new List<IDContainder>();

		public int GetObjectID(UnityEngine.Object obj)
		{
			int id = -1;

			// Entries whose object was destroyed are dropped first. Equals(null) catches destroyed
			// Unity objects that are not C# null.
			int index = -1;
		    //remove references missed because of deletion of referenced objects
		    for (int i = idIDContainderList.Count - 1; i >= 0; i-- )
		    {
			    // The loop walks backwards so that RemoveAt does not skip the entry after a
			    // removed one.
			    var o = idIDContainderList[i].Object;
				//HACK fix here - bug of comparison of objects in Unity
				//obj does not work, because of cast to bool in Unity 
				if ((o == null) || (o.Equals(null)))
				{
					idIDContainderList.RemoveAt(i);
				}			    
		    }

			for (int i = 0; i < idIDContainderList.Count; i++)
			{
				var pair = idIDContainderList[i];

				if (pair.Object == obj)
				{
					id = pair.ID;
					index = i;
					break;
				}
			}

			if (index != -1)
			{
				// If a later entry has the same ID, obj's own entries are removed and a fresh ID is
				// issued for obj.
				var last = idIDContainderList.FindLastIndex((el => el.ID == id));
				if (index != last)
				{
					idIDContainderList.RemoveAll(el => el.Object == obj);
					id=-1;
					
					Debug.Log(string.Format("duplicate found for obj {0}", obj));
				}
			}

			if (id != -1) 
			{
				return id;
			}

			// The range is 0 to Int32.MaxValue-2, so -1 always stays free as the "none" marker.
			id = rnd.Next(0, Int32.MaxValue-1);

			// It retries until the ID is not held by any entry.
			while (idIDContainderList.FindIndex(el => el.ID == id) != -1)
				id = rnd.Next(0, Int32.MaxValue-1);

			idIDContainderList.Add(new IDContainder{ ID = id, Object = obj });

			Debug.Log(string.Format("new id {0} for obj {1}", id, obj));

			return id;
		}

		public static GOID CreateID(GameObject go)
		{
			return new GOID( go );
		}

		[Serializable]
		private class IDContainder
		{
			public int ID;
			public UnityEngine.Object Object;
		}
	}
}

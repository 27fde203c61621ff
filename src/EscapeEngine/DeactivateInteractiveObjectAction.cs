/*
 * Deactivates gameplay objects when invoked: either the single ActionObject or, when IsGroupAction
 * is set, every member of the group named GroupName in LevelGroupManager.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {

	[Serializable]
	public class DeactivateInteractiveObjectAction : GameplayAction
	{
		[SerializeField]
		public InteractiveObject 	ActionObject		= null; 
		[SerializeField]
		public bool					IsGroupAction       = false;
		[SerializeField]
		public string				GroupName;
		[SerializeField]
		public GroupManager 		LevelGroupManager   = null;

		public override void Invoke()
	    {
	        // Only the fields of the chosen mode are read; ActionObject is ignored for group
	        // actions, and the group fields are ignored otherwise.
	        if (!IsGroupAction)
	        {
	            Debug.Log("ACTION! Deactivate object: " + ActionObject.ID.Name);
	            ActionObject.DeactivateObject();
	        }
	        else
	        {
	            Group actionGroup = LevelGroupManager.GetGroup(GroupName);

	            for (int i = 0; i < actionGroup.Members.Count; i++)
	            {
	                GameplayObject obj = actionGroup.Members[i];
	                Debug.Log("ACTION! Deactivate object: " + obj.ID.Name);
	                obj.DeactivateObject();
	            }
	        }
	    }
	}
}

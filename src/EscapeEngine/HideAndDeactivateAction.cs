/*
 * Hides and then deactivates gameplay objects: either ActionObject alone or, when IsGroupAction is
 * set, each member of the group GroupName from LevelGroupManager.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {

	/// <summary>
	/// Hide and deactivate actions. Can apply action to entire group.
	/// </summary>
	[Serializable]
	public class HideAndDeactivateAction : GameplayAction {
		
	    [SerializeField]
	    public GameplayObject 	ActionObject		= null; 
		[SerializeField]
		public bool				IsGroupAction       = false;
		[SerializeField]
		public string			GroupName;
		[SerializeField]
		public GroupManager 		LevelGroupManager   = null;

		public HideAndDeactivateAction()
		{
		}
		
	    public override void Invoke()
	    {
	        // Only the fields of the chosen mode are read; the group fields are ignored for a
	        // single object, and ActionObject is ignored for a group.
	        if (!IsGroupAction)
	        {
	            Debug.Log("ACTION! Hide & Deactivate: " + ActionObject.ID.Name);
	            // Hiding runs before deactivating for each object, in both modes.
	            ActionObject.HideObject();
	            ActionObject.DeactivateObject();
	        }
	        else
	        {
	            // The group is looked up on every Invoke and its members are handled one by one in
	            // list order, so an empty group changes nothing.
	            Group actionGroup = LevelGroupManager.GetGroup(GroupName);

	            for (int i = 0; i < actionGroup.Members.Count; i++)
	            {
					Debug.Log("ActionGroup = " + actionGroup);
					Debug.Log("ActionGroup.count = " + actionGroup.Members.Count);
	                GameplayObject obj = actionGroup.Members[i];
	                Debug.Log("ACTION! Hide & Deactivate: " + obj.ID.Name);
	                obj.HideObject();
	                obj.DeactivateObject();
	            }
	        }
	    }
	}
}

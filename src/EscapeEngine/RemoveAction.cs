/*
 * Calls Remove on ActionObject or, when IsGroupAction is set, on each member of the group
 * GroupName looked up in LevelGroupManager.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {

	/// <summary>
	/// Remove action. Can apply action to entire group.
	/// </summary>
	[Serializable]
	public class RemoveAction : GameplayAction {

	    /// <summary>
	    /// Single mode takes an InteractiveObject, while group mode calls Remove on GameplayObject
	    /// members.
	    /// </summary>
	    [SerializeField]
	    public InteractiveObject 	ActionObject		= null; 
		[SerializeField]
		public bool					IsGroupAction       = false;
		[SerializeField]
		public string				GroupName;
		[SerializeField]
		public GroupManager 		LevelGroupManager   = null;
		
		public RemoveAction()
		{
		}
		
	    public override void Invoke()
	    {
	        // Only the fields of the chosen mode are read; the other mode's fields are ignored.
	        if (!IsGroupAction)
	        {
	            Debug.Log("ACTION! Remove: " + ActionObject.ID.Name);
	            ActionObject.Remove();
	        }
	        else
	        {
	            Group actionGroup = LevelGroupManager.GetGroup(GroupName);

	            // Members are handled in list order, and an empty group changes nothing.
	            for (int i = 0; i < actionGroup.Members.Count; i++)
	            {
	                GameplayObject obj = actionGroup.Members[i];
	                Debug.Log("ACTION! Remove: " + obj.ID.Name);
	                obj.Remove();
	            }
	        }
	    }
	}
}

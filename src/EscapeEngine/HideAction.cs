/*
 * Hides gameplay objects by calling HideObject, either on ActionObject or, when IsGroupAction is
 * set, on each member of the group GroupName looked up in LevelGroupManager.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {
	
	[Serializable]
	public class HideAction : GameplayAction {
		
	    [SerializeField]
	    public GameplayObject 	ActionObject		= null; 
		[SerializeField]
		public bool				IsGroupAction       = false;
		[SerializeField]
		public string			GroupName;
		[SerializeField]
		public GroupManager 		LevelGroupManager   = null;
		
		public HideAction()
		{
		}
		
	    public override void Invoke()
	    {
	        if (!IsGroupAction)
	        {
	            Debug.Log("ACTION! Hide: " + ActionObject.ID.Name);
	            ActionObject.HideObject();
	        }
	        else
	        {
	            // The group is looked up anew on every Invoke rather than cached, and its members
	            // are visited in list order.
	            Group actionGroup = LevelGroupManager.GetGroup(GroupName);

	            for (int i = 0; i < actionGroup.Members.Count; i++)
	            {
	                GameplayObject obj = actionGroup.Members[i];
	                Debug.Log("ACTION! Hide: " + obj.ID.Name);
	                obj.HideObject();
	            }
	        }
	    }
	}
}

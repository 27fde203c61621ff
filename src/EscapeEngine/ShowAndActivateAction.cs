/*
 * Shows and then activates gameplay objects: either ActionObject alone or, when IsGroupAction is
 * set, each member of the group GroupName from LevelGroupManager.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {

	/// <summary>
	/// Show and activate action.
	/// </summary>
	[Serializable]
	public class ShowAndActivateAction : GameplayAction {
		
	    [SerializeField]
	    public GameplayObject 	ActionObject		= null; 
		[SerializeField]
		public bool				IsGroupAction       = false;
		[SerializeField]
		public string			GroupName;
		[SerializeField]
		public GroupManager 		LevelGroupManager   = null;

		public ShowAndActivateAction()
		{
		}
		
	    public override void Invoke()
	    {
	        if (!IsGroupAction)
	        {
	            Debug.Log("ACTION! Show & Activate: " + ActionObject.ID.Name);
	            // Showing runs before activating on each object in both modes, the mirror of
	            // HideAndDeactivateAction, which hides before it deactivates.
	            ActionObject.ShowObject();
	            ActionObject.ActivateObject();
	        }
	        else
	        {
	            // Members are visited in list order, and an empty group makes the action do
	            // nothing.
	            Group actionGroup = LevelGroupManager.GetGroup(GroupName);

	            for (int i = 0; i < actionGroup.Members.Count; i++)
	            {
	                GameplayObject obj = actionGroup.Members[i];
	                Debug.Log("ACTION! Show & Activate: " + obj.ID.Name);
	                obj.ShowObject();
	                obj.ActivateObject();
	            }
	        }
	    }
	}

}

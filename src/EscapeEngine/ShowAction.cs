/*
 * Calls ShowObject on ActionObject or, when IsGroupAction is set, on each member of the group
 * GroupName, looked up in LevelGroupManager at invoke time.
 */
using System;
using UnityEngine;

using EscapeEngine;

namespace EscapeEngine {

	/// <summary>
	/// Show action. Can apply action to entire group.
	/// </summary>	

	[Serializable]
	public class ShowAction : GameplayAction {

	    [SerializeField]
	    public GameplayObject 	ActionObject		= null; 
		[SerializeField]
		public bool				IsGroupAction       = false;
		[SerializeField]
		public string			GroupName;
		[SerializeField]
		public GroupManager 		LevelGroupManager   = null;

		public ShowAction()
		{
		}

		public override void Invoke()
	    {
	        // With IsGroupAction false, only ActionObject is used and the group fields are
	        // ignored; with it true, ActionObject is ignored.
	        if (!IsGroupAction)
	        {
	            Debug.Log("ACTION! Show: " + ActionObject.ID.Name);
	            ActionObject.ShowObject();
	        }
	        else
	        {
	            Group actionGroup = LevelGroupManager.GetGroup(GroupName);

	            for (int i = 0; i < actionGroup.Members.Count; i++)
	            {
	                GameplayObject obj = actionGroup.Members[i];
	                Debug.Log("ACTION! Show: " + obj.ID.Name);
	                obj.ShowObject();
	            }
	        }
	    }
	}
}

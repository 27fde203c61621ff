/*
 * Gameplay action that activates either the assigned InteractiveObject or every member of a named
 * group, depending on IsGroupAction, and logs each object's name before activating it.
 */
using System;

using UnityEngine;

namespace EscapeEngine
{
    [Serializable]
    public class ActivateInteractiveObjectAction : GameplayAction
    {
        [SerializeField]
        public InteractiveObject ActionObject = null;
		[SerializeField]
		public bool IsGroupAction;
		[SerializeField]
		public string GroupName;
		[SerializeField]
		public GroupManager LevelGroupManager;

        public override void Invoke()
        {
            if (!IsGroupAction)
			{
				Debug.Log("ACTION! Activate object: " + ActionObject.ID.Name);
				ActionObject.ActivateObject();
			}
			else
			{
				// The group is looked up by name on every Invoke and its members are activated in
				// list order. ActionObject is ignored in this branch.
				Group interactiveObjectGroup = LevelGroupManager.GetGroup(GroupName);
				for (int iterObj = 0; iterObj < interactiveObjectGroup.Members.Count; iterObj++)
				{
					GameplayObject gameplayObject = interactiveObjectGroup.Members[iterObj];
					Debug.Log("ACTION! Activate object: " + gameplayObject.ID.Name);
					gameplayObject.ActivateObject();
				}
			}
        }
    }
}

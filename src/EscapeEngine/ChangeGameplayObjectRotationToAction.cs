/*
 * Gameplay action that sets Rotation to the absolute RotationDegrees on one object or on all
 * members of a named group, depending on IsGroupAction.
 */
using System;

using UnityEngine;

namespace EscapeEngine
{
    [Serializable]
	public class ChangeGameplayObjectRotationToAction : GameplayAction
	{
		[SerializeField]
		public GameplayObject ActionObject = null;
		[SerializeField]
		public int RotationDegrees = 0;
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
				Debug.Log("ACTION! Change rotation to: " + ActionObject.ID.Name);
				ActionObject.Rotation = RotationDegrees;
			}
			else
			{
				// Group mode ignores ActionObject and gives every member the same angle, whatever
				// each member's rotation was before.
				Group interactiveObjectGroup = LevelGroupManager.GetGroup(GroupName);
				for (int iterObj = 0; iterObj < interactiveObjectGroup.Members.Count; iterObj++)
				{
					GameplayObject gameplayObject = interactiveObjectGroup.Members[iterObj];
					Debug.Log("ACTION! Change rotation to: " + gameplayObject.ID.Name);
					gameplayObject.Rotation = RotationDegrees;
				}
			}
        }
    }
}

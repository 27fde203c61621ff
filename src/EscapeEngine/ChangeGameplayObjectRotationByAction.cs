/*
 * Gameplay action that turns one object, or every member of a named group, by RotationDegrees
 * relative to its current Rotation; IsGroupAction picks the mode.
 */
using System;

using UnityEngine;

namespace EscapeEngine
{
	[Serializable]
	public class ChangeGameplayObjectRotationByAction : GameplayAction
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
				Debug.Log("ACTION! Change rotation by: " + ActionObject.ID.Name);
				// No wrapping is done here: with Rotation 270 and RotationDegrees 90 the setter
				// receives 360, and a negative RotationDegrees subtracts.
				ActionObject.Rotation = ActionObject.Rotation + RotationDegrees;
			}
			else
			{
				// Group mode ignores ActionObject; the group is fetched by name on each Invoke and
				// every member gets the same increment.
				Group interactiveObjectGroup = LevelGroupManager.GetGroup(GroupName);
				for (int iterObj = 0; iterObj < interactiveObjectGroup.Members.Count; iterObj++)
				{
					GameplayObject gameplayObject = interactiveObjectGroup.Members[iterObj];
					Debug.Log("ACTION! Change rotation by: " + gameplayObject.ID.Name);
					gameplayObject.Rotation = gameplayObject.Rotation + RotationDegrees;
				}
			}
        }
    }
}

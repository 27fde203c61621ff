/*
 * Keeps an inspector-configured list of named groups of gameplay objects and looks one up by name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EscapeEngine
{
    [System.Serializable]
    public class Group
    {
        [SerializeField]
        private string groupName;
        [SerializeField]
        private List<GameplayObject> members;

        public string GroupName
        {
            get
            {
                return groupName;
            }
        }

        public List<GameplayObject> Members
        {
            get
            {
                return members;
            }
        }
    }

    public class GroupManager : MonoBehaviour
    {
        /// <summary>
        /// Filled in the Unity inspector; GroupsList exposes this same list, not a copy.
        /// </summary>
        [SerializeField]
        private List<Group> groupsList;

        public List<Group> GroupsList
        {
            get
            {
                return groupsList;
            }
        }

        /// <summary>
        /// Linear scan that returns the first group whose name matches exactly (ordinal,
        /// case-sensitive). It returns null when no group matches or the list is empty.
        /// </summary>
        public Group GetGroup(string groupName)
        {
            for (int i = 0; i < GroupsList.Count; i++)
            {
                Group group = GroupsList[i];
                if (string.Equals(groupName, group.GroupName))
                {
                    return group;
                }
            }
            return null;
        }
    }
}

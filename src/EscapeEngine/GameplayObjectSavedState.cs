using System.Collections.Generic;
using EscapeEngine.Math;

namespace EscapeEngine
{
    /// <summary>
    /// Represents a savable state for a GameplayObject.
    /// </summary>
    public class GameplayObjectSavedState
    {
        /// <summary>
        /// The fields are readonly, so a snapshot cannot change after it is taken. Vector2i is a
        /// struct, so the position is copied by value.
        /// </summary>
        private readonly Vector2i _position;
        private readonly int _rotation;
        private readonly bool _isActive;
        private readonly bool _isVisible;
        private readonly List<int> _operationsIds;

        /// <summary>
        /// Initializes a savable instance of GameplayObject.
        /// </summary>
        /// <param name="gameplayObject">The GameplayObject to save as state.</param>
        public GameplayObjectSavedState(GameplayObject gameplayObject)
        {
            _position = gameplayObject.Position;
            _rotation = gameplayObject.Rotation;
            _isActive = gameplayObject.IsActive;
            _isVisible = gameplayObject.IsVisible;
            // The list is kept exactly as GetOperationsIDs returns it.
            _operationsIds = gameplayObject.GetOperationsIDs();
        }

        public Vector2i position
        {
            get { return _position; }
        }

        public int rotation
        {
            get { return _rotation; }
        }

        public bool isActive
        {
            get { return _isActive; }
        }

        public bool isVisible
        {
            get { return _isVisible; }
        }

        public List<int> operationsIds
        {
            get { return _operationsIds; }
        }

        /// <summary>
        /// Load a savable GameplayObjectState in an existing GameplayObject instance.
        /// </summary>
        /// <param name="data">The state to Load.</param>
        /// <param name="gameplayObject">The GameplayObject instance on wich to write the savable state.</param>
        public static void Load(GameplayObjectSavedState data, ref GameplayObject gameplayObject)
        {
            // Writes back position, rotation and the two flags, and keeps only the snapshot's
            // operations.
            gameplayObject.Position = data._position;
            gameplayObject.Rotation = data._rotation;
            gameplayObject.IsActive = data._isActive;
            gameplayObject.IsVisible = data._isVisible;
            gameplayObject.RemoveFinishedOperations(data._operationsIds);
        }
    }
}

using EscapeEngine.Math;

namespace EscapeEngine
{
	/// <summary>
	/// Класс сохранённого состояния игрового объекта.
	/// </summary>
	internal sealed class GameplayObjectSavedState {
		/// <summary>
		/// Snapshot taken when the object wakes; Reset rolls the object back to these values.
		/// </summary>
		private readonly GameplayObject _gameplayObject;

		public GameplayObjectSavedState( GameplayObject gameplayObject ) {
			_gameplayObject = gameplayObject;
			// Store runs only for objects implementing IXmlSerialization; otherwise every property
			// keeps its default value.
			if( _gameplayObject is IXmlSerialization ) {
				GameplayObjectSerialization go = ( ( IXmlSerialization )_gameplayObject ).GetSerializationObject() as GameplayObjectSerialization;
				Store( go );
			}
		}

		public Vector2i position { get; private set; }
		public int rotation { get; private set; }
		public bool isActive { get; private set; }
		public bool isVisible { get; private set; }
		public string[] operationsIds { get; private set; }

		private void Store( GameplayObjectSerialization gameplayObjectSerialization ) {
            position = _gameplayObject.Position;
            rotation = _gameplayObject.Rotation;
            operationsIds = _gameplayObject.GetOperationsIDs();
            isActive = _gameplayObject.IsActive;
            isVisible = _gameplayObject.IsVisible;
		}

		/// <summary>
		/// Passed by ref, but only the object's properties change, never the reference itself.
		/// </summary>
		public static void Load( GameplayObjectSavedState state, ref GameplayObject gameplayObject ) {
			gameplayObject.Position = state.position;
			gameplayObject.Rotation = state.rotation;
			gameplayObject.IsActive = state.isActive;
			gameplayObject.IsVisible = state.isVisible;
			// Only the operations listed in the snapshot survive; restoring cannot bring back
			// operations removed after the snapshot.
			gameplayObject.RemoveFinishedOperations( state.operationsIds );
		}
	}
}

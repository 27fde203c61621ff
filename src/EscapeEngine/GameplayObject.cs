/*
 * A clickable scene object whose integer grid position and rotation mirror its transform, whose
 * active state is its collider's enabled flag, and whose state can be saved to XML, restored and
 * reset. OnClick runs only the selected inventory item's operations when one is selected, and
 * otherwise runs the simple-click operations followed by the first-click or repeat-click ones.
 * Awake snaps the transform to the integer properties and takes a snapshot that Reset returns to.
 * Save and SaveSavedState write the same per-ID file, one with the current state and one with the
 * snapshot, and Restore applies such data back.
 */
using System;
using System.IO;
using EscapeEngine.Math;
using EscapeEngine.EventArgs;
using UnityEngine;
using EscapeEngine.Minigame;

namespace EscapeEngine
{
	/// <summary>
	/// Because of this attribute, Awake and its snapping also run in the editor.
	/// </summary>
	[ExecuteInEditMode]
	public class GameplayObject : InteractiveObject, IResettable, ISerializableObject {
		/// <summary>
		/// When false, Awake still fills Position and Rotation with truncated values but puts the
		/// transform's original float values back.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private bool _correctGameplayObjectPositionAndRotation = true;

		public delegate void OnGameplayObjectClick( GameplayObject go );

		private GameplayObjectSavedState _savedState;
		/// <summary>
		/// Set by the first plain click; it chooses between FirstClick and NotFirstClick and is
		/// saved and restored with the object.
		/// </summary>
		private bool _isClicked;

		public event OnGameplayObjectClick OnGameplayObjectClickEvent;

		private Vector2i _position;
		private int _rotation;
		private Transform _transform;

		public event Action<GameplayObject, PositionChangedArgs> PositionChanged;
		public event Action<GameplayObject, RotationChangedArgs> RotationChanged;

		/// <summary>
		/// Коллайдер игрового объекта; создаётся, если его нет.
		/// </summary>
		public override Collider ColliderComponent {
			get {
				// Found lazily; if there is no collider, NGUITools.AddWidgetCollider adds one, so
				// even reading IsActive can add a collider.
				if( _colliderComponent == null ) {
					_colliderComponent = gameObject.GetComponent<Collider>();
					if( _colliderComponent == null ) {
						NGUITools.AddWidgetCollider( gameObject );
						_colliderComponent = gameObject.GetComponent<Collider>();
					}
				}
				return _colliderComponent;
			}
		}

		/// <summary>
		/// Если игровой объект активен, то с ним можно взаимодействовать.
		/// </summary>
		/// <value>
		/// <c>true</c> если игровой объект активен, иначе  - <c>false</c>.
		/// </value>
		public override bool IsActive {
			get { return ColliderComponent.enabled; }
			set {
				// Only a real change toggles the collider and raises OnActiveChanged.
				if( ColliderComponent.enabled != value ) { // то можно активировать или деактивировать его
					ColliderComponent.enabled = value;
					OnActiveChanged( value );
				}
			}
		}

		public bool CorrectGameplayObjectPositionAndRotation {
			get   { return _correctGameplayObjectPositionAndRotation; }
			set { _correctGameplayObjectPositionAndRotation = value; }
		}

		/// <summary>
		/// Вызывается при клике на данный объект.
		/// </summary>
		public override void OnClick() {
			if( OnGameplayObjectClickEvent != null ) {
				OnGameplayObjectClickEvent( this );
			}
			// если выделен какой-либо инвентарь, то проверить операции для него
			var invObj = Inventory.Instance.SelectedObject;
			if( invObj != null ) {
				ProcessOperations( invObj );
				return;
			}
			// иначе проверить действия по просто клику на данный объект
			var gameplayEvent = GameplayEvent.SimpleClick;
			// SimpleClick runs on every plain click, before the first-click or repeat-click event.
			ProcessOperations( gameplayEvent );
			if( _isClicked ) {
				gameplayEvent = GameplayEvent.NotFirstClick;
			} else {
				_isClicked = true;
				gameplayEvent = GameplayEvent.FirstClick;
			}
			ProcessOperations( gameplayEvent );
		}

		#region Properties

		public Vector2i Position {
			get { return _position; }
			set {
				// An equal value is ignored, so the transform is not written and no event is
				// raised.
				if( _position != value ) {
					var oldValue = _position;
					_position = value;
					transform.localPosition = value;
					OnPositionChanged( _position, oldValue );
				}
			}
		}

		public int Rotation {
			get { return _rotation; }
			set {
				// Normalizes the value into 0..359: -90 % 360 is -90, and adding 360 gives 270;
				// 450 gives 90.
				value %= 360;
				value = value < 0 ? value + 360 : value;
				if( _rotation != value ) {
					var oldValue = _rotation;
					_rotation = value;
					// Only z is replaced; the x and y euler angles are kept.
					var rotationEulers = transform.localRotation.eulerAngles;
					rotationEulers.z = value;
					transform.localRotation = Quaternion.Euler( rotationEulers );
					OnRotationChanged( _rotation, oldValue );
				}
			}
		}

		#endregion

		#region Private Methods

		private void Awake() {
			_transform = transform;
			CorrectGameplayObjectPositionAndRotationProperties();
			// The snapshot is taken after snapping, so Reset returns to the snapped values.
			_savedState = new GameplayObjectSavedState( this );
		}

		private void CorrectGameplayObjectPositionAndRotationProperties() {
			var localPosition = _transform.localPosition;
			// The int casts truncate toward zero: a local position of (3.7, -1.5) gives (3, -1).
			Position = new Vector2i( ( int )localPosition.x, ( int )localPosition.y );

			var localRotation = _transform.localRotation.eulerAngles;
			// A z angle of 359.9 becomes 359.
			Rotation = ( int )localRotation.z;

			if( !_correctGameplayObjectPositionAndRotation ) {
				_transform.localPosition = localPosition;
				_transform.localRotation = Quaternion.Euler( localRotation );
			}
		}

		private void OnPositionChanged( Vector2i newPosition, Vector2i oldPosition ) {
			if( PositionChanged != null ) {
				PositionChanged( this, new PositionChangedArgs( newPosition, oldPosition ) );
			}
		}

		private void OnRotationChanged( int newRotation, int oldRotation ) {
			if( RotationChanged != null ) {
				RotationChanged( this, new RotationChangedArgs( newRotation, oldRotation ) );
			}
		}

		#endregion

		public void Reset() {
			GameplayObject gameplayObject = this;
			// If no snapshot exists yet, one is taken now, so Reset reloads the current state.
			if( _savedState == null ) {
				_savedState = new GameplayObjectSavedState( this );
			}
			GameplayObjectSavedState.Load( _savedState, ref gameplayObject );
		}

		public void Save() {
			var gameplayObjectData = new GameplayObjectSerialization();
			gameplayObjectData.ID = ID.ID;
			gameplayObjectData.position = Position;
			gameplayObjectData.rotation = Rotation;
			gameplayObjectData.isClicked = _isClicked;
			gameplayObjectData.isActive = IsActive;
			gameplayObjectData.isVisible = IsVisible;
			gameplayObjectData.operationsIds = GetOperationsIDs();

			// The file name is GO followed by ID.ID with an .xml extension, under
			// persistentDataPath/SavedData/GameplayObjects; SaveSavedState writes to this same
			// path.
			var path = Path.Combine( Application.persistentDataPath, "SavedData/GameplayObjects/" + "GO" + ID.ID + ".xml" );
			gameplayObjectData.WriteFile( path );
		}

		public void SaveSavedState() {
			if( _savedState == null ) {
				_savedState = new GameplayObjectSavedState( this );
			}
			Debug.Log( "SaveSavedState = " + ID.ID );
			var gameplayObjectData = new GameplayObjectSerialization();
			gameplayObjectData.ID = ID.ID;
			gameplayObjectData.position = _savedState.position;
			gameplayObjectData.rotation = _savedState.rotation;
			// Unlike the other fields, the click flag here is the current one, not the snapshot's.
			gameplayObjectData.isClicked = _isClicked;
			gameplayObjectData.isActive = _savedState.isActive;
			gameplayObjectData.isVisible = _savedState.isVisible;
			gameplayObjectData.operationsIds = _savedState.operationsIds;

			var path = Path.Combine( Application.persistentDataPath, "SavedData/GameplayObjects/" + "GO" + ID.ID + ".xml" );
			gameplayObjectData.WriteFile( path );
		}

		public void Restore( IXmlSerialization settings ) {
			var gameplayObjectData = ( GameplayObjectSerialization )settings;
			// Going through the setters moves the transform and raises change events, just as a
			// live edit would.
			Position = gameplayObjectData.position;
			Rotation = gameplayObjectData.rotation;
			_isClicked = gameplayObjectData.isClicked;
			IsActive = gameplayObjectData.isActive;
			IsVisible = gameplayObjectData.isVisible;
			RemoveFinishedOperations( gameplayObjectData.operationsIds );
		}
	}
}

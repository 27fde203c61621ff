/*
 * An inventory item that, when clicked, either applies the selected item to itself or, when
 * nothing is selected, runs its own click operations and becomes the selection. Changes to the
 * selection are raised through SelectionChanged, which Inventory uses to keep at most one item
 * selected. Save writes the click, active and visible flags to a per-ID XML file, and Restore
 * applies them back.
 */
using System;
using UnityEngine;
using System.IO;

namespace EscapeEngine
{
	[ExecuteInEditMode]
	public class InventoryObject : InteractiveObject, ISerializableObject {
		private bool _isSelected;
		private bool _isClicked;

		[SerializeField]
		private bool AutoSizeScale = true;
	
		public event Action<InventoryObject, bool> SelectionChanged;

		/// <summary>
		/// Определяет выбран или нет данный объект инвентаря.
		/// </summary>
		/// <value>
		/// <c>true</c> если данный объект инвентаря выбран, иначе - <c>false</c>.
		/// </value>
		public bool IsSelected {
			get { return _isSelected; }
			set {
				if( _isSelected != value ) {
					_isSelected = value;
					OnSelectedChanged( value );
				}
			}
		}
	
		#region Private Methods
	
		private void Awake() {
			if (AutoSizeScale) {
				UIWidget sprite = this.GetComponent<UIWidget>();
				sprite.width = 75;
				sprite.height = 75;
			}
		}
	
		/// <summary>
		/// Вызывается при клике на данный объект.
		/// </summary>
		public override void OnClick() {
			var invObj = Inventory.Instance.SelectedObject;
			// Equals(null) also catches a destroyed Unity object, which a plain reference test
			// against null does not.
			if( invObj != null && !invObj.Equals( null ) ) {
				ProcessOperations( invObj );
				// Checked again because the operations may have destroyed or removed the selected
				// item.
				if( invObj != null && !invObj.Equals( null ) ) {
					// If the selected item was clicked on itself, the click just deselects it.
					if( invObj == this ) { // если проверяемый инвентарь небыл использован, то снять с него фокус
						invObj.IsSelected = false;
					}
				}
			} else { // если инвентарь выбран в первый раз
				var gameplayEvent = GameplayEvent.SimpleClick;
				ProcessOperations( gameplayEvent );
				if( _isClicked ) {
					gameplayEvent = GameplayEvent.NotFirstClick;
				}
				else {
					_isClicked = true;
					gameplayEvent = GameplayEvent.FirstClick;
				}
				ProcessOperations( gameplayEvent );

				// The operations may have destroyed this object; Unity's overloaded == then
				// reports it as null and selection is skipped.
				if( this != null ) {
					IsSelected = true;
				}
			}
		}

		private void OnSelectedChanged( bool isSelected ) {
			if( SelectionChanged != null ) {
				SelectionChanged( this, isSelected );
			}
		}
	
		#endregion

		public void Save() {
			var inventoryObjectSerialization = new InventoryObjectSerialization();
			inventoryObjectSerialization.ID = ID.ID;
			inventoryObjectSerialization.isClicked = _isClicked;
			inventoryObjectSerialization.isActive = IsActive;
			inventoryObjectSerialization.isVisible = IsVisible;

			// The file name is IO followed by ID.ID with an .xml extension, under
			// persistentDataPath/SavedData/InventoryObjects.
			var path = Path.Combine( Application.persistentDataPath, "SavedData/InventoryObjects/" + "IO" + ID.ID + ".xml" );
			inventoryObjectSerialization.WriteFile( path );
		}

		public void Restore( IXmlSerialization settings ) {
			var inventoryObjectSerialization = ( InventoryObjectSerialization )settings;
			_isClicked = inventoryObjectSerialization.isClicked;
			IsActive = inventoryObjectSerialization.isActive;
			IsVisible = inventoryObjectSerialization.isVisible;
		}
	}
}

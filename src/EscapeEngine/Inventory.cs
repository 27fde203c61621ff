using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace EscapeEngine
{
	/// <summary>
	/// Инвентарь игрока.
	/// </summary>
	public sealed class Inventory : MonoSingleton<Inventory> {
		/// <summary>
		/// Every InventoryObject in the scene, including inactive ones; _addedInventoryObjects
		/// holds those the player actually has.
		/// </summary>
		private List<InventoryObject> _inventoryObjects;
		private List<InventoryObject> _addedInventoryObjects = new List<InventoryObject>();

		/// <summary>
		/// Событие, вызываемое при добавлении нового предмета в инвентарь.
		/// </summary>
		public event Action<InventoryObject> AddedObject;

		/// <summary>
		/// Событие, вызываемое при удалении нового предмета из инвентаря.
		/// </summary>
		public event Action<InventoryObject> RemovedObject;

		/// <summary>
		/// Предмет инвентаря, который был выбран.
		/// </summary>
		/// <value>
		/// Выбранный предмет или null, если предмет не выбран.
		/// </value>
		public InventoryObject SelectedObject { get; private set; }

		/// <summary>
		/// Предметы инвентаря.
		/// </summary>
		public InventoryObject[] InventoryObjects {
			// Throws until Reinit has filled the list.
			get { return _inventoryObjects.ToArray(); }
		}

		public InventoryObject[] AddedInventoryObjects {
			get { return _addedInventoryObjects.ToArray(); }
		}

		/// <summary>
		/// Реинициализация инвентаря.
		/// </summary>
		public void Reinit() {
			// FindObjectsOfTypeAll also returns inactive objects and assets, so every item gets
			// handlers.
			_inventoryObjects = new List<InventoryObject>( ( InventoryObject[] )UnityEngine.Object.FindObjectsOfTypeAll( typeof( InventoryObject ) ) );
			foreach( var io in _inventoryObjects ) {
				// Removing first keeps a repeated Reinit from adding the handlers twice.
				io.SelectionChanged -= ItemSelectionChanged;
				io.SelectionChanged += ItemSelectionChanged;
				io.Removing -= ItemRemoving;
				io.Removing += ItemRemoving;
			}
		}

		/// <summary>
		/// Добавляет объект инвентаря в инвентарь игрока.
		/// </summary>
		/// <param name='inventoryObject'>
		/// Объект инвентаря.
		/// </param>
		public void AddObject( InventoryObject inventoryObject ) {
			// если в инвентаре нет данного объекта, то возбуждать исключения
			var index = _inventoryObjects.IndexOf( inventoryObject );
			if( index == -1 ) {
				// Only items found at Reinit can be added; adding the same item twice puts it in
				// the list twice.
				throw new IndexOutOfRangeException( string.Format( "InventoryObject {0} not found", inventoryObject.ID.ToString() ) );
			}
			inventoryObject.IsActive = true; // если предмет добавляется в инвентарь, то он должен быть активным
			inventoryObject.IsVisible = true; // если предмет добавляется в инвентарь, то он должен быть видимым
			_addedInventoryObjects.Add( inventoryObject );
			if( AddedObject != null ) {
				AddedObject( inventoryObject );
			}
		}

		/// <summary>
		/// Удаляет объект из инвентаря игрока.
		/// </summary>
		/// <param name='inventoryObject'>
		/// Объект инвентаря.
		/// </param>
		public void RemoveObject( InventoryObject inventoryObject )
		{
			// если в инвентаре нет данного объекта, то возбуждать исключения
			var index = _inventoryObjects.IndexOf( inventoryObject );
			if( index == -1 ) {
				throw new IndexOutOfRangeException( string.Format( "InventoryObject {0} not found", inventoryObject.ID.ToString() ) );
			}
			// если предмет удаляется из инвентаря, то сделать предмет неактивным и невидимым
			inventoryObject.IsActive = false;
			inventoryObject.IsVisible = false;
			_addedInventoryObjects.Remove( inventoryObject );
			// если удаляемый предмет Selected, то сделать его не Selected
			if( inventoryObject == SelectedObject ) {
				// Setting IsSelected false raises ItemSelectionChanged, which clears
				// SelectedObject.
				SelectedObject.IsSelected = false;
			}
			if( RemovedObject != null ) {
				RemovedObject( inventoryObject );
			}
		}

		public void ResetSelectedObject() {
			if( SelectedObject != null ) {
				// The line above already clears SelectedObject through the event; the next line
				// makes sure of it.
				SelectedObject.IsSelected = false;
				SelectedObject = null;
			}
		}
	
		#region Private Methods

		private void ItemRemoving( InteractiveObject obj ) {
			// Runs the full removal first, then drops the item from the known list, so it cannot
			// be added again.
			RemoveObject( ( InventoryObject )obj );
			_inventoryObjects.Remove( ( InventoryObject )obj );
		}

		private void ItemSelectionChanged( InventoryObject sender, bool isSelected ) {
			if( isSelected ) {
				if( SelectedObject != null ) {
					// The old item deselects before the new one is stored, so at most one item is
					// ever selected.
					SelectedObject.IsSelected = false;
				}
				SelectedObject = sender;
			}
			else if( sender == SelectedObject ) {
				SelectedObject = null;
			}
		}

		private void OnDestroy() {
			if( _inventoryObjects != null ) {
				foreach( var io in _inventoryObjects ) {
					io.SelectionChanged -= ItemSelectionChanged;
					io.Removing -= ItemRemoving;
				}
			}
		}

		#endregion
	}
}

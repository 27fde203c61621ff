using System.Collections.Generic;
using UnityEngine;

namespace EscapeEngine.UILogic
{
	/// <summary>
	/// UI inventory objects manager.
	/// </summary>
	public class InventoryObjectsManager : MonoBehaviour {
		
		[SerializeField] private Inventory _inventory;
		[SerializeField] private InventoryCellBuilder _cellBuilder;

		private List<UICellItemController> cellList;

		#region UnityLifecycle

		private void Awake() {
			// Subscribed in Awake so adds and removes during other objects' Start are not missed;
			// the cells may not exist yet, and that case is handled by the emptiness checks.
			_inventory.AddedObject += AddedObjectToInventory;
			_inventory.RemovedObject += RemovedObjectFromInventory;
		}
		private void Start() {
			if(_cellBuilder != null) {
				// With no builder cellList stays null, and adding an item then does nothing
				// because the emptiness check treats a null list as having no empty cell.
				cellList = _cellBuilder.BuildCellsUIAndGetList();
			}
			// Items already in the inventory before the cells existed are replayed here so they
			// appear in cells.
			for(int i=0; i<_inventory.AddedInventoryObjects.Length; i++) {
				AddedObjectToInventory(_inventory.AddedInventoryObjects[i]);
			}
		}

		#endregion

		/// <summary>
		/// Called when added object to inventory.
		/// </summary>
		/// <param name="item">Inventory item.</param>
		private void AddedObjectToInventory(InventoryObject item) {
			Debug.Log("add object to visual inventory");
			// An item is placed only when a free cell exists and it is not already shown, so
			// duplicates are ignored and overflow items are silently dropped.
			if(IsEmptyCellInList()&&!IsObjectInList(item)) {
				int emptyCellIndex = GetFirstEmptyCellIndex();
				cellList[emptyCellIndex].PutObjectInCell(item);
				cellList[emptyCellIndex].SetCellState(UICellItemController.CellVisualState.cell_full);
				// Selection is followed only for items that got a cell; the removal handler
				// unsubscribes it again.
				item.SelectionChanged += SelectObjectInInventory;
			}
		}

		/// <summary>
		/// Called when removed object from inventory.
		/// </summary>
		/// <param name="item">Inventory item.</param>
		private void RemovedObjectFromInventory(InventoryObject item) {
			int foundCellIndex = GetCellIndexWithCurrentObject(item);
			if(foundCellIndex>=0) {
				item.SelectionChanged -= SelectObjectInInventory;
				// The object is hidden before the cell drops its reference, since afterwards the
				// cell can no longer reach it.
				cellList[foundCellIndex].GetObjectFromCell().IsVisible = false;
				cellList[foundCellIndex].RemoveInventoryObjectInformation();
				cellList[foundCellIndex].SetCellState(UICellItemController.CellVisualState.cell_empty);
			}
		}

		/// <summary>
		/// Called when object selection in inventory changed.
		/// </summary>
		/// <param name="item">Inventory item.</param>
		/// <param name="isSelected">Sets object selected state to <c>true</c> if is selected.</param>
		private void SelectObjectInInventory(InventoryObject item, bool isSelected) {
			int cellIndex = GetCellIndexWithCurrentObject(item);
			if(cellIndex < 0) {
				Debug.Log("Incorrent cell index");
				return;
			}
			if(isSelected) {
				cellList[cellIndex].SetCellState(UICellItemController.CellVisualState.cell_selected);
			}else{
				// On deselect a cell that no longer counts as full is cleared and marked empty
				// rather than shown as full.
				if(cellList[cellIndex].IsCellFull()) {
					cellList[cellIndex].SetCellState(UICellItemController.CellVisualState.cell_full);
				}else{
					cellList[cellIndex].RemoveInventoryObjectInformation();
					cellList[cellIndex].SetCellState(UICellItemController.CellVisualState.cell_empty);
				}
			}
		}
		
		/// <summary>
		/// Handlers are removed so the inventory and its items do not call into a destroyed manager.
		/// </summary>
		private void OnDestroy() {
			_inventory.AddedObject -= AddedObjectToInventory;
			_inventory.RemovedObject -= RemovedObjectFromInventory;
			if(cellList!=null) {
				for(int i=0; i<cellList.Count; i++) {
					if(cellList[i].GetObjectFromCell()!=null) {
						cellList[i].GetObjectFromCell().SelectionChanged -= SelectObjectInInventory;
					}
				}
				cellList.Clear();
			}
		}

		/// <summary>
		/// Determines whether cell in list is empty.
		/// </summary>
		/// <returns><c>true</c> if cell in list is empty; otherwise, <c>false</c>.</returns>
		private bool IsEmptyCellInList() {
			if(cellList==null||cellList.Count==0) {
				return false;
			}
			for(int i=0; i<cellList.Count; i++) {
				if(!cellList[i].IsCellFull()) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the index of cell and returns the first index of empty cell.
		/// </summary>
		/// <returns>The first empty cell index.</returns>
		public int GetFirstEmptyCellIndex() {
			// Precondition: cellList is not null. Returns -1 when every cell is full.
			for(int i=0; i<cellList.Count; i++) {
				if(!cellList[i].IsCellFull()) {
					return i;
				}
			}
			Debug.Log("Empty cell was not founded");
			return -1;
		}

		/// <summary>
		/// Check is object in list of inventory.
		/// </summary>
		/// <returns><c>true</c>, if object is in list inventory, <c>false</c> otherwise.</returns>
		/// <param name="item">Inventory item.</param>
		private bool IsObjectInList(InventoryObject item) {
			if(cellList==null||cellList.Count==0) {
				return false;
			}
			for(int i=0; i<cellList.Count; i++) {
				if(cellList[i].GetObjectFromCell()==item) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the index of cell with current object.
		/// </summary>
		/// <returns>The index of cell with current object.</returns>
		/// <param name="item">Inventory item.</param>
		public int GetCellIndexWithCurrentObject(InventoryObject item) {
			// Returns -1 when the cells are not built yet or the item is in no cell.
			if(cellList==null) {
				return -1;
			}
			for(int i=0; i<cellList.Count; i++) {
				if(cellList[i].GetObjectFromCell()==item) {
					return i;
				}
			}
			Debug.Log("Object not found in cell list");
			return -1;
		}
	}
}

using UnityEngine;

namespace EscapeEngine.UILogic
{
	/// <summary>
	/// UI inventory cell item controller.
	/// </summary>
	public class UICellItemController : MonoBehaviour {

		public enum CellVisualState {
			cell_start,
			cell_empty,
			cell_full,
			cell_selected
		}

		[SerializeField] private UISprite selectedSpriteMask;
		/// <summary>
		/// Only the selected-mask proportions are applied below; the height proportion of 1 gives
		/// for example a 91-high cell a 92-high mask.
		/// </summary>
		private const float PROPORTION_FOR_EMPTY_MASK_HEIGHT = 0.92727274f;
		private const float PROPORTION_FOR_EMPTY_MASK_POSITION = 0.04f;
		private const float PROPORTION_FOR_SELECTED_MASK_HEIGHT = 1f;
		private const float PROPORTION_FOR_SELECTED_MASK_POSITION = -0.01f;
		private const float PROPORTION_FOR_FULL_MASK_HEIGHT = 1.1818181f;
		private const float PROPORTION_FOR_FULL_MASK_POSITION = 0.08f;

		private UISprite cellSprite;
		private CellVisualState currentCellState;
		private InventoryObject inventoryObjectInCell;
		private int objectInCellID;

		/// <summary>
		/// Initializes the cell.
		/// </summary>
		public void InitCell() {
			cellSprite = gameObject.GetComponent<UISprite>();
			// The mask is two units wider than the cell and one unit taller, so it frames the cell
			// edge.
			selectedSpriteMask.width = cellSprite.width + 2;
			selectedSpriteMask.height = Mathf.RoundToInt(cellSprite.height*PROPORTION_FOR_SELECTED_MASK_HEIGHT + 1);
			selectedSpriteMask.gameObject.transform.localPosition = Vector3.zero + Vector3.up*(cellSprite.height*PROPORTION_FOR_SELECTED_MASK_POSITION + 1);
			// currentCellState starts as cell_start, so this first change is never skipped and
			// always sets the sprite.
			SetCellState(CellVisualState.cell_empty);

			Vector2 colliderDimensions = Vector2.zero;
			colliderDimensions.x = selectedSpriteMask.GetComponent<UISprite>().width;
			colliderDimensions.y = selectedSpriteMask.GetComponent<UISprite>().height;
			// The click collider matches the larger mask, so clicks on the frame also reach the
			// cell.
			GetComponent<BoxCollider>().size = colliderDimensions;
		}

		/// <summary>
		/// Puts the object in cell.
		/// </summary>
		/// <param name="item">Inventory item.</param>
		public void PutObjectInCell(InventoryObject item) {
			if(IsCellFull()) {
				Debug.Log("Cell is full, can't add new object");
				return;
			}
			// The item goes to the cell's world position and is then raised one unit in its own
			// local space.
			item.transform.position = gameObject.transform.position;
			item.transform.localPosition += Vector3.up * 1;
			inventoryObjectInCell = item;
		}

		/// <summary>
		/// Gets the object from cell.
		/// </summary>
		/// <returns>Object in cell.</returns>
		public InventoryObject GetObjectFromCell() {
			return inventoryObjectInCell;
		}

		/// <summary>
		/// Removes the inventory object information.
		/// </summary>
		public void RemoveInventoryObjectInformation() {
			inventoryObjectInCell = null;
		}

		/// <summary>
		/// Sets the state of the cell.
		/// </summary>
		/// <param name="cellState">Cell state.</param>
		public void SetCellState(CellVisualState cellState) {
			// Repeating the current state is a no-op, so callers may set a state without checking
			// it first.
			if(currentCellState == cellState) {
				return;
			}
			currentCellState = cellState;
			switch(currentCellState) {
				case CellVisualState.cell_empty:
					cellSprite.spriteName = "cell_empty";
					selectedSpriteMask.enabled = false;
					break;
				case CellVisualState.cell_full:
					cellSprite.spriteName = "cell";
					selectedSpriteMask.enabled = false;
					break;
				case CellVisualState.cell_selected:
					cellSprite.spriteName = "cell";
					selectedSpriteMask.enabled = true;
					break;
				// cell_start has no look of its own; setting it only logs.
				default:
					Debug.Log("Incorrect cell visual state");
					break;
			}
		}

		/// <summary>
		/// Gets the state of the cell.
		/// </summary>
		/// <returns>The cell state.</returns>
		public CellVisualState GetCellState() {
			return currentCellState;
		}

		/// <summary>
		/// Determines whether this instance is cell full.
		/// </summary>
		public bool IsCellFull() {
			// Full needs both a filled state and a held object; a cell marked full whose object
			// was cleared counts as empty.
			if(currentCellState == CellVisualState.cell_full ||
				currentCellState == CellVisualState.cell_selected) {
				if(inventoryObjectInCell!=null) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Passes the click to the object in cell.
		/// </summary>
		private void OnClick() {
			if(inventoryObjectInCell==null) {
				return;
			}
			inventoryObjectInCell.OnClick();
		}
	}
}

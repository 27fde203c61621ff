/*
 * Creates cellCount inventory cells as children of this object. They are stacked downward below
 * the top caption, and their controllers are returned in top-to-bottom order. Cell width follows
 * the background panel, and cell height splits cellActiveSpace evenly. Each cell is sized before
 * it is initialized.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EscapeEngine.UILogic
{
	/// <summary>
	/// Inventory cell builder - creating list of cells on inventory panel
	/// </summary>
	public class InventoryCellBuilder : MonoBehaviour {

		[SerializeField] private UISprite backgroundPanel;
		[SerializeField] private UILabel topCaption;
		[SerializeField] private GameObject cellPrefab;
		[SerializeField] private int cellCount = 6;
		[SerializeField] private int cellWidthBgOffset = 4;
		[SerializeField] private int cellDYOffset;
		[SerializeField] private float startDYspace;
		[SerializeField] private float cellActiveSpace = 540f;
		private float scaleFactor;

		/// <summary>
		/// Builds the cells UI and getting list of cell controllers.
		/// </summary>
		/// <returns>The cells UI and get cell list.</returns>
		public List<UICellItemController> BuildCellsUIAndGetList() {
			List<UICellItemController> resultList = new List<UICellItemController>();

			// Anchors and widgets are refreshed first, so the sizes read below reflect the current
			// layout.
			backgroundPanel.GetComponent<UISprite>().UpdateAnchors();
			backgroundPanel.GetComponent<UISprite>().Update();
			topCaption.Update();

			// The ratio of panel height to 640, e.g. 1.5 for a 960-high panel, scales only
			// startDYspace.
			scaleFactor = backgroundPanel.height/640f;
			var cellGeneratedStartPosition = topCaption.transform.localPosition
				+ Vector3.down * (topCaption.height/2 + startDYspace*scaleFactor);

			for(int i=0; i<cellCount; i++) {
				GameObject cell = Instantiate(cellPrefab) as GameObject;
				cell.transform.parent = gameObject.transform;
				cell.transform.localScale = cellPrefab.transform.localScale;
				cell.transform.localRotation = cellPrefab.transform.localRotation;
				cell.GetComponent<UISprite>().width = backgroundPanel.width-cellWidthBgOffset*2;
				var cellSprite = cell.GetComponent<UISprite>();
				// With the defaults, 540/6 = 90, plus one gives 91.
				cellSprite.height = (int)(1+cellActiveSpace/cellCount);
				// Cell i is half a height, then i times (height + cellDYOffset), below the start.
				// With height 91 and offset 0, cell 2 is 45 + 182 = 227 below.
				cell.transform.localPosition = cellGeneratedStartPosition + Vector3.down * (cellSprite.height/2 + i*(cellSprite.height + cellDYOffset));
				// InitCell sizes its mask and collider from the cell sprite, so it must follow the
				// size assignments above.
				cell.GetComponent<UICellItemController>().InitCell();
				resultList.Add(cell.GetComponent<UICellItemController>());
			}
			return resultList;
		}
	}
}

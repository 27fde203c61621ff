/*
 * Drives one pack tile. SetItemState picks the ribbon sprite, cross visibility, circle-mask sprite
 * and mask alpha for locked, open and complete packs. OnClick, for a pack that PackConfigManager
 * reports as open, stores this tile's index as ActualPackIndex and loads the SelectLevelMenu
 * scene. PackIndex has to be set before a click, since OnClick looks the pack up by it.
 */
using UnityEngine;
using EscapeEngine;


namespace EscapeEngine.UILogic
{
	public class UIPackItemController : MonoBehaviour
	{
		///////////////////////////////////////////////////////////
		//////////////  INSPECTOR VALUE ///////////////////////////
		///////////////////////////////////////////////////////////
		public UISprite ribbonSprite;
		public UILabel packNameLabel;
		public UISprite ribbonCloseCrossSprite;
		public UISprite circleMaskSprite;
		public UISprite gameImageSprite;
		///////////////////////////////////////////////////////////
		//////////////////////////////////////////////////////////

		private bool isOpen = false;
		private bool isComplete = false;
		private int packIndex;

		private string txtOpenRibbonSpriteName = "ribbon_open";
		private string txtCloseRibbonSpriteName = "ribbon_close";
		private string txtCircleMaskCompleteSpriteName = "circle_mask_complete";
		private string txtCircleMaskOpenSpriteName = "circle_mask_open";

		public int PackIndex
		{
			get
			{ 
				return packIndex;
			}
			set
			{
				packIndex = value;
			}
		}


		void Awake()
		{
			// Every tile starts with the locked look until a caller passes the real state.
			SetItemState(false, false);
		}

		public void OnClick()
		{
			// The open check reads PackConfigManager's pack data, not this tile's isOpen field, so
			// a click follows the config even if the tile shows another state.
			if (!MonoSingleton<PackConfigManager>.Instance.GetPackByIndex(packIndex).IsPackOpen)
				return;

			MonoSingleton<PackConfigManager>.Instance.ActualPackIndex = packIndex;
			Application.LoadLevel("SelectLevelMenu");
		}

		public string PackName
		{
			get
			{ return packNameLabel.text; }
			set
			{ packNameLabel.text = value; }
		}
		
		/// <summary>
		/// Locked shows the close ribbon, the cross and the open mask at alpha 0.1. Open hides the
		/// cross and shows either the complete mask at full alpha or the open mask at 0.4. For a
		/// locked pack, bIsComplete is stored but changes nothing visible.
		/// </summary>
		public void SetItemState(bool bIsOpen, bool bIsComplete)
		{
			isOpen = bIsOpen;
			isComplete = bIsComplete;
			if (isOpen)
			{
				//open ribbon
				ribbonSprite.spriteName = txtOpenRibbonSpriteName;
				ribbonCloseCrossSprite.enabled = false;
				
				//complete mask or open mask
				if (isComplete)
				{
					circleMaskSprite.spriteName = txtCircleMaskCompleteSpriteName;
					circleMaskSprite.alpha = 1.0f;
				}
				else
				{
					circleMaskSprite.spriteName = txtCircleMaskOpenSpriteName;
					circleMaskSprite.alpha = 0.4f;
				}
				
			}
			else
			{
				// close ribbon
				ribbonSprite.spriteName = txtCloseRibbonSpriteName;
				ribbonCloseCrossSprite.enabled = true;
				circleMaskSprite.spriteName = txtCircleMaskOpenSpriteName;
				circleMaskSprite.alpha = 0.1f;
			}
			
		}

		
		public bool IsPackOpen()
		{
			return isOpen;
		}
		
		public bool IsPackComplete()
		{
			return isComplete;
		}
	}
}

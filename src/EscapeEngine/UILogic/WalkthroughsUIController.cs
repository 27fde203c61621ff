/*
 * Configures one walkthrough tile. The state picks a frame sprite name that goes both to the
 * optional frame sprite and to the attached UIButton's normal sprite. Separate setters change the
 * caption text and the level image. The state is stored so GetWalkthroughsState can report it
 * later.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
	public class WalkthroughsUIController : MonoBehaviour
	{
		///////////////////////////////////////////////////////////
		//////////////  INSPECTOR VALUE ///////////////////////////
		///////////////////////////////////////////////////////////
		//
		[SerializeField]
		private UISprite frame;
		[SerializeField]
		private UISprite levelImage;
		[SerializeField]
		private UILabel caption;
		///////////////////////////////////////////////////////////
		//////////////////////////////////////////////////////////

		private UIWalkthroughsState walkthroughsState; 

		public void SetWalkthroughsState(UIWalkthroughsState newState)
		{
			walkthroughsState = newState;

			// A UIButton must be on the same GameObject; unlike frame, it is not null-checked
			// before use.
			UIButton attachedButton = this.GetComponent<UIButton>();
			switch(newState)
			{
				case UIWalkthroughsState.walkthroughs_Complete:
				{
					if (frame != null) {
						frame.spriteName="frame_complete";
					}
					attachedButton.normalSprite="frame_complete";
					break;
				}
				case UIWalkthroughsState.walkthroughs_Open:
				{
					if (frame != null) {
						frame.spriteName="frame";
					}
					attachedButton.normalSprite="frame";
					break;
				}
				case UIWalkthroughsState.walkthroughs_Close:
				{
					if (frame != null) {
						frame.spriteName="frame_close";
					}
					attachedButton.normalSprite="frame_close";
					break;
				}
				case UIWalkthroughsState.walkthroughs_Lock:
				{
					if (frame != null) {
						frame.spriteName="frame_lock";
					}
					attachedButton.normalSprite="frame_lock";
					break;
				}
				// Any other value is still stored in walkthroughsState but leaves both sprites
				// unchanged.
				default:
				{
					break;
				}
					
			}
			
		}

		public UIWalkthroughsState GetWalkthroughsState()
		{
			return walkthroughsState;
		}

		public void SetCaption(string strCaption)
		{
			caption.text = strCaption;
		}

		public void SetBackgroundImage(string imgAtlasName, bool bSizeAsInPrefab)
		{
			// Width and height are read before the sprite changes, so with bSizeAsInPrefab the
			// earlier size is put back after the swap. Otherwise the sprite keeps whatever size it
			// has after the swap.
			int levelImageWidth = levelImage.width;
			int levelImageHeight = levelImage.height;
			levelImage.spriteName = imgAtlasName;
			if (bSizeAsInPrefab)
			{
				levelImage.width = levelImageWidth;
				levelImage.height = levelImageHeight;
			}
		}

		
		
	}
}

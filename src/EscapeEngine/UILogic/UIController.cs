/*
 * On Awake, sets the UIRoot manual height from the screen's height-to-width ratio. Ratios within
 * 5% of 16:10 or 16:9 get 1136, and every other ratio, including 4:3, gets 1024.
 */
using UnityEngine;
using EscapeEngine;


namespace EscapeEngine.UILogic
{
	public class UIController : MonoBehaviour
	{

		[SerializeField]
		private UIAtlas[] refAtlases;

		private enum DeviceScreeHeight
		{
			iPhone4 = 960,
			iPhone5 = 1136,
			iPad2 = 1024,
			iPadRetina = 2048
		}

		private static class DeviceScreeAspectRatio
		{
			public const float _4x3 = 1024f / 768f;
			public const float _16x10 = 1280f / 800f;
			public const float _16x9 = 1280f / 720f;
			public const float _15x9 = 15f / 9f;
		}

		private enum UIScreenHeight
		{
			Default = 1024,
			iPhone5 = 1136
		}
		
		
		void Awake () 
		{
        
			// Needs a UIRoot on the same GameObject.
			UIRoot root = this.GetComponent<UIRoot>();
			
			root.manualHeight = (int)AspectRatio;
		}
		
		
		
		
		private UIScreenHeight AspectRatio {
			get {
				float percentErrorMargin = .05f;   // error of margin for determine aspect ratio
				
				float aspect = (float)Screen.height / (float)Screen.width;
				// The ratio is height over width, so a landscape screen gives a value below 1,
				// matches no band and falls to the last branch. Example: 1136x640 portrait gives
				// 1.775, inside 16:9's band of about 1.689 to 1.867, so 1136 is returned.
				if ((aspect < (DeviceScreeAspectRatio._4x3 + DeviceScreeAspectRatio._4x3 * percentErrorMargin)) && (aspect > (DeviceScreeAspectRatio._4x3 - DeviceScreeAspectRatio._4x3 * percentErrorMargin)))
				{
					return UIScreenHeight.Default;
				}
				else 
					if ((aspect < (DeviceScreeAspectRatio._16x10 + DeviceScreeAspectRatio._16x10 * percentErrorMargin)) && (aspect > (DeviceScreeAspectRatio._16x10 - DeviceScreeAspectRatio._16x10 * percentErrorMargin)))
				{
					return UIScreenHeight.iPhone5;
				}
				else
					if ((aspect < (DeviceScreeAspectRatio._16x9 + DeviceScreeAspectRatio._16x9 * percentErrorMargin)) && (aspect > (DeviceScreeAspectRatio._16x9 - DeviceScreeAspectRatio._16x9 * percentErrorMargin)))
				{
					return UIScreenHeight.iPhone5;
				}
				else
					return UIScreenHeight.Default;
			}
		}	
	}
}

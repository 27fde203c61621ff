/*
 * On Awake, sets the UIRoot to fixed-size scaling and derives its manual height from baseWidth and
 * baseHeight, then updates startPanel if one is assigned. Width-height mode keeps baseHeight
 * unless the screen is narrower than the base ratio. Width-only mode always derives the height
 * from the width.
 */
using UnityEngine;

public class UIProportionController : MonoBehaviour {

	public enum ResolutionType{
		resolutionByWidthHeight = 0,
		resolutionByWidthOnly
	}

	public UIProportionController.ResolutionType currentUIResolution = ResolutionType.resolutionByWidthHeight;
	public UIPanel startPanel;
	
	
	
	[SerializeField]
	private float baseWidth = 960f;
	[SerializeField]
	private float baseHeight = 640f;
	

	void Awake () {
		UIRoot uiRoot = gameObject.GetComponent<UIRoot>();
		uiRoot.scalingStyle = UIRoot.Scaling.FixedSize;

		if (currentUIResolution == ResolutionType.resolutionByWidthHeight)
		{
			SetResolutionByWidthHeight(uiRoot);			
		}
		else
		{
			SetResolutionByWidthOnly(uiRoot);	
		}

		if (startPanel != null)
		{
			startPanel.Update();
		}
	}

	private void SetResolutionByWidthHeight(UIRoot root)
	{
		root.scalingStyle = UIRoot.Scaling.FixedSize;
		
		root.manualHeight = (int)baseHeight;
		root.maximumHeight = (int)baseHeight;
		root.minimumHeight = (int)baseHeight;
		
		// Example with the 960x640 defaults: a 1024x768 screen has ratio 1.33, below 1.5, so
		// manualHeight becomes 768/1024*960 = 720. That keeps the full base width of 960 on
		// screen.
		if ((float)Screen.width/ (float)Screen.height < baseWidth/ baseHeight)
		{
			float heightByRatio = (float)Screen.height/ (float)Screen.width * baseWidth;
			root.manualHeight = (int)heightByRatio;	
		}
		
		
	}

	private void SetResolutionByWidthOnly(UIRoot root)
	{
		
		float heightByRatio = (float)Screen.height/ (float)Screen.width * baseWidth;
		root.manualHeight = (int)heightByRatio;
	}

}

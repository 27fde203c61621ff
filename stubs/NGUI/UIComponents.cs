// Small replacement for the NGUI UI library (root, anchor, camera, atlas, buttons): own code written from the game's calls; not NGUI's code.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize }

	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	/// <summary>The virtual height of the UI: the fixed height, or the screen's clamped to the limits.</summary>
	public int activeHeight
	{
		get { return scalingStyle == Scaling.FixedSize ? manualHeight : System.Math.Clamp(Screen.height, minimumHeight, maximumHeight); }
	}
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 pixelOffset;
}

public class UICamera : MonoBehaviour
{
	/// <summary>The game's own switch on the UI camera, set and cleared by its actions.</summary>
	public static bool IsInverseTouchActive;
}

public class UIAtlas : MonoBehaviour
{
}

/// <summary>A button whose sprite (on the same object) shows its normal state's sprite name.</summary>
public class UIButton : MonoBehaviour
{
	string mNormalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}
}

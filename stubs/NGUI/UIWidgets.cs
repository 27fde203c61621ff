// Small replacement for the NGUI UI library (rects, widgets, panels): own code written from the game's calls; not NGUI's code.
using System;
using UnityEngine;

/// <summary>A rectangle whose sides may be anchored to another object's rectangle.</summary>
public abstract class UIRect : MonoBehaviour
{
	/// <summary>One side's anchor: at relative (0..1) across the target's rectangle, plus absolute pixels.</summary>
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	/// <summary>Anchors all four sides to the object's rectangle, with pixel offsets.</summary>
	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.target = bottomAnchor.target = rightAnchor.target = topAnchor.target = t;
		leftAnchor.absolute = left;
		bottomAnchor.absolute = bottom;
		rightAnchor.absolute = right;
		topAnchor.absolute = top;
		UpdateAnchors();
	}

	/// <summary>Resizes along each axis whose two sides are anchored to a rectangle of known size.</summary>
	public void UpdateAnchors()
	{
		float w, h;
		if (leftAnchor.target != null && rightAnchor.target != null && SizeOf(rightAnchor.target, out w, out h))
			SetSize(true, (int)Math.Round((rightAnchor.relative - leftAnchor.relative) * w + rightAnchor.absolute - leftAnchor.absolute));
		if (bottomAnchor.target != null && topAnchor.target != null && SizeOf(topAnchor.target, out w, out h))
			SetSize(false, (int)Math.Round((topAnchor.relative - bottomAnchor.relative) * h + topAnchor.absolute - bottomAnchor.absolute));
	}

	public void Update()
	{
		UpdateAnchors();
	}

	protected virtual void SetSize(bool horizontal, int size) { }

	static bool SizeOf(Transform t, out float w, out float h)
	{
		UIWidget widget = t.GetComponent<UIWidget>();
		UIRoot root = t.GetComponent<UIRoot>();
		w = h = 0f;
		if (widget != null) { w = widget.width; h = widget.height; }
		else if (root != null) { h = root.activeHeight; w = h * Screen.width / Screen.height; }
		else return false;
		return true;
	}
}

public class UIWidget : UIRect
{
	int mWidth = 100;
	int mHeight = 100;
	float mAlpha = 1f;

	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
	public float alpha { get { return mAlpha; } set { mAlpha = Math.Clamp(value, 0f, 1f); } }
	public Color color { get; set; }

	protected override void SetSize(bool horizontal, int size)
	{
		if (horizontal) mWidth = size; else mHeight = size;
	}
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}

public class UILabel : UIWidget
{
	public string text { get; set; }
	public int fontSize { get; set; }
}

public class UIPanel : UIRect
{
}

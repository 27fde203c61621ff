// Small replacement for the NGUI UI library (NGUITools): own code written from the game's calls; not NGUI's code.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>Gives the object a BoxCollider as large as its widget.</summary>
	public static void AddWidgetCollider(GameObject go)
	{
		if (go == null) return;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null) box.size = new Vector3(w.width, w.height, 0f);
	}
}

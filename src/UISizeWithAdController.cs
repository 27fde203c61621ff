/*
 * Shrinks and raises its own GameObject while ads are enabled, and restores it when they are
 * disabled, reacting on enable and on GameManager's OnAdChanged. Init runs once: it records the
 * starting scale, picks scaleFactor from the width-to-height ratio, and subscribes. scaleState
 * lets each transition run only when the state differs, so the vertical shift is never applied
 * twice in a row.
 */
using UnityEngine;
using System;

using EscapeEngine;


public class UISizeWithAdController : MonoBehaviour {

	
	[SerializeField]
	private Vector3 scaleVector = new Vector3(.9f, .9f, .9f);

	[SerializeField]
	private float scaleDY = 50f;

	private enum ObjectScaleState
	{
		state_NotScaled = 0,
		state_Scaled
	}

	private UISizeWithAdController.ObjectScaleState	scaleState;
	private GameObject scaleObject;
	private Vector3 baseScale;
	
	private bool wasInit;
	/// <summary>
	/// Stays 1.0 when the aspect ratio is near none of the four proportions.
	/// </summary>
	private float scaleFactor = 1.0f;
	private float scaleProportion1 = 1.3f;
	private float scaleProportion2 = 1.5f;
	private float scaleProportion3 = 1.6f;
	private float scaleProportion4 = 1.7f;

	private GameManager manager;

	void Start ()
	{
		Init();
	}	


	void OnDestroy ()
	{
		if (manager != null && ! manager.Equals(null))
		{
			manager.OnAdChanged -= CheckAdAndScaleIfNeed;
		}
	}
	
	void OnEnable()
	{
		Init();
		CheckAdAndScaleIfNeed();
	}
	
	private void Init()
	{
		if (wasInit) return;

		scaleObject = this.gameObject;
		manager = MonoSingleton<GameManager>.Instance;
		// Captured once, before any ad scaling, as the scale to restore.
		baseScale = scaleObject.transform.localScale;
		
		scaleState = UISizeWithAdController.ObjectScaleState.state_NotScaled;
		
		SetScreenProportions();

		manager.OnAdChanged += CheckAdAndScaleIfNeed;
		
		wasInit = true;
	}


	private void CheckAdAndScaleIfNeed()
	{
		if (manager.bIsAdsEnabled && scaleState == UISizeWithAdController.ObjectScaleState.state_NotScaled)
		{
			scaleObject.transform.localScale = scaleVector * scaleFactor;
			// The rise is scaleDY times scaleFactor, and the other branch lowers by the same
			// amount, so the two moves cancel.
			scaleObject.transform.localPosition += Vector3.up * scaleDY * scaleFactor;
			scaleState = UISizeWithAdController.ObjectScaleState.state_Scaled;
		}
		else if (!manager.bIsAdsEnabled && scaleState == UISizeWithAdController.ObjectScaleState.state_Scaled)
		{
			// The restored scale is baseScale multiplied by scaleFactor, not baseScale alone.
			scaleObject.transform.localScale = baseScale * scaleFactor;
			scaleObject.transform.localPosition += Vector3.down * scaleDY * scaleFactor;
			scaleState = UISizeWithAdController.ObjectScaleState.state_NotScaled;
		}
	}

	private void SetScreenProportions()
	{
		float aspect = (float)Screen.width / (float)Screen.height;

		// The bands overlap, so the first match wins. Example: 1280x800 gives 1.6, which is more
		// than 0.08 from 1.3 and from 1.5 but within 0.08 of 1.6, so scaleFactor becomes 1.05.
		if (Mathf.Abs(aspect - scaleProportion1) <= 0.08f)
		{
			scaleFactor = 1.2f;
		}
		else if (Mathf.Abs(aspect - scaleProportion2) <= 0.08f)
		{
			scaleFactor = 1.15f;
		}
		else if (Mathf.Abs(aspect - scaleProportion3) <= 0.08f)
		{
			scaleFactor = 1.05f;
		}
		else if (Mathf.Abs(aspect - scaleProportion4) <= 0.08f)
		{
			scaleFactor = 1.0f;
		}

	}
}

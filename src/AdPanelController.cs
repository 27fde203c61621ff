/*
 * Shows the adBanerBG sprite with a top anchor offset of 100 while GameManager's bIsAdsEnabled is
 * true, and hides it with an offset of -3 otherwise. It re-checks on every enable and on each
 * OnAdChanged event; Init subscribes only once.
 */
using UnityEngine;
using System;
using EscapeEngine;

public class AdPanelController : MonoBehaviour
{

	[SerializeField]
	private UISprite adBanerBG;
	
	private GameManager manager;
	
	private bool wasInit;
	
	
	void Start ()
	{
		Init();
	}
	
	
	void OnEnable()
	{
		Init();
		UpdateAdState();
	}
	
	void OnDestroy ()
	{
		// Equals(null) also catches a destroyed Unity object that still holds a reference.
		if (manager != null && ! manager.Equals(null))
		{
			manager.OnAdChanged -= UpdateAdState;
		}
	}
	
	private void Init()
	{
		if (wasInit) return;
		
		manager = MonoSingleton<GameManager>.Instance;
		manager.OnAdChanged += UpdateAdState;
		
		wasInit = true;
	}
	
	private void UpdateAdState()
	{
		if (manager.bIsAdsEnabled)
		{
			adBanerBG.topAnchor.absolute = 50 * 2;
			adBanerBG.enabled = true;
			adBanerBG.UpdateAnchors();
		}
		else
		{
			adBanerBG.topAnchor.absolute = - 3;
			adBanerBG.UpdateAnchors();
			adBanerBG.enabled = false;
		}
	}
	
	
	
}

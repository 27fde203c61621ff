/*
 * Static wrapper over the MoPub Android plugin for banners and interstitials. LazyInit, run by
 * ShowBanner, HideBanner and ShowInterstitialAd, creates one persistent MoPubAndroidManager object
 * and subscribes to its interstitial events. Failed, shown, clicked and dismissed are re-raised as
 * this class's own events, while a loaded interstitial is shown at once. ShowBanner and
 * ShowInterstitialAd return early while bIsAdsEnabled is false.
 */
using System;
using UnityEngine;
using EscapeEngine;

public static class MoPubController
{
	public static event Action OnInterstitialFailedEvent;
	public static event Action OnInterstitialShownEvent;
	public static event Action OnInterstitialClickedEvent;
	public static event Action OnInterstitialDismissedEvent;
	
	private static bool bInitialized = false;
	
	public static void LazyInit()
	{
		if (bInitialized) return;
		// The flag is set first, so a repeat call never adds a second manager object or duplicate
		// handlers.
		bInitialized = true;
		
		var go = new GameObject();
		go.name = "MoPubAndroidManager";
		go.AddComponent<MoPubAndroidManager>();
		GameObject.DontDestroyOnLoad(go);
		
		MoPubAndroidManager.onInterstitialLoadedEvent += OnInterstitialDidLoadAd;
		
		MoPubAndroidManager.onInterstitialFailedEvent += OnInterstitialFailed;
		
		MoPubAndroidManager.onInterstitialShownEvent += OnInterstitialShown;
		
		MoPubAndroidManager.onInterstitialClickedEvent += OnInterstitialClicked;
		
		MoPubAndroidManager.onInterstitialDismissedEvent += OnInterstitialDismissed;
	}
	
	static void OnInterstitialDidLoadAd()
	{
		// Requesting an interstitial only loads it; display happens here once loading completes.
		MoPubAndroid.showInterstitalAd();
	}
	
	static void OnInterstitialFailed()
	{
		if (OnInterstitialFailedEvent != null)
			OnInterstitialFailedEvent();
	}
	
	static void OnInterstitialShown()
	{
		if (OnInterstitialShownEvent != null)
			OnInterstitialShownEvent();
	}
	
	static void OnInterstitialClicked()
	{
		if (OnInterstitialClickedEvent != null)
			OnInterstitialClickedEvent();
	}
	
	static void OnInterstitialDismissed()
	{
		if (OnInterstitialDismissedEvent != null)
			OnInterstitialDismissedEvent();
	}

	
	public static void ShowBanner()
	{
		if (!MonoSingleton<GameManager>.Instance.bIsAdsEnabled) return;
		
		LazyInit();
		// Any existing banner is hidden and destroyed first, then a new bottom-centre banner is
		// created with the settings key and unhidden.
		HideBanner();
		MoPubAndroid.createBanner(SettingsSystem.ApplicationSettings.Get<AdsSettings>().MoPubAdKey, MoPubAdPlacement.BottomCenter);
		MoPubAndroid.hideBanner(false);
	}

	public static void HideBanner()
	{
		LazyInit();
		MoPubAndroid.hideBanner(true);
		MoPubAndroid.destroyBanner();
	}
	
	public static void ShowInterstitialAd()
	{
		if (!MonoSingleton<GameManager>.Instance.bIsAdsEnabled) return;
		
		LazyInit();
		
		MoPubAndroid.requestInterstitalAd(SettingsSystem.ApplicationSettings.Get<AdsSettings>().MoPubIntersticialKey);
	}
	
	
	
}

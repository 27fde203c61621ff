// Stand-in for the MoPub Android ads plug-in: not MoPub's code; no ad network here, so calls are logged and
// every interstitial request fails.
using System;
using UnityEngine;

public enum MoPubAdPlacement { BottomCenter }

public static class MoPubAndroid
{
	public static void createBanner(string adUnitId, MoPubAdPlacement position) => Debug.Log("MoPub createBanner " + adUnitId + " " + position);
	public static void hideBanner(bool shouldHide) => Debug.Log("MoPub hideBanner " + shouldHide);
	public static void destroyBanner() => Debug.Log("MoPub destroyBanner");

	public static void requestInterstitalAd(string adUnitId)
	{
		Debug.Log("MoPub requestInterstitalAd " + adUnitId + ": no ad network, failed");
		// The failure event is raised at once, before this call returns, whereas the plug-in
		// reports a failed request later, after the network answers.
		MoPubAndroidManager.InterstitialFailed();
	}

	public static void showInterstitalAd() => Debug.Log("MoPub showInterstitalAd");
}

public class MoPubAndroidManager : MonoBehaviour
{
#pragma warning disable CS0067 // no ad is ever loaded, so these never fire
	public static event Action onInterstitialLoadedEvent;
	public static event Action onInterstitialShownEvent;
	public static event Action onInterstitialClickedEvent;
	public static event Action onInterstitialDismissedEvent;
#pragma warning restore CS0067
	public static event Action onInterstitialFailedEvent;

	internal static void InterstitialFailed() => onInterstitialFailedEvent?.Invoke();
}

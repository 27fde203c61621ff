/*
 * Drives the ad flag through GameManager and checks the banner, layout and interstitial effects in
 * the game's console log. The first test makes the start initializer, then an AdPanelController, a
 * menu and an arrow, and runs one frame so they take up the current flag. It then turns
 * bIsAdsEnabled off and on again, and each layout follows. The theory sets the user setting before
 * start-up and counts interstitial failures through the controller's static event.
 */
using System;
using EscapeEngine;
using UnityEngine;
using Xunit;

/// <summary>
/// The banner and interstitial requests, and the layouts that follow OnAdChanged (the video
/// ads' set-up is tested with the game's start, in StartGameTests).
/// </summary>
public class AdTests : GameTest
{
	[Fact]
	public void BannerAndLayoutsFollowTheAdFlag()
	{
		string log = CaptureLog(() => Make<StartGameInitializerObject>());
		Assert.Contains("MoPub createBanner mopub_banner_key BottomCenter", log);

		UISprite banner = Make<UISprite>("AdBanner");
		GameObject panel = new GameObject("AdPanel");
		panel.SetActive(false);
		// The panel stays inactive while its banner field is set, so the controller already has
		// the banner when it wakes.
		Set(panel.AddComponent<AdPanelController>(), "adBanerBG", banner);
		panel.SetActive(true);
		Transform menu = Make<UISizeWithAdController>("Menu").transform;
		UIAnchor arrow = new GameObject("LeftArrow", typeof(UIAnchor), typeof(UIChangeLocationButtonController)).GetComponent<UIAnchor>();
		UnityHost.RunFrames(1);
		Assert.True(banner.enabled);
		Assert.Equal(100, banner.topAnchor.absolute);
		Assert.Equal(new Vector3(.9f, .9f, .9f), menu.localScale);
		Assert.Equal(50f, menu.localPosition.y);
		Assert.Equal(140f, arrow.pixelOffset.y);

		log = CaptureLog(() => GameManager.Instance.bIsAdsEnabled = false);
		Assert.Contains("MoPub destroyBanner", log);
		Assert.False(banner.enabled);
		Assert.Equal(-3, banner.topAnchor.absolute);
		Assert.Equal(Vector3.one, menu.localScale);
		Assert.Equal(0f, menu.localPosition.y);
		Assert.Equal(50f, arrow.pixelOffset.y);

		GameManager.Instance.bIsAdsEnabled = true;
		Assert.True(banner.enabled);
		Assert.Equal(50f, menu.localPosition.y);
		Assert.Equal(140f, arrow.pixelOffset.y);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void InterstitialIsRequestedOnlyWhileAdsAreOn(bool adsOn)
	{
		SettingsSystem.UserSettings.Set(new UserPrefs { IsAdEnable = adsOn });
		int failed = 0;
		Action onFailed = () => failed++;
		MoPubController.OnInterstitialFailedEvent += onFailed;
		try
		{
			string log = CaptureLog(() =>
			{
				Make<StartGameInitializerObject>();
				MoPubController.ShowInterstitialAd();
			});
			// With ads on, the request is logged and the failure event fires once; with ads off,
			// neither happens.
			Assert.Equal(adsOn, log.Contains("MoPub requestInterstitalAd mopub_interstitial_key"));
			Assert.Equal(adsOn ? 1 : 0, failed);
		}
		finally
		{
			MoPubController.OnInterstitialFailedEvent -= onFailed;
		}
	}
}

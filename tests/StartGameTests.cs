/*
 * Checks the start-up work of the first scene's initializer object: the game manager with its
 * language, purchase helper, promotion object, transition table, looping music, reachability
 * status and ad setup. The second test checks that saved prefs with music muted and ads off, plus
 * no network, keep the music, the banner and video ads off. Both tests change the global UI
 * culture and localization language, so the fields capture both when the class is built and
 * Dispose puts them back. Music reaches the audio manager's private background-sound component by
 * field name through Get.
 */
using System.Globalization;
using EscapeEngine;
using SettingsSystem;
using UnityEngine;
using Xunit;

/// <summary>The first scene's initializer brings the game up.</summary>
public class StartGameTests : GameTest
{
	/// <summary>
	/// Captured at construction, before any test changes it, so Dispose can restore it for the
	/// tests that follow.
	/// </summary>
	readonly CultureInfo culture = CultureInfo.CurrentUICulture;
	readonly string language = Localization.language;

	/// <summary>
	/// Global state is restored first, and then the base class tears down the scene.
	/// </summary>
	public override void Dispose()
	{
		CultureInfo.CurrentUICulture = culture;
		Localization.language = language;
		base.Dispose();
	}

	static AudioSource Music()
	{
		// The field is read by name through reflection, so renaming it breaks this lookup at run
		// time, not at compile time.
		return ((Component)Get(GameManager.Instance.AudioManager, "_backgroundSound")).GetComponent<AudioSource>();
	}

	static ReachabilityConstants.ReachabilityStatus Reachability()
	{
		return MonoSingleton<ReachabilityManager>.Instance.CurrentReachabilityStatus;
	}

	[Fact]
	public void InitializerBringsUpTheGameWithMusicBannerAndVideoAds()
	{
		// A carrier data connection is expected to count as Reachable in the last part of the
		// test.
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
		// The captured log covers the initializer and one frame, so ad setup messages written in
		// that frame are checked too.
		string log = CaptureLog(() =>
		{
			Make<StartGameInitializerObject>();
			UnityHost.RunFrames(1);
		});
		GameManager gm = Object.FindObjectOfType<GameManager>();
		Assert.NotNull(gm);
		Assert.Equal("German", Localization.language);
		Assert.NotNull(gm.PurchaseHelper);
		Assert.True(Unibiller.Initialised);
		Assert.NotNull(GameObject.Find("PromotionManager"));
		// There are six transition entries, and each must point back to StartMenu.
		Assert.Equal(6, gm.lastTransition.Count);
		Assert.All(gm.lastTransition.Values, v => Assert.Equal("StartMenu", v));
		AudioSource music = Music();
		Assert.Equal("loop1", music.clip.name);
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal(ReachabilityConstants.ReachabilityStatus.Reachable, Reachability());
		Assert.Contains("MoPub createBanner mopub_banner_key", log);
		Assert.Contains("AdColony Configure 1.0 adcolony_app_id zones: adcolony_zone_id", log);
		Assert.Equal("adcolony_zone_id", gm.videoAdHelper.GetZoneID());
	}

	[Fact]
	public void SavedMuteAndNoAdsKeepMusicBannerAndVideoAdsOff()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		// With a French UI culture the language comes out as English.
		CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
		UserPrefs prefs = UserSettings.Get<UserPrefs>();
		prefs.MuteMusic = true;
		prefs.IsAdEnable = false;
		UserSettings.Set(prefs);
		// No frame is run here, so the assertions see only what the initializer does when it is
		// created.
		string log = CaptureLog(() => Make<StartGameInitializerObject>());
		Assert.False(Music().isPlaying);
		Assert.True(GameManager.Instance.AudioManager.MuteMusic);
		Assert.Equal("English", Localization.language);
		Assert.Equal(ReachabilityConstants.ReachabilityStatus.NotReachable, Reachability());
		Assert.DoesNotContain("createBanner", log);
		Assert.DoesNotContain("AdColony Configure", log);
		// With ads off no zone is configured, so GetZoneID returns null.
		Assert.Null(GameManager.Instance.videoAdHelper.GetZoneID());
	}
}

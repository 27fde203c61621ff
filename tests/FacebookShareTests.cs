using EscapeEngine;
using EscapeEngine.UILogic;
using SettingsSystem;
using UnityEngine;
using Xunit;

/// <summary>
/// The share button signs in, posts by FacebookSettings and shows the result alert.
/// </summary>
public class FacebookShareTests : GameTest
{
	// Taps the scene's share button (the class is internal to the game) and returns the log and the alert shown.
	static string Share(out FacebookSharingPrefabController alert)
	{
		GameObject button = new GameObject("Share", typeof(GameManager).Assembly.GetType("EscapeEngine.UILogic.FacebookButton"));
		string log = CaptureLog(() => UnityHost.Tap(button));
		alert = Object.FindObjectOfType<FacebookSharingPrefabController>();
		return log;
	}

	static string Text(FacebookSharingPrefabController alert) => ((UILabel)Get(alert, "label")).text;

	[Fact]
	public void ShareShowsTheSuccessAlertUnderTheCameraUntilTapped()
	{
		Camera camera = Make<Camera>();
		string log = Share(out FacebookSharingPrefabController alert);
		Assert.Contains("FB.Feed http://127.0.0.1:8765/game | Escape | " + Localization.Get("facebook_caption"), log);
		Assert.Equal(Localization.Get("facebook_success_shared"), Text(alert));
		UnityHost.RunFrames(1);
		Assert.Same(camera.transform, alert.transform.parent);

		UnityHost.Tap(alert.gameObject);
		Assert.Null(Object.FindObjectOfType<FacebookSharingPrefabController>());
	}

	[Theory]
	[InlineData(true, "FB.Feed")]
	[InlineData(false, "FB.API POST /me/feed")]
	public void PostWhileOfflineShowsTheFailureAlert(bool uiFeed, string post)
	{
		FacebookSettings settings = ApplicationSettings.Get<FacebookSettings>();
		settings.UIFeed = uiFeed;
		ApplicationSettings.Set(settings);
		// Signed in while online; then the device goes offline.
		Share(out FacebookSharingPrefabController alert);
		UnityHost.Tap(alert.gameObject);
		Application.internetReachability = NetworkReachability.NotReachable;

		Assert.Contains(post, Share(out alert));
		Assert.Equal(Localization.Get("facebook_failed_shared"), Text(alert));
		Assert.Equal("alert_error", ((UISprite)Get(alert, "bgSprite")).spriteName);
	}
}

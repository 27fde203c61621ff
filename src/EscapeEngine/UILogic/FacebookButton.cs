/*
 * Shares a configured post to Facebook when the button is clicked. A click initializes the SDK if
 * needed, then SetInit logs in when required. A successful login reaches OnLoggedIn, which posts
 * once per click, either through the feed dialog or as a Graph API POST to /me/feed, depending on
 * UIFeed in the settings. A failed login, and every post result, spawns the sharing alert prefab
 * in a failure or success state.
 */
using Facebook;
using UnityEngine;

namespace EscapeEngine.UILogic
{
	/// <summary>
	/// Facebook button for sharing on facebook.
	/// </summary>
	class FacebookButton : MonoBehaviour {
		private bool _doCallback;

		private void OnClick() {
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			// Arms the one-shot guard checked in OnLoggedIn, so each click allows at most one
			// post.
			_doCallback = true;
			if(!FB.IsInitialized){
				FB.Init(SetInit, OnHideUnity, null);
			}else{
				SetInit();
			}
		}
		
		private void SetInit(){
			if(FB.IsLoggedIn){
				OnLoggedIn();
			}else{
				FB.Login("email, publish_actions",LoginCallback);
			}
		}

		private void OnHideUnity(bool isGameShown) {
		}
		
		private void LoginCallback(FBResult result){
			Debug.Log("LoginCallback");
			// Login also counts as failed when there is no error but the SDK still reports no
			// logged-in user.
			if (result.Error != null || !FB.IsLoggedIn){
				Debug.Log("Error Login Response:\n" + result.Error);
				GameObject fbSharingNode = Instantiate(Resources.Load(GameConstants.FacebookSharingPrefabName, typeof (GameObject))) as GameObject;
				fbSharingNode.GetComponent<FacebookSharingPrefabController>().SetUIType(FacebookSharingPrefabController.FacebookAlertType.alertFaild);
				return;
			}
			OnLoggedIn();
		}

		private void OnLoggedIn(){
			if(!_doCallback) {
				return;
			}
			// Cleared before posting, so a repeated OnLoggedIn call without a new click posts
			// nothing.
			_doCallback = false;
			Debug.Log("Logged in. ID: " + FB.UserId);
			FacebookSettings fbSettings = SettingsSystem.ApplicationSettings.Get<FacebookSettings>();
			if(fbSettings.UIFeed) {
				FB.Feed (
					string.Empty,
					fbSettings.Link,
					fbSettings.Name,
					Localization.Get(fbSettings.Caption),
					Localization.Get(fbSettings.Description),
					fbSettings.Picture,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					null,
					Callback);
			}else{
				var data = new System.Collections.Generic.Dictionary<string,string>();
				data.Add("link", fbSettings.Link);
				data.Add("name", fbSettings.Name);
				data.Add("caption", Localization.Get(fbSettings.Caption));
				data.Add("description", Localization.Get(fbSettings.Description));
				data.Add("picture", fbSettings.Picture);

				FB.API("/me/feed",
				       HttpMethod.POST,
				       Callback,
				       data);
			}
		}

		private void Callback(FBResult result) {
			// The alert is created for every result; only its state differs.
			GameObject fbSharingNode = Instantiate(Resources.Load(GameConstants.FacebookSharingPrefabName, typeof (GameObject))) as GameObject;
			if(result.Error != null) {
				Debug.Log("Error Response:\n" + result.Error);
				fbSharingNode.GetComponent<FacebookSharingPrefabController>().SetUIType(FacebookSharingPrefabController.FacebookAlertType.alertFaild);
			}else{
				fbSharingNode.GetComponent<FacebookSharingPrefabController>().SetUIType(FacebookSharingPrefabController.FacebookAlertType.alertSuccess);
			}
		}
	}
}

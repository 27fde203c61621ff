// Stand-in for the Facebook SDK: not Facebook's code; the local user is signed in and posts go nowhere (logged).
// While the device is offline (Application.internetReachability), sign-in and posts answer with an error.
using System.Collections.Generic;
using Facebook;
using UnityEngine;

public class FBResult
{
	internal FBResult(string error) { Error = error; }
	public string Error { get; private set; }
}

public static class FB
{
	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }
	/// <summary>
	/// UserId here is the operating system's user name while logged in, not a Facebook user id as
	/// the SDK gives.
	/// </summary>
	public static string UserId => IsLoggedIn ? System.Environment.UserName : "";

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		IsInitialized = true;
		onInitComplete?.Invoke();
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		string error = OfflineError();
		// Login here shows no sign-in dialog and succeeds at once unless the device is offline.
		IsLoggedIn = error == null;
		callback?.Invoke(new FBResult(error));
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
		string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "",
		Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
	{
		Debug.Log("FB.Feed " + link + " | " + linkName + " | " + linkCaption + " | " + linkDescription + " | " + picture);
		callback?.Invoke(new FBResult(OfflineError()));
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		Debug.Log("FB.API " + method + " " + query + " " + string.Join(", ", formData ?? new Dictionary<string, string>()));
		callback?.Invoke(new FBResult(OfflineError()));
	}

	static string OfflineError()
	{
		return Application.internetReachability == NetworkReachability.NotReachable ? "network error" : null;
	}
}

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate(FBResult result);
	public enum HttpMethod { POST }
}

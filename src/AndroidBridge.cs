using UnityEngine;

/// <summary>
/// This bridge is the main entrance for calling Natvie code in Java part.
/// </summary>
public class AndroidBridge : MonoBehaviour
{
	public static bool AndroidSDKVersionCanPlayYoutube()
	{
#if UNITY_ANDROID && !UNITY_EDITOR
			using (AndroidJavaClass javaClass = new AndroidJavaClass("com.android.custom.AndroidNativeBridge"))
			{
				return javaClass.CallStatic<bool>("IsAndroidSDKVersionCanPlayYoutube");
			}
#else
		return false;
#endif
	}
}

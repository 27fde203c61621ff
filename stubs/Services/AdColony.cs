// Stand-in for the AdColony video ads plug-in: not AdColony's code; no ad network here, so no video is ever available.
using UnityEngine;

public enum ADCVideoZoneType { }

public static class AdColony
{
	public delegate void AdAvailabilityChangeDelegate(bool available, string zone_id);
	public delegate void VideoFinishedDelegate(bool ad_shown);

	public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;
	public static VideoFinishedDelegate OnVideoFinished;

	public static void Configure(string app_version, string app_id, params string[] zone_ids) =>
		Debug.Log("AdColony Configure " + app_version + " " + app_id + " zones: " + string.Join(",", zone_ids));

	public static bool IsVideoAvailable(string zone_id) => false;

	public static bool ShowVideoAd(string zone_id = null)
	{
		Debug.Log("AdColony ShowVideoAd " + zone_id + ": no video");
		OnVideoFinished?.Invoke(false);
		return false;
	}
}

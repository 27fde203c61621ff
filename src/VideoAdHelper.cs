/*
 * Reads the AdColony version, app id and zone id from the ads settings and configures AdColony
 * with that single zone, doing nothing when ads are disabled.
 */
using UnityEngine;

public class VideoAdHelper {

	private string appVersion;
	private string appId;
	private string zoneString;
	
	public void InitVideoAd() {
		if (!MonoSingleton<EscapeEngine.GameManager>.Instance.bIsAdsEnabled) {
            return;
        }
		appVersion = SettingsSystem.ApplicationSettings.Get<EscapeEngine.AdsSettings>().AdColonyAppVersion;
		appId =  SettingsSystem.ApplicationSettings.Get<EscapeEngine.AdsSettings>().AdColonyAppId;
		zoneString = SettingsSystem.ApplicationSettings.Get<EscapeEngine.AdsSettings>().AdColonyZoneId;
		
		Debug.Log("Ad colony config INIT, app id = " + appId +", and zone string = " +zoneString);
		
		AdColony.Configure(appVersion, appId, new string[]{zoneString});
	}
	
	/// <summary>
	/// Returns null until InitVideoAd has run with ads enabled.
	/// </summary>
	public string GetZoneID()
	{
		return zoneString;
	}
}

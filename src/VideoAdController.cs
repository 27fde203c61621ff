/*
 * Wraps AdColony video ads for one zone. Init subscribes to availability and video-finished events
 * and reads the zone ID from GameManager's videoAdHelper; Clean removes both handlers. PlayVideoAd
 * shows the ad if it is available and otherwise raises OnAdUnavailableEvent. A finished video
 * raises OnAdClosedEvent.
 */
using UnityEngine;
using System;
using EscapeEngine;

public class VideoAdController : MonoBehaviour
{


	public delegate void OnAdClosed();

	public delegate void OnAdUnavailable();

	public OnAdUnavailable			OnAdUnavailableEvent;
	public OnAdClosed				OnAdClosedEvent;
		
	
	private string					zoneString;
	
	
	public void Init()
	{
		
		Debug.Log("Init AdColony");

		AdColony.OnAdAvailabilityChange 	+= OnAdAvailabilityChange;
		AdColony.OnVideoFinished 			+= OnVideoFinished;
		zoneString = MonoSingleton<GameManager>.Instance.videoAdHelper.GetZoneID();
	}

	public void Clean()
	{
		AdColony.OnAdAvailabilityChange 	-= OnAdAvailabilityChange;
		AdColony.OnVideoFinished 			-= OnVideoFinished;
	}
	
	public void PlayVideoAd()
	{

		// zoneString is only set by Init, which must run first.
		if (AdColony.IsVideoAvailable(zoneString)) {
			Debug.Log("AdColony available");

			Debug.Log("Start play AdColony");
			AdColony.ShowVideoAd(zoneString);
			
		} else {
			Debug.Log("Not available AdColony");

			if (OnAdUnavailableEvent != null)
			{
				OnAdUnavailableEvent();
			}

		}
		// After any play attempt the availability handler is dropped, so later availability
		// changes raise nothing until Init runs again.
		AdColony.OnAdAvailabilityChange 	-= OnAdAvailabilityChange;
	}
	
	
	private void OnAdAvailabilityChange(bool availability, string zoneId)
	{
		Debug.Log("Video availability change");

		// With ads disabled, availability changes never raise OnAdUnavailableEvent.
		if (!MonoSingleton<GameManager>.Instance.bIsAdsEnabled)
		{
			Debug.Log("Not need show video ad");
			return;
		}
		
		if (!availability || zoneId == null || zoneId.Equals(null)) {
			if (OnAdUnavailableEvent != null)
			{
				OnAdUnavailableEvent();
			}
		}
	}
	
	private void OnVideoFinished(bool adWasShown)
	{
		Debug.Log("AdColony FINISH");

		if (OnAdClosedEvent != null)
		{
			OnAdClosedEvent();
		}
	}
	
}

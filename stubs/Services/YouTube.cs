// Stand-in for the ELVEVIO YouTube plug-in: not its code; no player here, so a video is logged and ends at once.
using Boomlagoon.JSON;
using UnityEngine;

namespace ELVEVIO
{
	public delegate void ELVEVIO_VideoStoppedDel(JSONObject result);

	public static class ELVEVIO_YouTube
	{
		public static event ELVEVIO_VideoStoppedDel VideoPlaybackEvent;

		public static void Init(string publicKey) => Debug.Log("ELVEVIO_YouTube Init");

		public static void PlayVideo(string videoId, JSONObject optionalParams)
		{
			Debug.Log("ELVEVIO_YouTube PlayVideo " + videoId + " " + optionalParams);
			VideoPlaybackEvent?.Invoke(new JSONObject());
		}
	}
}

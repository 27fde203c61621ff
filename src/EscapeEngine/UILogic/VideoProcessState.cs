/*
 * Declares four named states for a video flow; no behavior lives here.
 */
using UnityEngine;
using UnityEngine.UI;
using TeamUtility.IO;
using cakeslice;
using EscapeEngine.UILogic;

namespace EscapeEngine.UILogic
{
    public enum VideoProcessState
	{
		videoDefault,
        showVideoAd,
		showMopub,
		showWalkthrough,
	}
}

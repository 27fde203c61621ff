using UnityEngine;

public static class ReachabilityConstants
{
	/// <summary>
	/// Unknown until the first check.
	/// </summary>
	public enum ReachabilityStatus
	{
		Unknown,
		NotReachable,
		Reachable
	}
}

/// <summary>
/// Keeps the device's internet reachability, checked every frame.
/// </summary>
public class ReachabilityManager : MonoSingleton<ReachabilityManager>
{
	public ReachabilityConstants.ReachabilityStatus CurrentReachabilityStatus { get; private set; }

	public void Update ()
	{
		CurrentReachabilityStatus = Application.internetReachability == NetworkReachability.NotReachable
			? ReachabilityConstants.ReachabilityStatus.NotReachable
			: ReachabilityConstants.ReachabilityStatus.Reachable;
	}
}

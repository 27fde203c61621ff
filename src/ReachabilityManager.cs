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

	// A scene load drops this object; the one made again on the next call checks at once.
	protected override void Init ()
	{
		Update ();
	}

	public void Update ()
	{
		CurrentReachabilityStatus = Application.internetReachability == NetworkReachability.NotReachable
			? ReachabilityConstants.ReachabilityStatus.NotReachable
			: ReachabilityConstants.ReachabilityStatus.Reachable;
	}
}

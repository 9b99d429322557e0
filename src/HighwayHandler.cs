using UnityEngine;

/// <summary>
/// The highway level's settings that PlayerHandler reads for near misses.
/// </summary>
public class HighwayHandler : BMBSingleton<HighwayHandler> {

	public static HighwayHandler Instance => I;

	public AudioClip[] nearMissClips;
	public LayerMask trafficCarsLayer;
}

using UnityEngine;

/// <summary>
/// The highway level's settings that PlayerHandler reads for near misses.
/// </summary>
public class HighwayHandler : MonoBehaviour {

	private static HighwayHandler _Instance;

	public static HighwayHandler Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType<HighwayHandler>();
			}
			return _Instance;
		}
	}

	public AudioClip[] nearMissClips;
	public LayerMask trafficCarsLayer;
}

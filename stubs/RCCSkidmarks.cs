// Stand-in for the car physics asset's skidmarks: the types the scripts name, with the flag they
// set. Nothing is drawn.
using UnityEngine;

public class RCCSkidmarks : MonoBehaviour {
}

public class RCCWheelSkidmarks : MonoBehaviour {

	/// <summary>While on, the wheel leaves oil marks instead of skidmarks.</summary>
	public bool oilMarks;
}

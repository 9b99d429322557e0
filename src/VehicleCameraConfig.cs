/*
 * Per-vehicle camera distance, height and reverse setting, copied to VehicleCamera at spawn.
 */
using UnityEngine;

public class VehicleCameraConfig : MonoBehaviour {
	
	public float distance = 10f;
	public float height = 5f;
	public bool reverseCam = true;
	
}

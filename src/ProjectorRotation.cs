using UnityEngine;

public class ProjectorRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {

		// Pitch is fixed at 90 so the projector always faces down. Only the root's yaw is
		// followed, so roll and pitch never tilt the projection.
		transform.eulerAngles = new Vector3(90, transform.root.eulerAngles.y, 0);
		
	}
}

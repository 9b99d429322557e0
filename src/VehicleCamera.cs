/*
 * Follows playerCar from behind in LateUpdate with damped rotation and height. Each frame the
 * camera eases its yaw toward the car's yaw, or toward the reverse direction when reverseCam is on
 * and the car is backing up. It eases its height toward the car's height plus height and sits
 * distance units behind along that yaw. With highwayCam, x is pinned to 0 and the look-at and tilt
 * steps are skipped.
 */
using UnityEngine;

public class VehicleCamera : MonoBehaviour {
	
	public Transform playerCar;
	
	/// <summary>
	/// Filled from playerCar in Start; LateUpdate does nothing while it is missing.
	/// </summary>
	public Rigidbody playerRigid;
	
	public float tiltAngle;

	public bool highwayCam;
	
	public float distance = 10f;
	public float height = 5f;
	public float heightOffset = 0.75f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;
	
	public float minimumFOV = 50f;
	public float maximumFOV = 70f;
	public float maximumTilt = 15f;
	
	public bool reverseCam = true;
	
	void Start(){
		
		if(!playerCar){
			return;
		}
		
		
		playerRigid = playerCar.GetComponent<Rigidbody>();
		
	}
	
	void Update(){
		
		if(!playerCar){
			return;
		}
	}
	
	void LateUpdate(){
		
		if(!playerCar || !playerRigid){
			return;
		}
		
		// Forward speed in the car's local frame, times 3; for example, 1 unit per second
		// backwards gives -3, past the -2 threshold below.
		float localVelocityZ  = playerRigid.transform.InverseTransformDirection(playerRigid.velocity).z * 3;
		
		//Target rotation
		float wantedRotationAngle = playerCar.eulerAngles.y;
		//Target height
		float wantedHeight = playerCar.position.y + height;
		
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		if( localVelocityZ  < -2f && reverseCam ){
			wantedRotationAngle = playerCar.eulerAngles.y + 180f;
		}
		//Rotation Smooth
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping* Time.deltaTime);
		
		
		
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		
		
		
		//comverting Euler Rotation into a rotation points for working with this
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		//Setting camera at playerPosition
		transform.position = playerCar.position;
		
		//Setting camera distance
		transform.position -= currentRotation * Vector3.forward * distance;
		//Height
		if(!highwayCam){
			transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
		}else{
			// The highway camera stays on x = 0 and keeps its previous rotation.
			transform.position = new Vector3(0f, currentHeight, transform.position.z);
		}
		
		//Tilt Control
		if(!highwayCam){
			transform.LookAt(new Vector3(playerCar.position.x, playerCar.position.y + heightOffset, playerCar.position.z));
			// Roll is tiltAngle clamped to the range -10 to 10 degrees.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.Clamp(tiltAngle, -10f, 10f));
		}
		
		
		
	}
}

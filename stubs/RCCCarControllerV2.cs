// Stand-in for the car physics asset's car controller (RCCCarControllerV2), written for this
// project from what its scripts call: while enabled and allowed to, it drives the car's Rigidbody
// from the Vertical (throttle) and Horizontal (steering) input axes. No wheel physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {

	public bool canControl = true;
	public bool highwayMode;
	public float steerAngle = 40f;
	public float highspeedsteerAngle = 20f;
	public float highspeedsteerAngleAtspeed = 100f;
	public float maxspeed = 180f;
	public float acceleration = 15f;
	public float brake = 5f;
	/// <summary>km/h, from the Rigidbody's velocity.</summary>
	public float speed;

	void FixedUpdate () {
		Rigidbody rigid = GetComponent<Rigidbody>();
		speed = rigid.velocity.magnitude * 3.6f;
		if(!canControl){
			return;
		}
		float throttle = Input.GetAxis("Vertical");
		float steer = Input.GetAxis("Horizontal") * Mathf.Lerp(steerAngle, highspeedsteerAngle, speed / highspeedsteerAngleAtspeed);
		transform.Rotate(0, steer * Time.deltaTime, 0);
		float forwardSpeed = Vector3.Dot(rigid.velocity, transform.forward);
		if(throttle != 0){
			forwardSpeed += throttle * acceleration * Time.deltaTime;
		}else{
			forwardSpeed -= Mathf.Clamp(forwardSpeed, -brake * Time.deltaTime, brake * Time.deltaTime);
		}
		rigid.velocity = transform.forward * Mathf.Clamp(forwardSpeed, -maxspeed / 3.6f / 4f, maxspeed / 3.6f);
	}

	void DisableController () {
		canControl = false;
	}

	void Crashed () {
		canControl = false;
	}

	public void StartEngineSound () {
		GetComponent<AudioSource>().Play();
	}
}

/*
 * Drives one AI traffic car forward and handles its crash and recovery. Each physics step it
 * brakes if a 10-unit raycast ahead hits the layer mask, accelerates while below maximumSpeed, and
 * brakes otherwise. Every 5 seconds maximumSpeed is redrawn within 10 of its starting value.
 * Hitting the Player-tagged object stops control and releases the constraints. Once the car is
 * more than 20 units ahead of the player in z, it is set upright at its starting height and
 * control resumes. Signal lights blink while control is off.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrafficCarController : MonoBehaviour
{


    #region LIST VARS
    public float engineTorque = 0.15f;

    public float maximumSpeed = 50f;

    public float brake = 100f;

    public Transform CoM;

    public LayerMask layer;

    public bool canControl = true;

    public List<Light> brakeLights = new List<Light>();

    public List<Light> signalLights = new List<Light>();
    #endregion
    /// <summary>
    /// Found by tag once in Start, so the Player-tagged object must already exist at that point.
    /// </summary>
    GameObject player;

	public float dist;

	public float speed;

	/// <summary>
	/// Base for RandomizeSpeed, so the random range stays centred on the inspector value and does
	/// not drift.
	/// </summary>
	float defMaximumSpeed;

	WheelCollider[] wc;

    /// <summary>
    /// Starting height, restored when the car recovers from a crash.
    /// </summary>
    float defY;

	public bool crashed;

	public bool nightMode;

    void Start (){

		player = GameObject.FindGameObjectWithTag("Player");

        wc = GetComponentsInChildren<WheelCollider>();

        defY = transform.position.y;

        defMaximumSpeed = maximumSpeed;
        
        // CoM must be assigned; its local position becomes the rigidbody's centre of mass.
        GetComponent<Rigidbody>().centerOfMass = CoM.localPosition;

        // One-time push of 5 units of velocity along the car's forward axis.
        GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 5f, ForceMode.VelocityChange);

        InvokeRepeating("RandomizeSpeed", 5f, 5f);

        

        // Lights are sorted into the two lists by exact name and appended after any entries set in
        // the inspector.
        foreach (Light child in transform.GetComponentsInChildren<Light>())
        {
            if (child.name == "Brake Light")
                brakeLights.Add(child);
        }

        foreach (Light child in transform.GetComponentsInChildren<Light>())
        {
            if (child.name == "Signal Light")
                signalLights.Add(child);
        }

        if (nightMode)
        {
            foreach (Light child in brakeLights)
            {
                child.enabled = true;
                child.intensity = 0.35f;
                // Each brake light needs a TrailRenderer on the same object.
                child.GetComponent<TrailRenderer>().enabled = true;

            }
        }
        else
        {
            foreach (Light child in brakeLights)
            {
                child.GetComponent<TrailRenderer>().enabled = false;
            }
        }
	}
	
	void FixedUpdate (){

        SignalLights();

		// Example: a velocity of 10 gives a speed of 30, which is then compared with maximumSpeed.
		speed = GetComponent<Rigidbody>().velocity.magnitude * 3f;

		Debug.DrawRay(transform.position, transform.forward * 10, Color.white);

		RaycastHit hit;


		// An obstacle ahead takes priority: full brake and no motor torque, whatever the speed.
		if (Physics.Raycast(transform.position, transform.forward, out hit, 10f, layer) && canControl)
        {
			Debug.DrawRay(transform.position, transform.forward * 10, Color.red);
			foreach (WheelCollider child in wc)
			{
				child.motorTorque = 0;
				child.brakeTorque = brake;
			}
		}
		else if (canControl && speed < maximumSpeed)
        {
			foreach (WheelCollider child in wc)
			{
				
				child.motorTorque = engineTorque;
				child.brakeTorque = 0f;
			}
		}
		else
        {
			foreach (WheelCollider child in wc)
			{
				
				child.motorTorque = 0;
				child.brakeTorque = brake;
			}
		}
		
		// Positive when this car is ahead of the player along z.
		dist = transform.position.z - player.transform.position.z;

		if(dist > 20 && !canControl){
			transform.rotation = Quaternion.identity;
			transform.position = new Vector3(transform.position.x, defY, transform.position.z);
			canControl = true;
			crashed = false;
			foreach (WheelCollider child in wc)
			{
				child.brakeTorque = 0f;
			}
		}
		
	}
	
	
	void OnTriggerStay ( Collider col  ){
		// While overlapping another traffic car, this car is moved by TrafficPooling to a random
		// lane further ahead.
		if( col.transform.gameObject.layer == LayerMask.NameToLayer("TrafficCar") ){
			TrafficPooling.RePositionObjects(gameObject);
		}
	}
	
	void OnCollisionEnter ( Collision col ){
		if( col.gameObject.tag == "Player" ) {
			canControl = false;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			crashed = true;
			foreach (WheelCollider child in wc)
			{
				
				child.brakeTorque = brake;
			}
		}
	}


	
	void SignalLights ()
	{
        for (int i = 0; i < signalLights.Count; i++)
        {
            if (!canControl && signalLights.Count > 0)
            {
                // (int)(Time.time * 2) % 2 alternates between 0 and 1 every half second, so the
                // lights fade toward 3 and then toward 0 in turn.
                if (Mathf.Approximately((int)(Time.time * 2) % 2, 0))
                {
                    signalLights[i].intensity = Mathf.Lerp(signalLights[i].intensity, 3f, Time.deltaTime * 10);

                }
                else
                {
                    signalLights[i].intensity = Mathf.Lerp(signalLights[i].intensity, 0f, Time.deltaTime * 10);

                }
            }
            else
            {
                signalLights[i].intensity = 0f;

            }
        }
		
	}
	
	void RandomizeSpeed (){
		
		// Example: a starting value of 50 gives a new limit between 40 and 60.
		maximumSpeed = Random.Range(defMaximumSpeed - 10, defMaximumSpeed + 10);
		
	}

	
}

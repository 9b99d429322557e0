using UnityEngine;
using System.Collections;

//When a Vehicle enters this trigger, the player's car is spun and its wheels
//lose sideways grip (leaving oil marks) for two seconds

public class Oil : MonoBehaviour {

	public WheelCollider[] wheelColliders;

	public float targetSlip = 0.25f;

	private float[] defaultSlips;
	private WheelFrictionCurve[] frictionCurves;
	private RCCSkidmarks skidmarks;

	void Start(){
	}

	void OnTriggerEnter(Collider col){

		if(col.gameObject.layer != LayerMask.NameToLayer("Vehicle")) return;

		StartCoroutine("Slip");

	}

	IEnumerator Slip(){

		GameObject player = GameObject.FindGameObjectWithTag("Player");
		wheelColliders = player.GetComponentsInChildren<WheelCollider>();
		// Already slipping: the slip under way keeps the wheels' own grip and restores it.
		if (wheelColliders[0].GetComponent<RCCWheelSkidmarks>().oilMarks) yield break;
		defaultSlips = new float[wheelColliders.Length];
		frictionCurves = new WheelFrictionCurve[wheelColliders.Length];

		player.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up * 100000f, ForceMode.Acceleration);

		for (int i = 0; i < wheelColliders.Length; i++) {
			defaultSlips[i] = wheelColliders[i].sidewaysFriction.stiffness;
			frictionCurves[i] = wheelColliders[i].sidewaysFriction;
			frictionCurves[i].stiffness = targetSlip;
			wheelColliders[i].sidewaysFriction = frictionCurves[i];

			wheelColliders[i].GetComponent<RCCWheelSkidmarks>().oilMarks = true;
		}

		yield return new WaitForSeconds(2f);

		for (int i = 0; i < wheelColliders.Length; i++){
			frictionCurves[i].stiffness = defaultSlips[i];
			wheelColliders[i].sidewaysFriction = frictionCurves[i];

			wheelColliders[i].GetComponent<RCCWheelSkidmarks>().oilMarks = false;
		}

	}

}

/*
 * Sets the rigidbody's centre of mass to the COM child's local position, scaled per axis by this
 * object's local scale.
 */
using UnityEngine;

public class SetCOM : MonoBehaviour {

	public Transform COM;

	void Start () {
		GetComponent<Rigidbody>().centerOfMass = new Vector3((COM.transform.localPosition.x * transform.localScale.x), (COM.transform.localPosition.y * transform.localScale.y), (COM.transform.localPosition.z * transform.localScale.z));
	}
}

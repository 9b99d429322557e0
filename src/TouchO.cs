/*
 * Attaching this adds no behaviour; both Start and Update are empty.
 */
using UnityEngine;

public class TouchO : MonoBehaviour {

	void Start () {
	
	}

	
	void Update () {
	
	}
}

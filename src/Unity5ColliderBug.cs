/*
 * Turns on this object's collider half a second after Start.
 */
using UnityEngine;
using System.Collections;

public class Unity5ColliderBug : MonoBehaviour {

	private Collider col;

	void Start(){
		
		StartCoroutine (EnableCollider());
		
	}

	IEnumerator EnableCollider(){
		
		yield return new WaitForSeconds (0.5f);
		
		col = GetComponent<Collider>();
		col.enabled = true;
		
	}
}

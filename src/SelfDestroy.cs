using UnityEngine;
using System.Collections;

public class SelfDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine("DestroyObject");
	}
	
	//self destroying without Update function
	IEnumerator DestroyObject (){
		
		yield return new WaitForSeconds (1f);
        Destroy(gameObject);
	}
	
}

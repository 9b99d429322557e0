using UnityEngine;

public class SFXAmbient : MonoBehaviour {

	public AudioSource wolf;
	public AudioSource owl;

	void Update () {
		// The integer cast makes this true on every frame during seconds 0, 100, 200 and so on.
		// The owl's 140 first coincides with the wolf's 100 at 0 and again at 700.
		if(Mathf.Approximately((int)Time.time % 100, 0)) {
			wolf.Play();
		}
		
		if(Mathf.Approximately((int)Time.time % 140, 0)) {
			owl.Play();
		}
	}
}

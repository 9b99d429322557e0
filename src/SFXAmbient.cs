using UnityEngine;

public class SFXAmbient : MonoBehaviour {

	public AudioSource wolf;
	public AudioSource owl;

	void Update () {
		// The integer cast makes this true on every frame during seconds 0, 100, 200 and so on, so
		// a clip still playing is not started again. The owl's 140 first coincides with the wolf's
		// 100 at 0 and again at 700.
		if(Mathf.Approximately((int)Time.time % 100, 0) && !wolf.isPlaying) {
			wolf.Play();
		}
		
		if(Mathf.Approximately((int)Time.time % 140, 0) && !owl.isPlaying) {
			owl.Play();
		}
	}
}

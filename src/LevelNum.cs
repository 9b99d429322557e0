using UnityEngine;

public class LevelNum : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The label shows its parent's name, so renaming the parent changes the text shown.
		gameObject.GetComponent<UnityEngine.UI.Text> ().text = gameObject.transform.parent.name;
	}
}

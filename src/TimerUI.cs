using UnityEngine;

public class TimerUI : MonoBehaviour {

	private UnityEngine.UI.Text timeLabel;
	
	// Use this for initialization
	void Start () {
		timeLabel = this.gameObject.GetComponentInChildren<UnityEngine.UI.Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed every frame. It shows time left when a limit is set, otherwise elapsed time.
		timeLabel.text = BMBSingleton<TimeManager>.I.GetFormatedTime();
	}
}

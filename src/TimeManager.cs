/*
 * Keeps the level clock: timer counts up every frame, and when timeToComplete is positive, left
 * counts down from it and the level fails once it runs out. GetFormatedTime gives "mm:ss" of the
 * countdown or, with no limit, of the elapsed time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class TimeManager : BMBSingleton<TimeManager> {
	
	public const string format = "{0:00}:{1:00}";
	
	public float timer;
	private float marker;
	
	public float left;  
	public float timeToComplete; 
	private float minutes;          
	private float seconds;
	
	void Start () {
		
	}
	
	public void AddTime (float time) {
		timeToComplete += time;
	}
	
	void Update () {
		float secs = timer;
		
		if (marker == -1) {
			marker = timer;
		}
		
		timer += Time.deltaTime;
		
		if (timeToComplete > 0.0f) {
			// The added second keeps the floored display on full seconds: with a 60-second limit,
			// 0.5 seconds in gives left 60.5 and shows "01:00"; failure comes once elapsed time
			// passes the limit.
			left = (timeToComplete - (timer - marker)) + 1f; 
		}
		
		if (Mathf.FloorToInt (left) <= 0 && timeToComplete > 0.0f) {
			left = 0.0f;
			BMBSingleton<GameManager>.I.EndGame ("Fail");
			// Deactivating this object stops Update, so EndGame("Fail") is sent once.
			gameObject.SetActive (false);
		}
		
		secs = left;
		
		minutes = (Mathf.FloorToInt (secs / 60));
		seconds = (Mathf.FloorToInt (secs - minutes * 60));
		GetFormatedTime ();
		
	}
	
	public string GetFormatedTime () {
		float secs = 0;
		
		if (timeToComplete > 0.0f) {
			secs = left;
		} else {
			secs = timer;
		}
		
		minutes = (Mathf.FloorToInt (secs / 60));
		seconds = (Mathf.FloorToInt (secs - minutes * 60));
		// For example, 125 seconds gives 2 minutes and 5 seconds, "02:05".
		return (string.Format (format, minutes, seconds));
		
	}
}

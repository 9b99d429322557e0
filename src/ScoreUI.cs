/*
 * Drives a UI bar from GameManager's currentLevelScore: it is set once in Start, then refreshed
 * along with a text label every 0.2 seconds for as long as the coroutine runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScoreUI : MonoBehaviour {

	float UpdateDelay = 0.2f;
	
	void Start() {
	
		UIBarScript bar = GetComponent<UIBarScript>();
		
		int currentScore = BMBSingleton<GameManager>.I.currentLevelScore;
		
		// The bar value is the score divided by 1000.
		bar.NewValue = currentScore/1000f;
		
		StartCoroutine(StartUpdate());
	}
	
	
	IEnumerator StartUpdate()
	{
		
		UIBarScript bar = GetComponent<UIBarScript>();
		
		while(true)
		{
			yield return new WaitForSeconds(UpdateDelay);
			
			int currentScore = BMBSingleton<GameManager>.I.currentLevelScore;
			// A score of 2500 gives 2.5.
			bar.NewValue = currentScore/1000f;
			
			bar.PercentTxtAlt.GetComponent<Text>().text = currentScore.ToString();
			
			Debug.Log(bar.NewValue);
			
		}
		
	}
	
}

/*
 * Holds a menu level's star thresholds and, through MenuSetStarsData, saves them as
 * comma-separated strings that GameManager reads when that level's scene starts.
 */
using UnityEngine;

public class StarsManager : MonoBehaviour {

	public GameObject starsPlaceholder; 

	public int oneStarTime;
	public int twoStarsTime;
	public int threeStarsTime;

	[Header("Score")]
	public int oneStarScore;
	public int twoStarsScore;
	public int threeStarsScore;
	
	
	// Use this for initialization
	void Start () {

	}

	public void MenuSetStarsData(){

		var index = this.gameObject.name;

		// For example 30, 60 and 90 become "30,60,90", stored under "starTimesData_Level " plus
		// this object's name.
		var barsForTime = oneStarTime.ToString() + "," + twoStarsTime.ToString() + "," + threeStarsTime.ToString();
		PlayerPrefs.SetString("starTimesData_" + "Level " + index, barsForTime);

		var barsForScore = oneStarScore.ToString() + "," + twoStarsScore.ToString() + "," + threeStarsScore.ToString();
		PlayerPrefs.SetString("starScoreData_" + "Level " + index, barsForScore);
	}
}

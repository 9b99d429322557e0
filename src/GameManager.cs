/*
 * Runs one level from start to end. Start loads this level's star thresholds from PlayerPrefs,
 * counts coin, energy and ring children by name, and sets up the progress labels. DeductCoins or
 * DeductRings end the level with a win when their count reaches zero, and other scripts can call
 * EndGame directly. EndGame stops the car, hides the gameplay UI, grades stars, and stores the
 * reward and unlock progress. It then shows an ad and the result canvas, each after a one-second
 * delay.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameManager : BMBSingleton<GameManager> {

	[Header("Global Variables")]
	public float globalTimeScale;
	public int globalTargetFrameRate;
	public bool inGame;

	[Header("Reference Manager")]
	public GameObject playerObject;
	public CollectableObjets collectableObjects;
	public PassableRings passableRings;
	public string coinObjectString;
	public string energyObjectString;
	public string ringObjectString;

	[Header("Game Settings")]
	public bool collectCoinsForWin;
	public bool passRingsForWin;

	[Header("Cool Settings")]
	public bool useExplosions;
	public GameObject detonationPrefab;

	[Header("Player Settings")]
	public float totalEnergy;
	public float maxImpactSpeed;
	
	[Header("Score Settings")]
	public int startingScore;
	public int impactPenalty;
	public int minScoreToPass;

	[Header("Debug Info Coins")]
	public int totalCoinObjectsInLevel;
	public int totalCoinObjects;

	[Header("Debug Info Rings")]
	public int totalRingObjectsInLevel;
	public int totalRingObjects;

	[Header("Debug Info Stars")]
	public int oneStarTime;
	public int twoStarsTime;
	public int threeStarsTime;

	public int oneStarScore;
	public int twoStarsScore;
	public int threeStarsScore;

	public int currentStarsForThisLevel;
	public int newStarsForThisLevel;
	
	[Header("Debug Info Other")]
	public int totalEnergyObjects;
	public int currentScore;

	[Header("Debug Info Score")]
	public int currentLevelScore;


	void Start(){
		Debug.Log (BMBSingleton<SimulatorManager>.I.currentLevelName);

		currentLevelScore = startingScore;
		// Stored star count for this level, read under the loaded scene name; ProcessStarsScore
		// compares against it so that only an improvement is saved.
		currentStarsForThisLevel = PlayerPrefs.GetInt(Application.loadedLevelName + "_currentLevelStars");

		//Load Stars Times
		var starTimesData = PlayerPrefs.GetString("starTimesData_" + Application.loadedLevelName);

		// Data is three comma-separated integers as written by StarsManager.MenuSetStarsData under
		// "starTimesData_Level " plus a menu object's name, so it is found only when the scene
		// name is "Level " plus that name; with nothing saved, all three thresholds are zero.
		if(starTimesData!=string.Empty){

			var starTimes = starTimesData.Split(',');

			oneStarTime = int.Parse(starTimes[0]);
			twoStarsTime = int.Parse(starTimes[1]);
			threeStarsTime = int.Parse(starTimes[2]);

		} else {

			oneStarTime = 0;
			twoStarsTime = 0;
			threeStarsTime = 0;
		}
		
		
		//Load Stars Scores
		var starScoreData = PlayerPrefs.GetString("starScoreData_" + Application.loadedLevelName);

		// Same three-value format for score thresholds, e.g. "100,200,300" gives 100, 200 and 300.
		if(starScoreData!=string.Empty){

			var starScores = starScoreData.Split(',');

			oneStarScore = int.Parse(starScores[0]);
			twoStarsScore = int.Parse(starScores[1]);
			threeStarsScore = int.Parse(starScores[2]);

		} else {

			oneStarScore = 0;
			twoStarsScore = 0;
			threeStarsScore = 0;

		}

		//Start the Game
		inGame = true;

		//Assign Player Game Object
		playerObject = GameObject.FindGameObjectWithTag("Player");

		//Get Total Collectable Object Info
		foreach(Transform child in collectableObjects.transform){
			// Matching is by substring, so a child whose name contains both the coin and the
			// energy string counts in both totals; totalCoinObjects is the remaining count and
			// totalCoinObjectsInLevel the fixed total.
			if(child.gameObject.name.Contains(coinObjectString)){
				totalCoinObjects++;
				totalCoinObjectsInLevel++;
			}
			if(child.gameObject.name.Contains(energyObjectString))
				totalEnergyObjects++;
			
		}

		//Get Total Passable Ring Info
		foreach(Transform child in passableRings.transform){
			// Rings are counted here by substring, while PassableRings sorts them by exact name.
			if(child.gameObject.name.Contains(ringObjectString)){
				totalRingObjects++;
				totalRingObjectsInLevel++;
			}
	
		}

		// When a goal is not used, the label's parent object is hidden, so the whole counter
		// disappears from the HUD.
		if(collectCoinsForWin){
			MenuHandlerGameplay.Instance.coinsNumberLabel.text = "0 / " + totalCoinObjectsInLevel.ToString();
		} else {
			MenuHandlerGameplay.Instance.coinsNumberLabel.transform.parent.gameObject.SetActive(false);		
		}

		if(passRingsForWin){
			MenuHandlerGameplay.Instance.ringsNumberLabel.text = "0 / " + totalRingObjectsInLevel.ToString();
		} else {
			MenuHandlerGameplay.Instance.ringsNumberLabel.transform.parent.gameObject.SetActive(false);		
		}

	}

	/// <summary>
	/// Each call marks one coin as collected: with 3 coins, the first call leaves 2 and shows "1 /
	/// 3", and the third leaves 0 and calls EndGame("Win").
	/// </summary>
	public void DeductCoins(){
		totalCoinObjects -= 1;
		int collectedCoins = 0;
		collectedCoins = totalCoinObjectsInLevel - totalCoinObjects;
		MenuHandlerGameplay.Instance.coinsNumberLabel.text = collectedCoins + " / " + totalCoinObjectsInLevel.ToString();
		if(totalCoinObjects <= 0){
			totalCoinObjects = 0;
		}
		
		if(totalCoinObjects == 0){
			EndGame("Win");
		}
		
		
	}

	/// <summary>
	/// Same counting as DeductCoins, applied to rings, with a win once none remain.
	/// </summary>
	public void DeductRings(){
		totalRingObjects -=1;
		int passedRings = 0;
		passedRings = totalRingObjectsInLevel - totalRingObjects;
		MenuHandlerGameplay.Instance.ringsNumberLabel.text = passedRings + " / " + totalRingObjectsInLevel.ToString();
		if(totalRingObjects <= 0){
			totalRingObjects = 0;
		}
		
		if(totalRingObjects == 0){
			EndGame("Win");
		}

	}

	public void AddScore(int amount){

		currentScore += amount;
	}

	public Vector3 getCurrentPlayerTransformPosition(GameObject player){
		return player.transform.position;
	}
	
	public Quaternion getCurrentPlayerTransformRotation(GameObject player){
		return player.transform.rotation;
	}

	/// <summary>
	/// Status must be exactly "Win" or "Fail" to get ads, rewards and a result canvas; any other
	/// string still stops the car and hides the gameplay UI.
	/// </summary>
	public void EndGame(string status){
		playerObject.GetComponent<RCCCarControllerV2>().enabled = false;
		inGame = false;
		
		MenuHandlerGameplay.Instance.DisableMenu (MenuHandlerGameplay.Instance.gameplayCanvas);

		if(status == "Win"){
			
			if (BMBSingleton<AdManager>.I.IsInterstitialOnWin ()) {
				StartCoroutine (showInterstitialDelayed ());
			}

			// Order matters: ProcessStarsData sets newStarsForThisLevel, which SetGameScore then
			// adds to the stored coins.
			ProcessStarsData();
			SetGameScore (currentScore);
			SetUnlockedLevelCount ();
		} else if (status == "Fail") {
			if (BMBSingleton<AdManager>.I.IsInterstitialOnFailed ()) {
				StartCoroutine (showInterstitialDelayed ());
			}
		}

		StartCoroutine(EndGameDelayed(status));
	}

	/// <summary>
	/// The per-level passOnce flag means only the first win of a level raises unlockedLevelCount;
	/// replays leave it unchanged.
	/// </summary>
	private void SetUnlockedLevelCount(){
		int passOnce = PlayerPrefs.GetInt ("passOnce_" + Application.loadedLevelName);
		if (passOnce == 0) {
			PlayerPrefs.SetInt ("passOnce_" + Application.loadedLevelName, 1);
			int unlockedLevelCount = PlayerPrefs.GetInt ("unlockedLevelCount");
			int newUnlockedLevelCount = unlockedLevelCount + 1;
			PlayerPrefs.SetInt ("unlockedLevelCount", newUnlockedLevelCount);
		}
	}

	/// <summary>
	/// Adds the star count from the latest ProcessStarsData to the saved "PlayerCoins" total, e.g.
	/// 40 stored plus 2 stars gives 42.
	/// </summary>
	public void SetGameScore(int currentScore){
		int actualScore = PlayerPrefs.GetInt ("PlayerCoins");
		actualScore = actualScore + newStarsForThisLevel;

		PlayerPrefs.SetInt ("PlayerCoins", actualScore);
		
	}
	
	/// <summary>
	/// Shows the win or game-over canvas one second after EndGame; on a win, a DisplayTotal child,
	/// if present, receives currentScore.
	/// </summary>
	IEnumerator EndGameDelayed(string status){
		yield return new WaitForSeconds(1.0f);	
		
		if(status == "Win"){
			MenuHandlerGameplay.Instance.EnableMenu(MenuHandlerGameplay.Instance.gamewinCanvas);
			
			if(MenuHandlerGameplay.Instance.gamewinCanvas.GetComponentInChildren<DisplayTotal>()){
				MenuHandlerGameplay.Instance.gamewinCanvas.GetComponentInChildren<DisplayTotal>().Display(currentScore);
			}
			yield return new WaitForSeconds(1.0f);	
			Debug.Log("Delayed WIN");
			
		} else if(status == "Fail"){
			MenuHandlerGameplay.Instance.EnableMenu (MenuHandlerGameplay.Instance.gameoverCanvas);	
			yield return new WaitForSeconds(1.0f);	
			Debug.Log("Delayed FAIL");
		}
	}

	/// <summary>
	/// Waits one second, then asks AdManager for an interstitial; EndGame starts this only when
	/// AdManager allows one for that outcome.
	/// </summary>
	IEnumerator showInterstitialDelayed(){
		yield return new WaitForSeconds(1.0f);

		BMBSingleton<AdManager>.I.DisplayInterstitial();
	}
	
	public void ProcessStarsData(){
	
		ProcessStarsScore();
	
	}

	/// <summary>
	/// Grades currentLevelScore, which starts at startingScore, against the thresholds: with 100,
	/// 200 and 300, a score of 250 falls in the second band and gives 2 stars. Only a count above
	/// the stored one is written, with the string saved under "SceneIndex" as the key prefix.
	/// </summary>
	void ProcessStarsScore(){
		
		if(BMBSingleton<GameManager>.I.currentLevelScore < oneStarScore){
			newStarsForThisLevel = 0;
		
		} else if(BMBSingleton<GameManager>.I.currentLevelScore >= oneStarScore  && BMBSingleton<GameManager>.I.currentLevelScore < twoStarsScore ){
			newStarsForThisLevel = 1;
		
		} else if(BMBSingleton<GameManager>.I.currentLevelScore >= twoStarsScore  && BMBSingleton<GameManager>.I.currentLevelScore < threeStarsScore ){
			newStarsForThisLevel = 2;
	
		} else if(BMBSingleton<GameManager>.I.currentLevelScore >= threeStarsScore ){
			newStarsForThisLevel = 3;
			
		}
		
		if(newStarsForThisLevel > currentStarsForThisLevel){
			setNewStarsTime(newStarsForThisLevel);
		} 

	}
	
	/// <summary>
	/// Stores a star count under the level prefix saved in "SceneIndex".
	/// </summary>
	public void setNewStarsScore(int newStarsForThisLevel){
		string sceneIndex = PlayerPrefs.GetString ("SceneIndex");
		PlayerPrefs.SetInt(sceneIndex + "_currentLevelStars", newStarsForThisLevel);
	}
	
	/// <summary>
	/// Called by ProcessStarsScore; it writes the same key as setNewStarsScore.
	/// </summary>
	public void setNewStarsTime(int newStarsForThisLevel){
		string sceneIndex = PlayerPrefs.GetString ("SceneIndex");
		PlayerPrefs.SetInt(sceneIndex + "_currentLevelStars", newStarsForThisLevel);
	}

}

/*
 * Checks what a level sets up on start and what pickups pay, then in WinTests how taking the last
 * coin wins and how stars are scored and saved. Level 1 starts with the car's lights at 0
 * intensity and the trail off. Level 2 turns the lights to 1, enables the trail and adds two
 * head-light shafts. GameManager.I is read directly after Play.Start has loaded the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void SpawnsTheChosenCarWithCameraPlaysAndDayOrNightLights()
	{
		Start(1);
		Assert.Equal((Vector3.zero, 1), (Car.transform.position, Pref("FreeRoamPlays")));
		Assert.NotNull(Player);
		Assert.Same(Car.transform, Get<VehicleCamera>("Main Camera").playerCar);
		Assert.All(Car.GetComponentsInChildren<Light>(), l => Assert.Equal(0f, l.intensity));
		Assert.False(Car.GetComponentInChildren<TrailRenderer>().enabled);
		Do("click GameplayMenu MainMenu", "wait 0.1");
		Start(2);
		Assert.All(Car.GetComponentsInChildren<Light>(), l => Assert.Equal(1f, l.intensity));
		Assert.True(Car.GetComponentInChildren<TrailRenderer>().enabled);
		Assert.Equal(2, Car.GetComponentsInChildren<Transform>().Count(t => t.name == "LightShaft(Clone)" && t.parent.name == "Head light"));
	}

	[Fact]
	public void LevelStartReadsStarDataAndCountsPickups()
	{
		Start(1);
		GameManager game = GameManager.I;
		// The star thresholds are 500/750/1000 points and 120/90/60 seconds, as stored by
		// MenuSetStarsData.
		Assert.Equal((500, 750, 1000, 120, 90, 60), (game.oneStarScore, game.twoStarsScore, game.threeStarsScore, game.oneStarTime, game.twoStarsTime, game.threeStarsTime));
		Assert.Equal(("0 / 4", "0 / 3", 1, true), (Text("CoinsCount"), Text("RingsCount"), game.totalEnergyObjects, game.inGame));
		Do("click GameplayMenu MainMenu", "wait 0.1");
		Start(2);
		Do("wait 2");
		// Level 2 has one coin and no rings, and its timer counts up: two seconds in it reads
		// 00:02.
		Assert.Equal(("0 / 1", false, "00:02"), (Text("CoinsCount"), Shown("Rings Counter"), Text("TimerText")));
	}

	[Fact]
	public void PickupsPayCountShowTheirPointsAndAddTime()
	{
		Start(1);
		DriveInto("Coin 50", 0.9f);
		Assert.Equal((50, 50, "1 / 4"), (Player.totalCoins, GameManager.I.currentScore, Text("CoinsCount")));
		Assert.Equal("50", Find("Taken Points(Clone)").GetComponent<Text>().text);
		Assert.Same(Find("Gameplay").transform, Find("Taken Points(Clone)").transform.parent);
		DriveInto("Coin 25", 0.9f);
		// Coin 25 adds coins and lifts timeToComplete to 110 but adds no score, so the score stays
		// at 50.
		Assert.Equal((75, 50, 110f), (Player.totalCoins, GameManager.I.currentScore, TimeManager.I.timeToComplete));
		DriveInto("Pass Small", 0.9f);
		DriveInto("Pass Medium", 0.9f);
		DriveInto("Pass Big", 0.9f);
		// The three rings lift coins from 75 to 550, and the last one ends play.
		Assert.Equal((550, "3 / 3"), (Player.totalCoins, Text("RingsCount")));
		Assert.False(GameManager.I.inGame);
	}
}

public class WinTests : Play
{
	[Fact]
	public void TheLastCoinWinsStarsCoinsUnlockAndThePanel()
	{
		Start(1);
		string log = Log(() =>
		{
			foreach (string coin in new[] { "Coin 25", "Coin 50", "Coin 100" }) DriveInto(coin, 0.9f);
			// WinTotal is 50 + 100 + 500 = 650 because Coin 25 scores nothing; the stars come from
			// currentLevelScore, still 1000 with no wall hit, so 3 stars.
			DriveInto("Coin 500", 0.9f);
			Assert.False(Shown("GameWin"));
			Do("wait 1");
		});
		Assert.Contains("AdManager: an interstitial would show here", log);
		Assert.Equal((true, "650", "3 stars"), (Shown("GameWin"), Text("WinTotal"), Sprite("WinStars")));
		Assert.Equal((3, 3, 1), (Pref("Level 1_currentLevelStars"), Pref("PlayerCoins"), Pref("unlockedLevelCount")));
	}

	[Fact]
	public void ReplayStarsFromThresholdsSavedOnlyWhenBetterAndNoMoreUnlock()
	{
		foreach (var (key, value) in new[] { ("Level 1_currentLevelStars", 2), ("passOnce_Level 1", 1), ("unlockedLevelCount", 1) })
			PlayerPrefs.SetInt(key, value);
		Start(1);
		GameManager game = GameManager.I;
		// With 2 stars stored, each score gets stars by the 500/750/1000 thresholds, but the saved
		// value rises to 3 only when the new count beats 2.
		foreach (var (score, stars) in new[] { (499, 0), (500, 1), (749, 1), (750, 2), (999, 2), (1000, 3) })
		{
			game.currentLevelScore = score;
			game.ProcessStarsData();
			Assert.Equal((stars, stars > 2 ? 3 : 2), (game.newStarsForThisLevel, Pref("Level 1_currentLevelStars")));
		}
		// With passOnce_Level 1 already set, winning again leaves unlockedLevelCount at 1.
		game.EndGame("Win");
		Assert.Equal((1, 3), (Pref("unlockedLevelCount"), Pref("PlayerCoins")));
	}
}

/*
 * Drives levels into failure by water, the dead zone, the countdown, wall hits, explosions and a
 * flat battery. Each test starts a level through Play.Start and moves the car with DriveInto or
 * host commands. It then checks GameManager flags, panel visibility and saved preferences. The
 * GameOver panel shows up only after an extra wait once play has stopped, so the checks on both
 * sides of that wait matter.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FailTests : Play
{
	[Fact]
	public void WaterFailsWithTheGameOverPanel()
	{
		Start(1);
		DriveInto("Water", 0.9f);
		// Falling in water clears inGame and hides the gameplay HUD at once, but the GameOver
		// panel is still hidden until the one-second wait below.
		Assert.Equal((false, false, false), (GameManager.I.inGame, Shown("Gameplay"), Shown("GameOver")));
		Do("wait 1");
		Assert.True(Shown("GameOver"));
	}

	[Fact]
	public void DeadZoneRunsGameOverSavesCoinsStopsTimeAndQuietsAllButMusic()
	{
		PlayerPrefs.SetInt("PlayerCoins", 10);
		Start(1);
		DriveInto("Coin 100", 0.9f);
		DriveInto("DeadZone", 0.9f);
		Assert.True(Player.gameover);
		Do("wait 0.3");
		// The 10 saved coins plus the 100 picked up give 110, saved within 0.3 s while the panel
		// is still hidden.
		Assert.Equal((110, false), (Pref("PlayerCoins"), Shown("GameOver")));
		Do("wait 3");
		Assert.Equal((true, "100", 0f), (Shown("GameOver"), Text("GameOverTotal"), Time.timeScale));
		Assert.Equal((false, true), (Car.GetComponent<AudioSource>().enabled, Get<AudioSource>("Music").enabled));
	}

	[Fact]
	public void CountdownShowsTimeLeftAndFailsAtZero()
	{
		Start(1);
		// 01:30 is 90 seconds left: after 10 s it reads 01:20, at 89 s play goes on, and by 90.5 s
		// the level has failed.
		Assert.Equal("01:30", Text("TimerText"));
		Do("wait 10");
		Assert.Equal("01:20", Text("TimerText"));
		Do("wait 79");
		Assert.True(GameManager.I.inGame);
		Do("wait 1.5");
		Assert.Equal((false, false), (GameManager.I.inGame, Shown("TimeManager")));
		Do("wait 1");
		Assert.True(Shown("GameOver"));
	}

	[Fact]
	public void HardHitsCostScoreAndHealthUntilTheLevelFails()
	{
		Start(1);
		// A Border hit leaves score 1000 and health 100; each Wall hit takes 250 score and 25
		// health, so four walls bring health to 0.
		DriveInto("Border");
		Assert.Equal((1000, 100f), (GameManager.I.currentLevelScore, Player.totalHP));
		DriveInto("Wall");
		Assert.Equal((750, 75f, "750"), (GameManager.I.currentLevelScore, Player.totalHP, Text("ScoreText")));
		Assert.Equal((0.75f, "2 stars"), (Get<UnityEngine.UI.Slider>("HealthBar").value, Sprite("StarBar")));
		foreach (int hit in Enumerable.Range(0, 3)) DriveInto("Wall");
		Assert.Equal((0f, false), (Player.totalHP, GameManager.I.inGame));
		Do("wait 1");
		Assert.True(Shown("GameOver"));
	}

	[Fact]
	public void WithExplosionsAHardHitExplodesAndFails()
	{
		Start(2);
		DriveInto("Wall");
		Assert.Equal((true, false), (Engine.Objects.Any(g => g.name == "Explosion(Clone)"), GameManager.I.inGame));
	}

	[Fact]
	public void EnergyDrainsWarnsOnceBelowFiveAndABatteryRefills()
	{
		Start(2);
		Do("drive -1", "wait 2");
		float energy = Player.totalEnergy;
		Assert.InRange(energy, 7f, 9.5f);
		Assert.Equal(energy / 100f, Get<UnityEngine.UI.Slider>("EnergyBar").value, 2);
		Do("drive 0", "wait 3");
		// Energy is forced to 5 to reach the warning: a second later it reads 4.6 and exactly one
		// Low Battery child exists, still one after another half second.
		Player.totalEnergy = 5f;
		Do("wait 1");
		Assert.Equal(4.6f, Player.totalEnergy, 2);
		Assert.Single(Car.transform.Cast<Transform>(), t => t.name == "Low Battery");
		Do("wait 0.5");
		Assert.Single(Car.transform.Cast<Transform>(), t => t.name == "Low Battery");
		DriveInto("Battery", 0.9f);
		Assert.InRange(Player.totalEnergy, 9.5f, 10f);
		Assert.DoesNotContain(Car.transform.Cast<Transform>(), t => t.name == "Low Battery");
		Assert.True(Car.GetComponent<AudioSource>().isPlaying);
		Do("wait 3");
		Player.totalEnergy = 6f;
		Do("wait 1");
		Assert.Equal(6f, Player.totalEnergy);
	}

	[Fact]
	public void AnEmptyBatteryRunsGameOverOutsideTheArenaAndFailsInIt()
	{
		Start(2);
		Player.totalEnergy = 0.01f;
		Do("wait 3.5");
		Assert.Equal((true, true, false), (Player.gameover, Shown("GameOver"), Car.GetComponent<RCCCarControllerV2>().canControl));
		Do("click GameplayMenu MainMenu", "wait 0.1");
		// Level 4 is the arena, where the same flat battery fails the level without setting
		// gameover.
		Start(4);
		Player.totalEnergy = 0.01f;
		Do("wait 1.1");
		Assert.Equal((false, false, true), (Player.gameover, GameManager.I.inGame, Shown("GameOver")));
	}
}

/*
 * Checks the in-level menu, the cameras and the HUD in level 1. Pausing and resuming are seen
 * through Time.timeScale and the car's AudioSource, while the music stays enabled. Camera presets
 * are cycled with CamButton and stored in _camPosIndex. The following camera and the orbit camera
 * are then checked against the car and the MagicBox.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ViewTests : Play
{
	[Fact]
	public void LevelMenuFreezesResumesResetsRestartsAndLeaves()
	{
		Start(1);
		Do("click GameplayMenu OptionsMenu");
		// Opening options freezes time and silences the car but not the music.
		Assert.Equal((0f, false, true, true), (Time.timeScale, Car.GetComponent<AudioSource>().enabled, Get<AudioSource>("Music").enabled, Shown("Options")));
		Do("click GameplayMenu OptionsMenu");
		Assert.Equal((1f, true, false), (Time.timeScale, Car.GetComponent<AudioSource>().enabled, Shown("Options")));
		Do("click GameplayMenu FreezeGame");
		Assert.Equal((0f, false), (Time.timeScale, Car.GetComponent<AudioSource>().enabled));
		Do("click GameplayMenu UnFreezeGame", "key Escape", "wait 0.1");
		// Escape opens the exit menu only after a delay longer than 0.1 s.
		Assert.Equal((1f, true, false), (Time.timeScale, Car.GetComponent<AudioSource>().enabled, Shown("ExitMenu")));
		Do("wait 0.2");
		Assert.Equal((true, false), (Shown("ExitMenu"), Shown("Gameplay")));
		Do("click GameplayMenu DisableMenu ExitMenu", "click GameplayMenu EnableMenu Gameplay");
		Assert.Equal((false, true), (Shown("ExitMenu"), Shown("Gameplay")));
		// ResetCar brings the car back to the origin from wherever it is.
		Do("goto Coin 500", "click GameplayMenu ResetCar");
		Assert.Equal(Vector3.zero, Car.transform.position);
		Do("click GameplayMenu RestartScene");
		// Restarting counts a second free-roam play.
		Assert.Equal(("Level 1", 2), (Application.loadedLevelName, Pref("FreeRoamPlays")));
		Do("click GameplayMenu MainMenu");
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void CamerasFollowTurnRoundCyclePresetsOrbitAndProject()
	{
		// Preset 2 is distance 12 and height 6; the button cycles to 0 (8, 4) and then 1 (6.5,
		// 7.5).
		PlayerPrefs.SetInt("_camPosIndex", 2);
		Start(1);
		VehicleCamera cam = Get<VehicleCamera>("Main Camera");
		Assert.Equal((12f, 6f), (cam.distance, cam.height));
		Do("click CamButton ChangeCamPosition");
		Assert.Equal((8f, 4f, 0), (cam.distance, cam.height, Pref("_camPosIndex")));
		Do("click CamButton ChangeCamPosition");
		Assert.Equal((6.5f, 7.5f, 1), (cam.distance, cam.height, Pref("_camPosIndex")));
		Do("drive 1", "wait 0.5", "drive 0", "wait 2");
		Vector3 car = Car.transform.position, eye = cam.transform.position;
		Assert.Equal(car.x, eye.x, 1);
		// After driving, the camera trails 6.5 m behind the car on its line.
		Assert.Equal(car.z - 6.5f, eye.z, 1);
		Assert.InRange(cam.transform.eulerAngles.x, 30f, 60f);
		Assert.Equal(0f, Get<Transform>("CarMarker").localPosition.x, 1);
		Assert.InRange(Get<Transform>("CarMarker").localPosition.y, -360f, 0f);
		// Reversing for 3 s turns the camera round, so it ends up ahead of the car.
		Do("drive -1", "wait 3");
		Assert.InRange(cam.transform.eulerAngles.y, 170f, 190f);
		Assert.True(cam.transform.position.z > Car.transform.position.z);
		Car.transform.rotation = Quaternion.Euler(10, 30, 5);
		Do("wait 0.02");
		// The projector keeps a 90° pitch and the car's 30° yaw, dropping the car's 10° pitch and
		// 5° roll.
		Assert.Equal(new Vector3(90, 30, 0).ToString(), Car.transform.Find("Projector").eulerAngles.ToString());

		OrbitCamera orbit = Get<OrbitCamera>("Orbit Camera");
		float x = orbit.x;
		Do("wait 0.5");
		Assert.True(orbit.x > x);
		Assert.Equal(10f, Vector3.Distance(orbit.transform.position, Find("MagicBox").transform.position), 3);
	}

	[Fact]
	public void HudShowsScoreStarsByHealthAndTheCar()
	{
		Start(1);
		Do("wait 0.2");
		Assert.Equal(("1000", 1f, "MonsterTruckHummer\n\rHull Armor: 4"), (Text("ScoreText"), Get<UIBarScript>("Score").NewValue, Text("CarInfo")));
		// The stars follow current health both ways: 100 gives 3, 75 and 60 give 2, 50 and 40 give
		// 1, and 25 gives none.
		foreach (var (health, stars) in new[] { (100f, "3 stars"), (75f, "2 stars"), (50f, "1 star"), (40f, "1 star"), (25f, "no stars"), (40f, "1 star"), (60f, "2 stars") })
		{
			Car.GetComponent<PlayerHealth>().currentHealth = health;
			Do("wait 0.02");
			Assert.Equal(stars, Sprite("StarBar"));
		}
	}
}

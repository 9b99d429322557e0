/*
 * Checks props in levels 1 and 4: the magic box prize and its random bands, the arena's AI cars
 * and win sequence, and the parking spot countdown. LevelPropTests covers the car's centre of
 * mass, a timed arm with a gate, oil, pickup labels and scheduled ambient sounds. Seconds steps
 * the engine frame by frame, so the arm timings are in play time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PropTests : Play
{
	[Fact]
	public void TheMagicBoxPaysShowsTheTotalAndEndsTheRunAsAWin()
	{
		Start(1);
		DriveInto("Coin 50", 0.9f);
		DriveInto("MagicBox", 0.9f);
		// The prize is one of six sums, on top of the 50 coins taken first.
		Assert.Contains(Player.totalCoins - 50, new[] { 1000, 2500, 5000, 7500, 10000, 20000 });
		// The run ends as a game over; 3.5 s later the coins are saved and time is stopped, yet
		// the GameOver panel stays hidden.
		Assert.Equal((Player.totalCoins.ToString(), false, true), (Text("MagicBoxScore"), Shown("MagicBox"), Player.gameover));
		Do("wait 3.5");
		Assert.Equal((Player.totalCoins, 0f, false), (Pref("PlayerCoins"), Time.timeScale, Shown("GameOver")));
	}

	[Fact]
	public void MagicBoxBandsAtTheirEdges()
	{
		Start(1);
		Collider box = Get<Collider>("MagicBox");
		// Each pair is a roll from 0 to 99 and its prize, taken at both edges of every band: 0–39
		// pays 1000, 40–69 2500, 70–84 5000, 85–91 7500, 92–96 10000, 97–99 20000.
		foreach (var (lucky, prize) in new[] { (0, 1000), (39, 1000), (40, 2500), (69, 2500), (70, 5000), (84, 5000), (85, 7500), (91, 7500), (92, 10000), (96, 10000), (97, 20000), (99, 20000) })
		{
			// Finds the first seed whose first Random.Range(0, 100) draw equals the wanted roll;
			// reseeding with it just before the trigger repeats that draw.
			int seed = Enumerable.Range(0, 100000).First(s => { Random.InitState(s); return Random.Range(0, 100) == lucky; });
			(Player.totalCoins, Player.gameover) = (0, false);
			box.gameObject.SetActive(true);
			Random.InitState(seed);
			Car.SendMessage("OnTriggerEnter", box);
			Assert.Equal(prize, Player.totalCoins);
		}
	}

	[Fact]
	public void ArenaSpawnsAIKnowsThePlayerAndGameWinPlaysTheArenaWin()
	{
		Start(4);
		// The arena spawns two AI cars, mirrored at x −20 and 20.
		Assert.Equal(new[] { new Vector3(-20, 0.5f, 60), new Vector3(20, 0.5f, 60) }, Engine.Objects.Where(g => g.name == "AICar(Clone)").Select(g => g.transform.position));
		Assert.Equal((Car, 1), (Object.FindObjectOfType<ArenaHandler>().playerCar, Pref("TotalArenaPlays")));
		Do($"click {Car.name} GameWin");
		Animator intro = Get<Animator>("Intro Camera");
		Assert.Equal((true, "Anim_Camera_Arena_Win", true, true), (intro.enabled, intro.state, Get<Animator>("MagicBox").enabled, Car.GetComponent<Rigidbody>().isKinematic));
		// After 3.6 s the win sequence is over: the intro camera is hidden and the car is dynamic
		// again and still active.
		Do("wait 3.6");
		Assert.Equal((false, false, true), (Shown("Intro Camera"), Car.GetComponent<Rigidbody>().isKinematic, Car.activeSelf));
	}

	[Fact]
	public void ParkingWhollyInsideForTheCountdownWinsAndPartlyOutResetsIt()
	{
		Start(1);
		// The first short approach leaves the car partly outside, so the timer stays at its full 3
		// s.
		Do("goto ParkingSpot", "drive 1", "wait 0.3", "drive 0", "wait 0.5");
		ParkingSpot spot = Get<ParkingSpot>("ParkingSpot");
		Assert.Equal((false, 3f), (spot.playerInBounds, spot.timer));
		Do("drive 1", "wait 0.3", "drive 0", "wait 1");
		Assert.True(spot.playerInBounds);
		Assert.InRange(spot.timer, 1.1f, 2.9f);
		Assert.True(Shown("ParkingTimer"));
		// Driving on out of bounds resets the timer to 3 and hides its display.
		Do("drive 1", "wait 0.3", "drive 0", "wait 2");
		Assert.Equal((false, 3f, false), (spot.playerInBounds, spot.timer, Shown("ParkingTimer")));
		Do("drive -1", "wait 0.4", "drive 0", "wait 1");
		Assert.True(spot.playerInBounds);
		// After more than 2.5 s back inside, the 3 s countdown has run out: play stops and the
		// spot is disabled.
		Do("wait 1.5");
		Assert.Equal((false, false), (GameManager.I.inGame, spot.enabled));
	}
}

public class LevelPropTests : Play
{
	[Fact]
	public void OilRotatorCentreOfMassColliderFixLabelsAmbientAndMusic()
	{
		Start(1);
		Assert.Equal(new Vector3(0, -0.3f, 0), Car.GetComponent<Rigidbody>().centerOfMass);
		Assert.False(Get<Collider>("Gate").enabled);
		HingeJoint arm = Get<HingeJoint>("Arm");
		// The arm reaches 90° after 10 s, leaves it within 1 s and is back at 0° 9 s later.
		Assert.InRange(Seconds(() => arm.angle == 90f), 9.9f, 10.1f);
		Assert.InRange(Seconds(() => arm.angle < 90f), 0.9f, 1.1f);
		Assert.InRange(Seconds(() => arm.angle == 0f), 8.9f, 9.1f);
		// With limits off the arm swings past 90° and takes about 2 s to come back under it; by
		// then the gate collider is enabled.
		arm.useLimits = false;
		Seconds(() => arm.angle > 90f);
		Assert.InRange(Seconds(() => arm.angle < 90f), 1.9f, 2.2f);
		Assert.True(Get<Collider>("Gate").enabled);
		DriveInto("Oil", 0.8f);
		WheelCollider[] wheels = Car.GetComponentsInChildren<WheelCollider>();
		// Oil cuts sideways stiffness to 0.25, turns on oil skidmarks and sets the car spinning.
		Assert.All(wheels, w => Assert.Equal((0.25f, true), (w.sidewaysFriction.stiffness, w.GetComponent<RCCWheelSkidmarks>().oilMarks)));
		Assert.True(Car.GetComponent<Rigidbody>().angularVelocity.y > 0);
		Do("wait 1");
		Find("Oil").SendMessage("OnTriggerEnter", Get<Collider>("Chasis"));
		Do("wait 1");
		Assert.All(wheels, w => Assert.Equal((1f, false), (w.sidewaysFriction.stiffness, w.GetComponent<RCCWheelSkidmarks>().oilMarks)));

		DriveInto("Coin 50", 0.9f);
		Assert.Contains(Engine.Objects, g => g.name == "Taken Points(Clone)");
		Do("wait 1");
		Assert.DoesNotContain(Engine.Objects, g => g.name == "Taken Points(Clone)");

		Assert.Equal(("Level Theme", false, false), (Get<AudioSource>("Music").clip.name, Get<AudioSource>("Wolf").isPlaying, Get<AudioSource>("Owl").isPlaying));
		// Waits until 100 s of play, when Music switches to the chase theme and the wolf plays;
		// the wolf stops by 104.5 s and the owl plays by 140 s.
		Host.Wait(100f - Time.time);
		Assert.Equal(("Chase Theme", true, false), (Get<AudioSource>("Music").clip.name, Get<AudioSource>("Wolf").isPlaying, Get<AudioSource>("Owl").isPlaying));
		Host.Wait(4.5f);
		Assert.False(Get<AudioSource>("Wolf").isPlaying);
		Host.Wait(35.5f);
		Assert.True(Get<AudioSource>("Owl").isPlaying);
	}
}

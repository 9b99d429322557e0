/*
 * Plays the highway level, level 3, to check how road pieces, traffic cars and coins are placed
 * ahead of the car and moved forward as it passes. It also checks how traffic drives, brakes,
 * crashes and recovers. Traffic lists the spawned traffic cars in engine order, and Lanes holds
 * the three x positions that cars and coins must match exactly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HighwayTests : Play
{
	static GameObject[] Traffic => Engine.Objects.Where(g => g.name == "TrafficCar(Clone)").ToArray();
	static readonly float[] Lanes = { -2.2f, 0f, 2.2f };

	[Fact]
	public void RoadTrafficAndCoinsArePlacedAheadAndRecycled()
	{
		Start(3);
		Assert.Equal((1, true, 15f), (Pref("TotalHighwayPlays"), Car.GetComponent<RCCCarControllerV2>().highwayMode, Car.GetComponent<RCCCarControllerV2>().highspeedsteerAngle));
		// Four traffic cars start in the lanes between 75 and 360 m ahead, and the coin between 50
		// and 300 m ahead.
		Assert.Equal(4, Traffic.Length);
		Assert.All(Traffic, t => Assert.Contains(t.transform.position.x, Lanes));
		Assert.All(Traffic, t => Assert.InRange(t.transform.position.z, 75f, 360f));
		GameObject coin = Find("Highway Coin 1");
		Assert.Contains(coin.transform.position.x, Lanes);
		Assert.InRange(coin.transform.position.z, 50f, 300f);
		Do("drive 1", "wait 0.1");
		Car.SendMessage("OnTriggerEnter", coin.GetComponent<Collider>());
		Assert.Equal((50, false), (Player.totalCoins, coin.activeSelf));
		// The taken coin is active again within 0.02 s, so it is reused rather than gone.
		Do("wait 0.02");
		Assert.True(coin.activeSelf);
		// With the car moved to z 150 and all traffic behind it at z 100, the level moves things
		// forward: road piece 1 goes to 241.4, traffic to 225–650 and the coin to 200–450.
		Car.transform.position = new Vector3(0, 0, 150);
		foreach (GameObject t in Traffic) t.transform.position = new Vector3(t.transform.position.x, 0, 100);
		Do("wait 0.1");
		Assert.Equal(241.4f + 0f, Find("Road 1").transform.position.z, 2);
		Assert.All(Traffic, t => Assert.InRange(t.transform.position.z, 225f, 650f));
		Assert.InRange(coin.transform.position.z, 200f, 450f);
	}

	[Fact]
	public void TrafficCruisesBrakesCrashesAndRecoversNearMissesPayAndHittingTrafficEndsTheRun()
	{
		Start(3);
		Do("wait 0.2");
		GameObject[] traffic = Traffic;
		TrafficCarController first = traffic[0].GetComponent<TrafficCarController>(), second = traffic[1].GetComponent<TrafficCarController>();
		Assert.Equal((5f, 0.15f, 0f), (traffic[0].GetComponent<Rigidbody>().velocity.z, first.GetComponentInChildren<WheelCollider>().motorTorque, first.GetComponentInChildren<WheelCollider>().brakeTorque));
		// The second car sits 6 m behind the first in the same lane, which makes it cut throttle
		// and brake with 100.
		traffic[0].transform.position = new Vector3(-2.2f, 0, 400);
		traffic[1].transform.position = new Vector3(-2.2f, 0, 394);
		Do("wait 0.04");
		Assert.Equal((0f, 100f), (second.GetComponentInChildren<WheelCollider>().motorTorque, second.GetComponentInChildren<WheelCollider>().brakeTorque));

		Do("drive 1", "wait 1.5");
		Assert.True(Get<Animator>("OverSpeedBar").GetBool("BarEnabled"));
		Vector3 car = Car.transform.position;
		// A car 2 m ahead in the right lane is passed for one near miss, bringing coins to 100 and
		// showing a "100" label.
		traffic[2].transform.position = new Vector3(2.2f, 0, car.z + 2);
		traffic[3].transform.position = new Vector3(2.2f, 0, 600);
		Do("wait 0.7");
		Assert.Equal((1, 100, "100"), (Player.nearMisses, Player.totalCoins, Find("Taken Points(Clone)").GetComponent<UnityEngine.UI.Text>().text));
		Assert.True(Car.transform.Find("NearMissSound").GetComponent<AudioSource>().isPlaying);

		car = Car.transform.position;
		// A car 6 m ahead in the middle lane is hit; once moved 30 m clear, it drops crashed,
		// regains control and stands upright.
		traffic[3].transform.position = new Vector3(0, 0, car.z + 6);
		Do("wait 0.5");
		Assert.Equal((true, true, false), (traffic[3].GetComponent<TrafficCarController>().crashed, Player.gameover, Car.GetComponent<RCCCarControllerV2>().canControl));
		traffic[3].transform.position = new Vector3(0, 0, Car.transform.position.z + 30);
		Do("wait 0.1");
		Assert.Equal((false, true, Quaternion.identity), (traffic[3].GetComponent<TrafficCarController>().crashed, traffic[3].GetComponent<TrafficCarController>().canControl, traffic[3].transform.rotation));
		Do("wait 3.5");
		Assert.True(Shown("GameOver"));
	}
}

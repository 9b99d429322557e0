using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the highway's coins ahead of the player, on the traffic lanes. A coin left behind, or
/// taken, moves ahead again.
/// </summary>
public class CoinsPooling : BMBSingleton<CoinsPooling> {

	public static CoinsPooling Instance => I;

	internal Transform player;
	public GameObject[] coins;
	public float distance = 20f;

	/// <summary>
	/// Spreads the coins over the lanes that TrafficPooling.Initializing has just set.
	/// </summary>
	public void Initializing(){
		foreach(GameObject coin in coins){
			PlaceAhead(coin);
		}
	}

	void Update () {
		foreach(GameObject coin in coins){
			if(!coin.activeSelf || player.position.z - coin.transform.position.z > distance){
				PlaceAhead(coin);
				coin.SetActive(true);
			}
		}
	}

	void PlaceAhead(GameObject coin){
		coin.transform.position = new Vector3(TrafficPooling.poss[Random.Range(0, TrafficPooling.poss.Length)], coin.transform.position.y, player.position.z + Random.Range(50, 300));
	}
}

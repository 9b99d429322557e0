using UnityEngine;

/// <summary>
/// The arena: knows the player's car and spawns the AI cars.
/// </summary>
public class ArenaHandler : MonoBehaviour {

	public GameObject playerCar;
	public GameObject[] aiCars;
	public Transform[] spawnPoints;

	public void SpawnAI(){
		for (int i = 0; i < spawnPoints.Length; i++) {
			Instantiate(aiCars[i % aiCars.Length], spawnPoints[i].position, spawnPoints[i].rotation);
		}
	}
}

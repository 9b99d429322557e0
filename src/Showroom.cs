/*
 * Shows one vehicle prefab at a time in the menu showroom and lets buttons step through them.
 * positiveCarIndex and negativeCarIndex wrap carIndex around the prefab list, respawn the car and
 * restart a half-second cooldown that Update counts up. SpawnCar replaces the object tagged
 * Player, disables its controller and refreshes the vehicle info shortly afterwards.
 */
using UnityEngine;
using System.Collections;

public class Showroom : MonoBehaviour {
    private static Showroom _Instance;


    public static Showroom Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(Showroom)) as Showroom;
            }
            return _Instance;
        }
    }
	internal GameObject[] playerCars;
	
	/// <summary>
	/// Read every frame by ShowroomHandler and by SelectCar when a choice is confirmed.
	/// </summary>
	internal int carIndex;
	
	public Transform spawnTransform;
	
	public bool arenaMode;

    public bool highwayMode;
	
	GameObject currentCar;
	
	void Start (){
		
		playerCars = new GameObject[VehicleList.Instance.playerCars.Length];
		playerCars = VehicleList.Instance.playerCars;
		// Picks up the car already placed in the scene so the first SpawnCar can replace it.
		currentCar = GameObject.FindGameObjectWithTag("Player");
		carIndex = 0;
		
	}
	
	public void SpawnCar (){
		// Calls within half a second of the last step are ignored; the step methods reset the
		// timer only after calling SpawnCar, so their own call goes through.
		if(coolDownTime < 0.5f){
			return;
		}
		currentCar = GameObject.FindGameObjectWithTag("Player");
		if(currentCar){
			Destroy(currentCar);
		}
		currentCar = Instantiate(playerCars[carIndex], spawnTransform.position, spawnTransform.rotation) as GameObject;
		currentCar.SendMessage("DisableController");
		StartCoroutine(changeVehicleInfo());
		ShowroomHandler.Instance.notEnoughCoins.SetActive(false);
	}
	
	IEnumerator changeVehicleInfo (){
		
		// Waits 0.1 seconds after spawning before MenuHeliInfo refreshes.
		yield return new WaitForSeconds (0.1f);
		MenuHeliInfo.I.ChangeVehicleInfo();
	}
	
	float coolDownTime;
	void Update (){
		coolDownTime += Time.deltaTime;
	}
	
	public void positiveCarIndex (){
		if(coolDownTime < 0.5f){
			return;
		}
		// Example with three cars: index 2 wraps to 0 here, and in negativeCarIndex index 0 wraps
		// to 2.
		if(carIndex < playerCars.Length -1){
			carIndex += 1;
		}else{
			carIndex = 0;
		}
		SpawnCar();
		coolDownTime = 0f;
	}
	
	public void negativeCarIndex (){
		if(coolDownTime < 0.5f){
			return;
		}
		if(carIndex > 0){
			carIndex -= 1;
		}else{
			carIndex = playerCars.Length -1;
		}
		SpawnCar();
		coolDownTime = 0f;
	}
	
}

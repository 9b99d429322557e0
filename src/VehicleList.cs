/*
 * Loads the player vehicle prefabs from Resources in Awake, one for each Vehicle_List value, using
 * the path "PlayerVehicles/" plus that value's name. Other scripts read playerCars through
 * Instance.
 */
using UnityEngine;

public class VehicleList : MonoBehaviour {

	internal enum Vehicle_List{
		MonsterTruckHummer,
		MonsterTruckMers
	}

    private static VehicleList _Instance;


    public static VehicleList Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(VehicleList)) as VehicleList;
            }
            return _Instance;
        }
    }
    internal GameObject[] playerCars;
	
	internal Vehicle_List _vehicleList;
	
	void Awake (){
		
		//All player vehicles are loaded from Resources folder
		
		playerCars = new GameObject[System.Enum.GetValues(typeof(Vehicle_List)).Length];
		
		// Array index i matches enum value i, so entry 0 is MonsterTruckHummer.
		for (int i = 0; i < playerCars.Length; i++) {
			playerCars[i] = Resources.Load("PlayerVehicles/" + System.Enum.GetName(typeof(Vehicle_List),i),typeof(GameObject)) as GameObject;
		}
		
	}
	
	
}

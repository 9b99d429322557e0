/*
 * Spawns the player's chosen vehicle into a gameplay scene and connects it to that scene's
 * systems. Awake sets the time scale, takes the vehicle prefabs from VehicleList, finds the
 * scene's VehicleCamera and loads the LightShaft prefab. It then calls Spawn with the index stored
 * under "CarIndex" in PlayerPrefs. Spawn instantiates that prefab at startingPosition and runs the
 * setup for the mode in _gameType: the camera, the pooling systems or the arena AI, plus a play
 * counter for that mode. It then sets the vehicle's trail renderers and head lights for _dayType.
 */
using UnityEngine;

public class SceneVehicleSpawner : MonoBehaviour {

	/// <summary>
	/// Cached instance, filled by a scene search the first time Instance is read while it is null.
	/// </summary>
	private static SceneVehicleSpawner _Instance;

	/// <summary>
	/// Selects which branch of the first switch in Spawn runs; the inspector value decides it for
	/// each scene.
	/// </summary>
	public GameType _gameType;
	
	/// <summary>
	/// Selects the day or night lighting setup applied by the second switch in Spawn.
	/// </summary>
	public DayType _dayType;
	
	/// <summary>
	/// The player vehicle is instantiated at this transform's position and rotation.
	/// </summary>
	public Transform startingPosition;
	
	internal GameObject[] playerCars;
	
	internal VehicleCamera carCamera;

	private GameObject lightShaft;

    public static SceneVehicleSpawner Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(SceneVehicleSpawner)) as SceneVehicleSpawner;
            }
            return _Instance;
        }
    }

	public enum GameType{
		freeRoamMode,
		highwayMode,
		arenaMode,
	}
	
	public enum DayType{
		day,
		night,
	}

	void Awake (){

        // The GameManager's global time scale is used only when an object named GameManagers
        // exists; otherwise time runs at normal speed.
        if (GameObject.Find("GameManagers"))
        {
            Time.timeScale = BMBSingleton<GameManager>.I.globalTimeScale;
        }
        else
        {
            Time.timeScale = 1f;
        }
        
        playerCars = new GameObject[VehicleList.Instance.playerCars.Length];
		// VehicleList fills this array in its own Awake, so that Awake must already have run when
		// this line executes.
		playerCars = VehicleList.Instance.playerCars;

		carCamera = FindObjectOfType(typeof(VehicleCamera)) as VehicleCamera;

		// This prefab is attached to each head light in night mode.
		lightShaft = Resources.Load("LightShaft", typeof(GameObject)) as GameObject;

		// GetInt returns 0 when "CarIndex" was never saved, so the first prefab is spawned by
		// default.
		Spawn(PlayerPrefs.GetInt ("CarIndex"));

	}

	void Spawn (int carIndex){

		// An index outside playerCars throws here, before any mode or lighting setup has run.
		GameObject spawnedVehicle = Instantiate(playerCars[carIndex], startingPosition.transform.position, startingPosition.transform.rotation) as GameObject;
		// These are collected before the mode switch so the day/night pass below works on the same
		// child components.
		TrailRenderer[] nightParts = spawnedVehicle.GetComponentsInChildren<TrailRenderer>();
		Light[] lights = spawnedVehicle.GetComponentsInChildren<Light>();
		
		switch (_gameType) {
		
		case GameType.freeRoamMode:
			
			spawnedVehicle.AddComponent<PlayerHandler>();
			// Free roam and arena take the camera distance, height and reverse setting from the
			// vehicle's own VehicleCameraConfig, so each of these prefabs needs one.
			carCamera.playerCar = spawnedVehicle.transform;
			carCamera.distance = spawnedVehicle.GetComponent<VehicleCameraConfig>().distance;
			carCamera.height = spawnedVehicle.GetComponent<VehicleCameraConfig>().height;
			carCamera.reverseCam = spawnedVehicle.GetComponent<VehicleCameraConfig>().reverseCam;
			
			// When car index 8 is spawned and the scene has an object named Platforms, that object
			// is hidden.
			if(carIndex == 8 && GameObject.Find("Platforms")){
				GameObject plat=GameObject.Find("Platforms");
				plat.SetActive(false);
			}
			// Free roam session counter that persists across runs; a missing key reads as 0, so
			// the first session stores 1.
			int plays = PlayerPrefs.GetInt("FreeRoamPlays");
			plays++;
			PlayerPrefs.SetInt("FreeRoamPlays", plays);
			break;
			
		case GameType.highwayMode:
			
			// TrafficPooling's Initializing places cars relative to the player's position, so the
			// player transform has to be assigned before Initializing is called.
			RoadPooling.Instance.player = spawnedVehicle.transform;
			TrafficPooling.Instance.player = spawnedVehicle.transform;
			CoinsPooling.Instance.player = spawnedVehicle.transform;
			RoadPooling.Instance.Initializing();
			TrafficPooling.Instance.Initializing();
			CoinsPooling.Instance.Initializing();
			// One-time push along the car's own forward axis so it starts the highway already
			// moving.
			spawnedVehicle.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 250f, ForceMode.Acceleration);
			spawnedVehicle.GetComponent<RCCCarControllerV2>().highwayMode = true;
			spawnedVehicle.GetComponent<RCCCarControllerV2>().highspeedsteerAngle = 15f;
			spawnedVehicle.AddComponent<PlayerHandler>();
			carCamera.playerCar = spawnedVehicle.transform;
			// Highway mode uses fixed camera framing instead of VehicleCameraConfig and never
			// turns the camera around when reversing.
			carCamera.distance = 6.5f;
			carCamera.height = 7.5f;
			carCamera.reverseCam = false;
			int highwayPlays = PlayerPrefs.GetInt("TotalHighwayPlays");
			highwayPlays++;
			PlayerPrefs.SetInt("TotalHighwayPlays", highwayPlays);
			break;
			
		case GameType.arenaMode:
			
			// The scene must contain an ArenaHandler, and it receives the player car before
			// SpawnAI is called.
			ArenaHandler arenaHandler = FindObjectOfType(typeof(ArenaHandler)) as ArenaHandler;
			spawnedVehicle.AddComponent<PlayerHandler>();
			arenaHandler.playerCar = spawnedVehicle;
			carCamera.playerCar = spawnedVehicle.transform;
			carCamera.distance = spawnedVehicle.GetComponent<VehicleCameraConfig>().distance;
			carCamera.height = spawnedVehicle.GetComponent<VehicleCameraConfig>().height;
			carCamera.reverseCam = spawnedVehicle.GetComponent<VehicleCameraConfig>().reverseCam;
			arenaHandler.SpawnAI();
			int arenaPlays = PlayerPrefs.GetInt("TotalArenaPlays");
			arenaPlays++;
			PlayerPrefs.SetInt("TotalArenaPlays", arenaPlays);
			break;
			
		default:
			
			break;
			
		}
		
		switch (_dayType) {
			
		case DayType.day:
			// Day: all trail renderers are turned off and lights named exactly "Head light" are
			// set to zero intensity; other lights keep their values.
			if(nightParts.Length > 0){
				foreach (TrailRenderer child in nightParts) {
					child.enabled = false;
				}
			}
			if(lights.Length > 0){
				foreach (Light child in lights) {
					if(child.transform.name == "Head light"){
						child.intensity = 0f;
					}
				}
			}
			break;
		case DayType.night:
			// DontRequireReceiver keeps this call silent when no component on the vehicle handles
			// EnableNightMode.
			spawnedVehicle.SendMessage("EnableNightMode",SendMessageOptions.DontRequireReceiver);
			if (nightParts.Length > 0)
			{
				foreach (TrailRenderer child in nightParts)
				{
					child.enabled = true;
				}
			}
			if (lights.Length > 0){
				foreach (Light child in lights){
					if (child.transform.name == "Head light"){
						child.intensity = 1f;
					}
				}
			}
			
			// Each head light gets its own LightShaft instance, parented to it so the shaft
			// follows the light as the car moves.
			foreach (Light head in lights){
				if (head.name == "Head light"){
					GameObject lightShaftOBJ = Instantiate(lightShaft, head.transform.position, head.transform.rotation) as GameObject;
					lightShaftOBJ.transform.parent = head.transform;
				}
			}
			break;
		default:
			break;
		}
		
	}
}

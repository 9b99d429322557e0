/*
 * Keeps a fixed set of traffic cars ahead of the player on a highway. Initializing must run after
 * player is set. It records each spawn line's x as a lane and creates one copy of each prefab
 * under this object with its night mode set. Each copy goes in a random lane 75 to 349 units
 * ahead, locked to movement along z. Each Update moves any car too far from the player, or more
 * than 20 units behind, to a random lane 75 to 499 units ahead.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrafficPooling : MonoBehaviour {

	public DayType _dayType;
	public enum DayType{
		day,
		night,
	}

	internal Transform player;
	
	public GameObject[] trafficCars;

	public Transform[] trafficCarsSpawnLines;
	
	float[] pos;

	/// <summary>
	/// Static copy of the lane x positions, filled by Initializing, so the static RePositionObjects
	/// can choose a lane.
	/// </summary>
	public static float[] poss;
	
	public static Transform[] staticTrafficCarsSpawnLines;
	
	private List<GameObject> pooledObjects = new List<GameObject>();
	
	public int pooledCount = 0;

	/// <summary>
	/// Any car whose 3D distance to the player exceeds this value is moved ahead again.
	/// </summary>
	public float distance = 10f;
	
	/// <summary>
	/// Number of pooled cars; Initializing sets it to trafficCars.Length, one car for each prefab.
	/// </summary>
	private static int poolableCount = 5;

    private static TrafficPooling _Instance;


    public static TrafficPooling Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(TrafficPooling)) as TrafficPooling;
            }
            return _Instance;
        }
    }
	
	void Start (){
	}
	
	public void Initializing (){
		
		poolableCount = trafficCars.Length;
		
		staticTrafficCarsSpawnLines = trafficCarsSpawnLines;
		pos = new float[trafficCarsSpawnLines.Length];
		
		GameObject obj;

		for (int i = 0; i < trafficCarsSpawnLines.Length; i++) {
			pos[i] = trafficCarsSpawnLines[i].transform.position.x;
		}
		
		poss = pos;
		
		for(int i = 0; i < poolableCount; i++){
			
			obj = Instantiate( trafficCars[i] );
			
			obj.transform.parent = transform;
			
			// Centres the car under this object before its real position is set below.
			obj.transform.localPosition = new Vector3(0, obj.transform.localPosition.y, 0);
			
			if(_dayType == DayType.night){
				obj.GetComponent<TrafficCarController>().nightMode = true;
			}else{
				obj.GetComponent<TrafficCarController>().nightMode = false;
			}
			
			pooledObjects.Add(obj);
			
			// Integer Random.Range excludes the upper bound, so the lane is 0 to Length-1 and the
			// offset is 75 to 349 units.
			pooledObjects[i].transform.position = new Vector3(trafficCarsSpawnLines[Random.Range(0, trafficCarsSpawnLines.Length)].position.x, pooledObjects[i].transform.position.y, player.transform.position.z + Random.Range(75, 350));
			
			// Freezing x, y and all rotation keeps the car in its lane, so it can only move along
			// z.
			pooledObjects[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			
		}
		
		
	}

	void Update (){
		
		AnimateObjects();
		
	}
	
	void AnimateObjects(){
		for(int i = 0; i < poolableCount; i ++ ){			
			
			float dist = Vector3.Distance( player.transform.position, pooledObjects[i].transform.position );
			
			if( dist > distance ) {
				
				// Recycled cars go 75 to 499 units ahead, are set upright and get the constraints
				// again, which also undoes their release after a crash.
				pooledObjects[i].transform.position = new Vector3(pos[Random.Range(0, trafficCarsSpawnLines.Length)], pooledObjects[i].transform.position.y, player.transform.position.z + Random.Range(75, 500));
				pooledObjects[i].transform.rotation = Quaternion.identity;
				
				pooledObjects[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
				
			}else if(player.transform.position.z - pooledObjects[i].transform.position.z > 20f){
				
				// A car more than 20 units behind the player in z is recycled in the same way.
				pooledObjects[i].transform.position = new Vector3(pos[Random.Range(0, trafficCarsSpawnLines.Length)], pooledObjects[i].transform.position.y, player.transform.position.z + Random.Range(75, 500));
				pooledObjects[i].transform.rotation = Quaternion.identity;
				
				pooledObjects[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
				
			}
		}
	}
	
	public static void RePositionObjects (GameObject go){
		
		go.transform.rotation = Quaternion.identity;
		// Example: a car at z 100 moves to a z between 150 and 599 in a random lane and keeps its
		// height.
		go.transform.position = new Vector3(poss[Random.Range(0, poss.Length)], 
		                                    go.transform.position.y,
		                                    go.transform.position.z + Random.Range(50, 500));
		
	}


}

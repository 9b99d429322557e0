/*
 * Loops road segments endlessly along z. Each frame, any segment more than distance behind the
 * player is moved 241.4 units ahead; for example, with distance 1 and the player at z 50, a
 * segment at z 48 moves to 289.4. Instance finds the scene's RoadPooling the first time it is
 * read.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadPooling : MonoBehaviour {

	private static RoadPooling _Instance;
	
	public static RoadPooling Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType<RoadPooling>();
			}
			
			return _Instance;
		}
	}

	public Transform player;
	public float distance = 1f;

	public Transform[] road;
	public int pooledCount = 0;
	public int poolableCount = 5;
	public List<GameObject> pooledObjects = new List<GameObject>();

	// Use this for initialization
	void Start () {

	}

	public void Initializing(){
	}
	// Update is called once per frame
	void Update () {
		AnimateObjects();
	}

	private void AnimateObjects() {

		for(int i=0; i<road.Length; i++){
			float dist = player.transform.position.z - road[i].position.z;
			if (dist > distance){
				// A segment moves at most once per frame, so one that has fallen far behind
				// catches up over several frames.
				road[i].position = new Vector3(road[i].position.x, road[i].position.y, road[i].position.z+241.4f);	
			}
		}

	}
}

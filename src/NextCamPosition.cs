/*
 * Cycles the vehicle camera through preset distance and height pairs and keeps the choice in
 * PlayerPrefs under "_camPosIndex", so a later scene starts with the same view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

[System.Serializable]
public class NextCamPosition: MonoBehaviour {

	public VehicleCamera playerCam;

	public int camIndex;
	public int maxIndex;

	public CamPositions[] camPos;

	// Use this for initialization
	void Start () {
		maxIndex = camPos.Length-1;

		// A saved index must lie within camPos; zero or no saved value both use the first preset.
		if(loadCamPosition() > 0){
			camIndex = loadCamPosition();
			playerCam.distance = camPos[loadCamPosition()].camDistance[0];
			playerCam.height = camPos[loadCamPosition()].camHeight[0];
		
		} else {
			camIndex = 0;
			playerCam.distance = camPos[0].camDistance[0];
			playerCam.height = camPos[0].camHeight[0];
		}
	}

	public void ChangeCamPosition(){

		// Wraps around: with three presets the order is 0, 1, 2, then back to 0.
		if(camIndex == maxIndex){
			camIndex = 0;
		} else {
			camIndex++;
		}

		playerCam.distance = camPos[camIndex].camDistance[0];
		playerCam.height = camPos[camIndex].camHeight[0];

		saveCamPosition(camIndex);
	}

	void saveCamPosition(int index){
		PlayerPrefs.SetInt("_camPosIndex", index);
	}
	
	int loadCamPosition(){
		return PlayerPrefs.GetInt("_camPosIndex");
	}
}

[System.Serializable]
public class CamPositions {

	/// <summary>
	/// Only the first element of each array is read.
	/// </summary>
	public float[] camDistance;
	public float[] camHeight;
}

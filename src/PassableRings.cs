/*
 * Gathers this object's direct children as rings when the scene starts. Children whose names
 * exactly match the big, medium or small name go into separate lists and are tagged "Ring".
 * ringRenderers holds each child's MeshRenderer in the same order as ringObjects.
 */
using UnityEngine;
using System.Collections.Generic;

public class PassableRings : MonoBehaviour {

	public string ringBigName = "Ring Big Name";
	public string ringMediumName = "Ring Medium Name";
	public string ringSmallName = "Ring Small Name";

	public List<Transform>ringObjects = new List<Transform>();
	public List<MeshRenderer>ringRenderers = new List<MeshRenderer>();
	public List<Transform>ringsBig = new List<Transform>();
	public List<Transform>ringsMedium = new List<Transform>();
	public List<Transform>ringsSmall = new List<Transform>();

	// Use this for initialization
	void Start () {
		InitializeObjects ();
	}

	void InitializeObjects(){

		// Children matching none of the three names stay only in ringObjects and ringRenderers and
		// keep their tag.
		foreach(Transform child in transform){
			ringObjects.Add(child);
		}

		foreach(Transform ring in ringObjects){
			if(ring.name == ringBigName){
				ringsBig.Add(ring);
				ring.tag = "Ring";
			}
		}
		foreach(Transform ring in ringObjects){
			if(ring.name == ringMediumName){
				ringsMedium.Add(ring);
				ring.tag = "Ring";
			}
		}
		foreach(Transform ring in ringObjects){
			if(ring.name == ringSmallName){
				ringsSmall.Add(ring);
				ring.tag = "Ring";
			}
		}

		foreach(Transform ring in ringObjects){
			ringRenderers.Add(ring.GetComponent<MeshRenderer>());
		}

	}
	
	void Update () {
	
	}
}

/*
 * Plain health data read by the HUD and vehicle info scripts.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

	public float currentHealth;
	public float damagePerHit;

	void Start () {

	}
}

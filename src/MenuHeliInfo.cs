/*
 * Shows the Player-tagged vehicle's name without "(Clone)" and its armor as hits left, which is
 * currentHealth divided by damagePerHit. Start fills the label once; ChangeVehicleInfo repeats the
 * same steps to refresh it for whichever object now carries the Player tag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuHeliInfo : BMBSingleton<MenuHeliInfo> {

	

	// Use this for initialization
	void Start () {
		GameObject playerCar = GameObject.FindGameObjectWithTag("Player");
		PlayerHealth playerCarHealth = playerCar.GetComponent<PlayerHealth>();
		// "N0" drops decimals, so 100 health at 30 per hit shows "3".
		string playerCarCurrentHealth = (playerCarHealth.currentHealth/playerCarHealth.damagePerHit).ToString("N0");
		string selectedPlayerCarName = playerCar.gameObject.name;
		selectedPlayerCarName = selectedPlayerCarName.Replace("(Clone)", string.Empty);
		this.gameObject.GetComponent<Text> ().text = selectedPlayerCarName + "\n\r" + "Hull Armor: " + playerCarCurrentHealth;
	}

	public void ChangeVehicleInfo(){
		GameObject playerCar = GameObject.FindGameObjectWithTag("Player");
		PlayerHealth playerCarHealth = playerCar.GetComponent<PlayerHealth>();
		string playerCarCurrentHealth = (playerCarHealth.currentHealth/playerCarHealth.damagePerHit).ToString("N0");
		string selectedPlayerCarName = playerCar.gameObject.name;	
		selectedPlayerCarName = selectedPlayerCarName.Replace("(Clone)", string.Empty);
		this.gameObject.GetComponent<Text> ().text = selectedPlayerCarName + "\n\r" + "Hull Armor: " + playerCarCurrentHealth;
	}
}

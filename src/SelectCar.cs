/*
 * Passes the showroom's currently displayed car index to the main menu handler.
 */
using UnityEngine;

public class SelectCar : MonoBehaviour {
	
	public void SelectedCar(){
		
		MenuHandlerMainMenu.Instance.SelectCar(Showroom.Instance.carIndex);
		
	}
	
}

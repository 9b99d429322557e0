/*
 * Drives the showroom's buy and select buttons every frame from the displayed car's index. Update
 * reads Showroom's carIndex and the stored coins, and marks the car forbidden if its index is in
 * the forbidden list for the active mode. It then shows the select button for owned, allowed cars,
 * or the buy button with the price. BuyVehicle spends coins and records ownership under
 * "OwnedCarIndex" plus the index, and the next Update picks this up.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowroomHandler : MonoBehaviour {
    private static ShowroomHandler _Instance;


    public static ShowroomHandler Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(ShowroomHandler)) as ShowroomHandler;
            }
            return _Instance;
        }
    }
	/// <summary>
	/// Car indices that cannot be selected in arena mode and in highway mode, respectively.
	/// </summary>
	public int[] arenaForbiddenCarIDs;
    public int[] highwayForbiddenCarIDs;
	public GameObject selectButton, cantSelectThisVehicle, buyThisVehicle, notEnoughCoins;
	
	public Text priceLabel;
	
	int playerCoins;
	
	int carIndex;
	
	/// <summary>
	/// Indexed by car index, so every car offered for sale needs an entry.
	/// </summary>
	public int[] vehiclePrices;
	
	bool forbidden;
	
	public Camera showroomCamera;
	
	void Awake (){
		
		// Car 0 is marked as owned on the first run, so it never needs to be bought.
		if(!PlayerPrefs.HasKey("OwnedCarIndex0")){
			PlayerPrefs.SetInt("OwnedCarIndex0", 1);
		}
	}

	void OnEnable (){
	
		
		
	}
	
	void Update (){
		
		carIndex = Showroom.Instance.carIndex;
		playerCoins = PlayerPrefs.GetInt("PlayerCoins");
		
		if(Showroom.Instance.arenaMode){
			// A match sets forbidden and stops the loop, and each non-match clears it. With an
			// empty list the previous frame's value stays.
			for (int i = 0; i < arenaForbiddenCarIDs.Length; i++) {
				if(carIndex == arenaForbiddenCarIDs[i]){
					forbidden = true;
					cantSelectThisVehicle.SetActive(true);
					break;
				}else{
					forbidden = false;
					cantSelectThisVehicle.SetActive(false);
				}
			}
		}else if(!Showroom.Instance.highwayMode){
			forbidden = false;
			cantSelectThisVehicle.SetActive(false);
		}

		if(Showroom.Instance.highwayMode){
			for (int i = 0; i < highwayForbiddenCarIDs.Length; i++) {
				if(carIndex == highwayForbiddenCarIDs[i]){
					forbidden = true;
					cantSelectThisVehicle.SetActive(true);
					break;
				}else{
					forbidden = false;
					cantSelectThisVehicle.SetActive(false);
				}
			}
		}else if(!Showroom.Instance.arenaMode){
			forbidden = false;
			cantSelectThisVehicle.SetActive(false);
		}


		// Ownership only checks whether the key exists, not what value it holds.
		if(PlayerPrefs.HasKey("OwnedCarIndex" + carIndex)){
			
			buyThisVehicle.gameObject.SetActive(false);
			if(!forbidden){
				selectButton.SetActive(true);
			}else{
				selectButton.SetActive(false);
			}
			
		}else{
			
			buyThisVehicle.gameObject.SetActive(true);
			selectButton.SetActive(false);
			priceLabel.text = vehiclePrices[carIndex].ToString();
			
		}
		
	}
	
	public void BuyVehicle (){
		
		if(playerCoins >= vehiclePrices[carIndex]){
			notEnoughCoins.SetActive(false);
			PlayerPrefs.SetInt("OwnedCarIndex" + carIndex, 1);
			PlayerPrefs.SetInt("PlayerCoins", playerCoins - vehiclePrices[carIndex]);
		}else{
			notEnoughCoins.SetActive(true);
			// Example: a price of 500 with 320 coins shows "You have to earn 180 more stars."
			notEnoughCoins.GetComponentInChildren<Text>().text = "You have to earn " + (vehiclePrices[carIndex] - playerCoins) + " more stars.";
		}
		
	}
	
}

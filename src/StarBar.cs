using UnityEngine;

public class StarBar : MonoBehaviour {

	public Sprite nostars;
	public Sprite onestar;
	public Sprite twostars;
	public Sprite threestars;
	
	private GameObject playerCar;
	private float playerHealth;
	UnityEngine.UI.Image currentStars;
	
	// Use this for initialization
	void Start () {
		playerCar = GameObject.FindGameObjectWithTag("Player");
		currentStars = this.gameObject.GetComponent<UnityEngine.UI.Image>();
	}
	
	// Update is called once per frame
	void Update () {
		playerHealth = playerCar.GetComponent<PlayerHealth>().currentHealth;
		
		// Health above 75 shows three stars, 51–75 shows two, 26–50 shows one, and 25 or less
		// shows none.
		if(playerHealth > 75){
			currentStars.sprite = threestars;
		} else if (playerHealth > 50 && playerHealth <=75){
			currentStars.sprite = twostars;
		} else if (playerHealth > 25){
			currentStars.sprite = onestar;
		} else if (playerHealth <= 25){
			currentStars.sprite = nostars;
		}
	}
}

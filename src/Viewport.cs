/*
 * Places this UI element over the player's on-screen position every LateUpdate, relative to the
 * gameplay canvas rect.
 */
using UnityEngine;

public class Viewport : MonoBehaviour {

	private Camera mainCamera;
	private GameObject player;

	private RectTransform wsRT;


	void Start()
	{
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponentInChildren<Camera>();
		player = GameObject.FindGameObjectWithTag("Player");
		wsRT = MenuHandlerGameplay.Instance.gameplayCanvas.GetComponentInParent<RectTransform>();
	}
	
	
	void LateUpdate () {
		
		Vector3 viewPos = mainCamera.WorldToViewportPoint(player.transform.position);
		transform.position = mainCamera.WorldToViewportPoint(player.transform.position);
		
		Vector3 newVector;
		// Viewport x runs from 0 to 1; with width 800, x 0.75 gives 600 - 400 = 200, so the screen
		// centre is local 0.
		newVector.x = (wsRT.rect.width * viewPos.x) - wsRT.rect.width / 2;
		newVector.y = (wsRT.rect.height * viewPos.y) - wsRT.rect.height / 2;
		newVector.z = 0;
		
		transform.localPosition = newVector;
		
	}
}

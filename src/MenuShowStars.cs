/*
 * Sets this Image once, when it starts, to the sprite for GameManager's latest star result, so it
 * shows stars graded before this object first becomes active. Values outside 0 to 3 leave the
 * sprite unchanged.
 */
using UnityEngine;

public class MenuShowStars : MonoBehaviour {

	public Sprite nostars;
	public Sprite onestar;
	public Sprite twostars;
	public Sprite threestars;
	
	void Start () {
		UnityEngine.UI.Image starImage = this.gameObject.GetComponent<UnityEngine.UI.Image>();
		
		if(BMBSingleton<GameManager>.I.newStarsForThisLevel == 0){
			starImage.sprite = nostars;
		
		} else if (BMBSingleton<GameManager>.I.newStarsForThisLevel == 1){
			starImage.sprite = onestar;
		
		} else if (BMBSingleton<GameManager>.I.newStarsForThisLevel == 2){
			starImage.sprite = twostars;	
		
		} else if (BMBSingleton<GameManager>.I.newStarsForThisLevel == 3){
			starImage.sprite = threestars;
		
		}
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The magic box shows the prize it paid out and animates when the arena is won.
/// </summary>
public class MagicBox : MonoBehaviour {

	public Text scoreLabel;

	public void DisplayScore(int score){
		scoreLabel.text = score.ToString();
	}

	void AnimateBox(){
		GetComponent<Animator>().enabled = true;
	}
}

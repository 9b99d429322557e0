using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a run's total on the win and game-over panels.
/// </summary>
public class DisplayTotal : MonoBehaviour {

	public void Display(int total){
		GetComponent<Text>().text = total.ToString();
	}
}

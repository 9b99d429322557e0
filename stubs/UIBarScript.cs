// Stand-in for the UI bar asset (UIBarScript): the value the bar shows and the object holding its
// text. Nothing is drawn.
using UnityEngine;

public class UIBarScript : MonoBehaviour {

	public float NewValue;
	public GameObject PercentTxtAlt;
}

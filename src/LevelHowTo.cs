/*
 * Copies the how-to text of the last chosen menu level into this panel and saves it. The second
 * space-separated word of "SelectedLevelGameObjectName" names the level object, e.g. "Level 3"
 * finds "3", and that object's "HowTo" child Text is read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelHowTO : BMBSingleton<LevelHowTO> {
	public GameObject levelThumb;
	public GameObject howTo;

	public void GetLevelsData(){

		string selectedLevelJSON = PlayerPrefs.GetString("SelectedLevelGameObjectName");
		string[] info = selectedLevelJSON.Split (' ');
		GameObject selectedLevelGO = GameObject.Find (info[1]);
		Text selectedLevelHowTo = selectedLevelGO.transform.FindChild ("HowTo").GetComponent <Text>();

		howTo.GetComponent<Text> ().text = selectedLevelHowTo.text;
		PlayerPrefs.SetString ("SelectedLevelHowToText", selectedLevelHowTo.text);


	}


}

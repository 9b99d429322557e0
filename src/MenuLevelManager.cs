/*
 * Sets up the level-select buttons from saved progress: each entry in menuLevels gets a star image
 * from its saved star count, and is clickable only if its index is within the unlocked count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuLevelManager : BMBSingleton<MenuLevelManager> {
	
	public GameObject[] menuLevels;
	public int unlockedLevelCount;

	public Sprite defaultState;
	public Sprite oneState;
	public Sprite twoState;
	public Sprite threeState;


	private string currentLevelGameObjectName;
	public int[] currentStarsForThisLevel;


	void Start () {
		unlockedLevelCount = PlayerPrefs.GetInt("unlockedLevelCount");
		currentStarsForThisLevel = new int[menuLevels.Length];
		Sprite[] starStates = {defaultState, oneState, twoState, threeState};

		for (int i = 0; i < menuLevels.Length; i++) {
			currentStarsForThisLevel[i] = PlayerPrefs.GetInt("Level " + menuLevels[i].name + "_currentLevelStars");
			// Stored stars index starStates directly, so a saved value outside 0 to 3 throws.
			menuLevels[i].GetComponent<StarsManager>().starsPlaceholder.GetComponent<Image>().sprite = starStates[currentStarsForThisLevel[i]];
			// With unlockedLevelCount 2, buttons 0, 1 and 2 are enabled; with 0, only the first.
			menuLevels[i].GetComponent<Button>().interactable = i <= unlockedLevelCount;
		}
	}
	
	
	/// <summary>
	/// Searches the whole hierarchy, including inactive objects and the object itself, and returns
	/// the first exact name match or null.
	/// </summary>
	public static GameObject getChildGameObject(GameObject fromGameObject, string withName) {
		var ts = fromGameObject.transform.GetComponentsInChildren<Transform>(true);
		foreach (Transform t in ts) if (t.gameObject.name == withName) return t.gameObject;
		return null;
	}
	
}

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

	}
	
	
	/// <summary>
	/// Searches the whole hierarchy, including inactive children and the object itself. Returns the
	/// first exact name match, or null.
	/// </summary>
	public static GameObject getChildGameObject(GameObject fromGameObject, string withName) {
		var ts = fromGameObject.transform.GetComponentsInChildren<Transform>(true);
		foreach (Transform t in ts) if (t.gameObject.name == withName) return t.gameObject;
		return null;
	}
	
}

using UnityEngine;

/// <summary>
/// Knows the level chosen in the menu ("SceneIndex", stored by MenuHandlerMainMenu.SelectScene).
/// </summary>
public class SimulatorManager : BMBSingleton<SimulatorManager> {

	public string currentLevelName;

	void Awake () {
		currentLevelName = PlayerPrefs.GetString("SceneIndex");
	}
}

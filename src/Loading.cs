using UnityEngine;

/// <summary>
/// The script of the two loading scenes: as its scene starts it goes on to the scene stored for it,
/// LevelSelection.levelToLoad in scene 27 and MainMenu.LevelToLoad in scene 41.
/// </summary>
public class Loading : MonoBehaviour {

	void Start () {
		if (Application.loadedLevel == 27)
			Application.LoadLevel(LevelSelection.levelToLoad);
		else
			Application.LoadLevel(MainMenu.LevelToLoad);
	}
}

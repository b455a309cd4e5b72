using UnityEngine;

/// <summary>
/// The main menu's script. LevelToLoad is the scene that loading scene 41 goes on to.
/// </summary>
public class MainMenu : MonoBehaviour {

	public static int LevelToLoad;
}

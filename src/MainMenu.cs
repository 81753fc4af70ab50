using UnityEngine;

public class MainMenu : MonoBehaviour {
	// The scene that Store and Settings go back to.
	public static string currentSceneLoaded = "Menu";
}

using UnityEngine;

public class QuitPage : MonoBehaviour {
	public GameObject quitPage;

	void Start () {
		quitPage.SetActive (false);
	}

	// Show or hide the quit confirmation
	public void CheckQuit(){
		quitPage.SetActive (!quitPage.activeSelf);
	}

	public void QuitApp(){
		Application.Quit ();
	}
}

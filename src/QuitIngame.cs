using UnityEngine;

public class QuitIngame : MonoBehaviour {

	// Quit Ingame Var
	public bool quitIsShowing;
	public GameObject quitPage;


	// Use this for initialization
	void Start () {
		// Hides the page shortly after start, which also sets time scale to 1 and turns aiming on
		// for the main helicopter.
		Invoke("HidePage",0.1f);
	}

	// Update is called once per frame
	void Update () {
		Navigate ();
	}


	void Navigate()
	{
		
	}

	// Quit Ingame Show And Hide Pages
	public void CheckQuit(){
		if (!quitIsShowing) {
			ShowPage();
		} else {
			HidePage();
		}
	}

	// Show Quit Page
	public void ShowPage(){
		GameManager._instance.mainHelicopter.GetComponentInChildren<RotationController> ().enabled = false;
		// Time scale 0 freezes scaled time and the aim smoothing. HidePage and QuitApp both set it
		// back to 1.
		Time.timeScale = 0;
		quitPage.SetActive (true);
		quitIsShowing = true;
	}


	// Hide Quit Page
	public void HidePage(){
		Time.timeScale = 1 ;
		quitPage.SetActive (false);
		quitIsShowing = false;
		GameManager._instance.mainHelicopter.GetComponentInChildren<RotationController> ().enabled = true;
	}



	// Quit APp
	public void QuitApp(){
		// Time scale carries across scene loads, so it is reset here to keep the next scene from
		// starting paused.
		Time.timeScale = 1 ;
		Loading.nextlevel = "Menu";
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Loading");
	}
}

/*
 * After half a second, writes to this object's Text either the session count (default 1) or the
 * menu page navigation count (default 0), chosen by isSessionNavteCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class Session_N_PageNav_CountDisplay : MonoBehaviour {

	public bool isSessionNavteCount;


	// Use this for initialization
	void Start () {
		Invoke ("SetNavigationCountDisplay", 0.5f);
	}


	// DispPlayerPref on Menu
	void SetNavigationCountDisplay()
	{
		if (isSessionNavteCount) {
			GetComponent<Text> ().text = "SessionCount=" + PlayerPrefs.GetInt ("SessionCount", 1);
		} else {
			GetComponent<Text> ().text = "PageNavigationCount=" + PlayerPrefs.GetInt ("MenuPageNavigationCount", 0);
		}
	}
}

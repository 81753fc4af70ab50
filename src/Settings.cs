/*
 * Steps a sensitivity level with plus and minus buttons. Each step moves a marker dot to
 * dotPos[indx] and saves the level as "sensitivity" and the index as "playerIndx".
 * RotationController reads "sensitivity" at its Start to pick a multiplier, so a change only takes
 * effect when that component starts again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Settings : MonoBehaviour {
	public Text totalMoneyTxt;
	public GameObject dot;
	public float[] dotPos;
	int indx;
	// Use this for initialization
	void Start () {
		if (totalMoneyTxt) {
			totalMoneyTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
		}
		print ("sensitivity " + PlayerPrefs.GetFloat("sensitivity"));
		// A stored 0 means nothing was saved yet, so the slider starts at index 4, which writes 3
		// (the same 1.2 multiplier as unset).
		if (PlayerPrefs.GetFloat ("sensitivity") == 0) {
			indx = 4;
		} else {
			indx = PlayerPrefs.GetInt ("playerIndx");
		}
		SwitchSensitivity ();
	}

	public void SensisitivityPlus()
	{
		print ("++++");
		indx++;
		// The top is the last dotPos index; with 8 positions indx stops at 7.
		if (indx >= dotPos.Length-1) {
			indx = dotPos.Length-1;
		}
		dot.transform.GetComponent<RectTransform>().transform.localPosition = new Vector3(dotPos[indx], dot.transform.GetComponent<RectTransform> ().transform.localPosition.y,0f);

		SwitchSensitivity ();

	}

	public void SensisitivityMinus()
	{
		indx--;
		// The bottom is 1, so these buttons never reach index 0.
		if (indx <= 1) {
			indx = 1;
		}
		dot.transform.GetComponent<RectTransform>().transform.localPosition = new Vector3(dotPos[indx], dot.transform.GetComponent<RectTransform> ().transform.localPosition.y,0f);

		SwitchSensitivity ();
	}


	void SwitchSensitivity()
	{
		// Index 1 stores 0.1; indexes 2 to 7 store index minus 1, so 2 stores 1 and 7 stores 6.
		// Case 0 stores 3 but does not save "playerIndx". Any index outside 0 to 7 stores nothing
		// here.
		switch (indx) {
		case 0:
			PlayerPrefs.SetFloat ("sensitivity", 3);
			dot.transform.GetComponent<RectTransform>().transform.localPosition = new Vector3 (dotPos[indx], dot.transform.GetComponent<RectTransform> ().transform.localPosition.y, 0f);
			break;
		case 1:
			PlayerPrefs.SetFloat ("sensitivity", 0.1f);
			PlayerPrefs.SetInt ("playerIndx",1);
			dot.transform.GetComponent<RectTransform>().transform.localPosition = new Vector3(dotPos[indx], dot.transform.GetComponent<RectTransform> ().transform.localPosition.y,0f);
			break;
		case 2:
			PlayerPrefs.SetFloat ("sensitivity", 1);
			PlayerPrefs.SetInt ("playerIndx",2);
			dot.transform.GetComponent<RectTransform>().transform.localPosition = new Vector3(dotPos[indx], dot.transform.GetComponent<RectTransform> ().transform.localPosition.y,0f);
			break;
		case 3:
			PlayerPrefs.SetFloat ("sensitivity", 2);
			PlayerPrefs.SetInt ("playerIndx",3);
			dot.transform.GetComponent<RectTransform>().transform.localPosition = new Vector3(dotPos[indx], dot.transform.GetComponent<RectTransform> ().transform.localPosition.y,0f);
			break;
		case 4:
			PlayerPrefs.SetFloat ("sensitivity", 3);
			PlayerPrefs.SetInt ("playerIndx",4);
			dot.transform.GetComponent<RectTransform>().transform.localPosition = new Vector3(dotPos[indx], dot.transform.GetComponent<RectTransform> ().transform.localPosition.y,0f);
			break;
		case 5:
			PlayerPrefs.SetFloat ("sensitivity", 4);
			PlayerPrefs.SetInt ("playerIndx",5);
			dot.transform.GetComponent<RectTransform>().transform.localPosition = new Vector3(dotPos[indx], dot.transform.GetComponent<RectTransform> ().transform.localPosition.y,0f);
			break;
		case 6:
			PlayerPrefs.SetFloat ("sensitivity", 5);
			PlayerPrefs.SetInt ("playerIndx",6);
			dot.transform.GetComponent<RectTransform>().transform.localPosition = new Vector3(dotPos[indx], dot.transform.GetComponent<RectTransform> ().transform.localPosition.y,0f);
			break;
		case 7:
			PlayerPrefs.SetFloat ("sensitivity", 6);
			PlayerPrefs.SetInt ("playerIndx",7);
			dot.transform.GetComponent<RectTransform>().transform.localPosition = new Vector3(dotPos[indx], dot.transform.GetComponent<RectTransform> ().transform.localPosition.y,0f);
			break;
		}
	}

}

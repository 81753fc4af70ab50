/*
 * A static flag mirrors whether this popup is active, through OnEnable and OnDisable. ClaimReward
 * adds reward (500 by default) to totalMoney and deactivates the popup, which clears the flag.
 */
using UnityEngine;

public class TutorialCompleteClaim : MonoBehaviour {
	public static bool claimPopUpIshowing;
	public static TutorialCompleteClaim _instance;
	public int reward = 500;

	void Start(){
		_instance = this;
	}

	void OnEnable(){
		claimPopUpIshowing = true;
	}

	void OnDisable(){
		claimPopUpIshowing = false;
	}

	public void ClaimReward(){
		PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") + reward);
		gameObject.SetActive (false);
	}
}

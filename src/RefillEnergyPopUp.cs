/*
 * Shows an energy refill popup and adds energy either by a rewarded video or by spending 1000 of
 * the stored "totalMoney". Start registers the static instance and hides the popup. Each time the
 * popup is enabled, OnEnable picks the buy or full panel and whether the video button shows.
 * WatchVideoToFillEnergy only requests the video, while getReward is the call that actually adds
 * energy, refreshes the "EnergyBar" and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class RefillEnergyPopUp : MonoBehaviour {
	public GameObject BuyEnergyStuff;
	public GameObject EnergyFilledStuff;
	public GameObject videoBtn;
	public GameObject noMoney;
	public static bool refillPopUpIsShowing;
	public static RefillEnergyPopUp _instance;

	void Start()
	{
		_instance = this;
		ClosePopUp ();
	}

	void OnEnable(){
		refillPopUpIsShowing = true;


		// Below 10 energies the buy panel shows; at 10 or more the full panel shows instead.
		if (PlayerPrefs.GetInt ("NoOfEnergies") < 10) {
			BuyEnergyStuff.SetActive (true);
			EnergyFilledStuff.SetActive (false);
		} else {
			BuyEnergyStuff.SetActive (false);
			EnergyFilledStuff.SetActive (true);
		}

		if (Constant.instance.getReward ()) {
			videoBtn.SetActive (true);
		} else {
			videoBtn.SetActive (false);
		}
	}


	public void ClosePopUp(){
		this.gameObject.SetActive (false);
			refillPopUpIsShowing = false;
	}
		

	public void WatchVideoToFillEnergy(){
		print ("watch video");
		int currentEnergy = PlayerPrefs.GetInt ("NoOfEnergies");
		if (currentEnergy < 10) {
			Constant.instance.openVideo (0);
		}
	}

	/// <summary>
	/// Adds exactly one energy, so 9 becomes 10, then records the "rewardNum" task.
	/// </summary>
	public void getReward(){
		int currentEnergy = PlayerPrefs.GetInt ("NoOfEnergies");
		currentEnergy+=1;
		PlayerPrefs.SetInt ("NoOfEnergies",currentEnergy);
		GameObject.Find ("EnergyBar").GetComponent<TotalEnergy> ().AssignHealth ();
		ClosePopUp ();

		Constant.instance.setTask ("rewardNum");
		Constant.instance.updateTask ();

	}

	public void RefillWithCash(GameObject go)
	{
		int currentEnergy = PlayerPrefs.GetInt ("NoOfEnergies");
		// Needs at least 1000 money and fewer than 10 energies; for example 9 energies and 1500
		// money become 11 and 500. Otherwise the Store scene loads if getOrder returns true, else
		// the no-money panel shows.
		if (PlayerPrefs.GetInt ("totalMoney") >= 1000 && currentEnergy < 10) {
			PlayerPrefs.SetInt ("totalMoney",PlayerPrefs.GetInt("totalMoney")-1000);
			currentEnergy += 2;
			PlayerPrefs.SetInt ("NoOfEnergies",currentEnergy);
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GunSelection") {
				GunSelection._instance.totalMoneyTxt.text = PlayerPrefs.GetInt("totalMoney").ToString();
			} else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "LevelSelection") {
				LevelSelection._instance.totalCoinsTxt.text = PlayerPrefs.GetInt("totalMoney").ToString();
			}
				print ("refill with cash");
			go.GetComponentInChildren<Text> ().text = "EnergyFull";
			GameObject.Find ("EnergyBar").GetComponent<TotalEnergy> ().AssignHealth ();
			ClosePopUp ();
		} else if(Constant.instance.getOrder()){
			UnityEngine.SceneManagement.SceneManager.LoadScene ("Store");
		}else{
			noMoney.SetActive (true);
		}
	}

}

/*
 * On Start, registers itself as the instance and shows saved totalMoney, 0 when unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSelection : MonoBehaviour {
	public static GunSelection _instance;
	public Text totalMoneyTxt;

	void Start () {
		_instance = this;
		totalMoneyTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
	}
}

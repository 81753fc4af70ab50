/*
 * On Start, registers itself as the instance and shows saved totalMoney, 0 when unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	public static LevelSelection _instance;
	public Text totalCoinsTxt;

	void Start () {
		_instance = this;
		totalCoinsTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
	}
}

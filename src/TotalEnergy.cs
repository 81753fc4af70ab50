using UnityEngine;
using UnityEngine.UI;

public class TotalEnergy : MonoBehaviour {
	void Start () {
		AssignHealth ();
	}

	// The bar reads out of 10, the refill popup's full mark.
	public void AssignHealth(){
		GetComponent<Text> ().text = PlayerPrefs.GetInt ("NoOfEnergies") + "/10";
	}
}

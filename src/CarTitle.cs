using UnityEngine;

/// <summary>
/// A car on the title screen. TitleScreen reads it on the parent of the tapped collider.
/// </summary>
public class CarTitle : MonoBehaviour {
	public int carNr;
	public int carPrice;
	/// <summary>
	/// 0 while locked, 1 once bought; car 1 is never locked.
	/// </summary>
	public int locked;
	public GameObject lockSign;
	public GameObject selectedSign;

	// Use this for initialization
	void Start () {
		UpdateCarState ();
	}

	public void UnlockCar(){
		PlayerPrefs.SetInt ("Unlocked" + carNr, 1);
		UpdateCarState ();
	}

	public void UpdateCarState(){
		if (carNr == 1 || PlayerPrefs.GetInt ("Unlocked" + carNr) == 1) {
			locked = 1;
		} else {
			locked = 0;
		}
		// The lock shows the price while the car is locked.
		lockSign.GetComponent<TextMesh> ().text = carPrice.ToString ();
		lockSign.SetActive (locked == 0);
		selectedSign.SetActive (PlayerPrefs.GetInt ("Car") == carNr);
	}
}

/*
 * Shows and toggles the sound setting stored under the "Sound" PlayerPrefs key, which MusicScript
 * reads every frame. At start it shows the stored state, writing 1 when the key is missing.
 */
using UnityEngine;

public class SoundButtonState : MonoBehaviour {
	public Sprite soundOn;
	public Sprite soundOff;
	private int state = 1;

	// Use this for initialization
	void Start () {
		CheckState ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangeState(){
		// Any stored value other than 1 counts as off, so toggling from it writes 1.
		if (state == 1) {
			state=0;
			PlayerPrefs.SetInt("Sound",state);
			GetComponent<SpriteRenderer>().sprite = soundOff;
		} else {
			state=1;
			PlayerPrefs.SetInt("Sound",state);
			GetComponent<SpriteRenderer>().sprite = soundOn;
		}
	}

	void CheckState(){
		if (PlayerPrefs.HasKey ("Sound")) {
			state = PlayerPrefs.GetInt("Sound");
		} else {
						PlayerPrefs.SetInt("Sound",state);
				}

		if (state == 1) {
			GetComponent<SpriteRenderer>().sprite = soundOn;
		} else {
			GetComponent<SpriteRenderer>().sprite = soundOff;
				}
	}
}

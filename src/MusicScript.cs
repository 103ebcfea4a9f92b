/*
 * Plays the attached AudioSource and sets its volume each frame from the "Sound" PlayerPrefs key
 * that SoundButtonState toggles, where 1 means on and anything else mutes. Only PlaySound starts
 * playback, so turning sound on later just restores the volume. Setting doEffect runs a timed
 * pitch change.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour {
	AudioSource myAudio;
	public bool doEffect = false;
	private float effectTimer = 0f;
	private float effectTimeMax = 2f;
	private int soundOn = 1;
	// Use this for initialization
	void Start () {
		myAudio = GetComponent<AudioSource>();
		PlaySound ();
	}
	
	// Update is called once per frame
	void Update () {
		CheckSoundState ();

		if (doEffect) {
			DoEffect ();
		}

	}

	void CheckSoundState(){
		
		if (PlayerPrefs.HasKey ("Sound")) {
			soundOn = PlayerPrefs.GetInt("Sound");
		} else {
			PlayerPrefs.SetInt("Sound",soundOn);
		}
		
		if (soundOn == 1) {
			myAudio.volume = 1f;
		} else {
			myAudio.volume = 0f;
		}		
	}

	void DoEffect(){

		// The frame whose step would reach effectTimeMax restores pitch 1 and clears the flag
		// instead.
		if (effectTimer + Time.deltaTime < effectTimeMax) {
			myAudio.pitch = -2f;
			effectTimer += Time.deltaTime;

		} else {
			doEffect = false;
			effectTimer = 0f;
			myAudio.pitch = 1f;
						
		}		
	}

	public void PlaySound(){

		CheckSoundState ();

		if (soundOn == 1) {
			if (!myAudio.isPlaying) {
				myAudio.Play ();
			}
		}
	}


}

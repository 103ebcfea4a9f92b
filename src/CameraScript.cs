using UnityEngine;

/// <summary>
/// Zooms the camera in for a moment at the crash, then back to where it began.
/// </summary>
public class CameraScript : MonoBehaviour {
	private bool doEffect = false;
	private float effectTimer = 0f;
	private float effectTimeMax = 0.5f;
	private float startSize;

	// Update is called once per frame
	void Update () {
		if (doEffect) {
			UpdateEffect ();
		}
	}

	public void DoEffect(){
		startSize = GetComponent<Camera>().orthographicSize;
		doEffect = true;
	}

	void UpdateEffect(){
		if (effectTimer + Time.deltaTime < effectTimeMax) {
			GetComponent<Camera>().orthographicSize = startSize * 0.8f;
			effectTimer += Time.deltaTime;
		} else {
			doEffect = false;
			effectTimer = 0f;
			GetComponent<Camera>().orthographicSize = startSize;
		}
	}
}

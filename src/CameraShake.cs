using UnityEngine;

/// <summary>
/// Shakes the camera's position for a moment, then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour {
	public float shakeAmount = 0.2f;
	public float shakeTimeMax = 0.5f;
	private float shakeTimer;
	private Vector3 startPos;

	public void ShakeCam(){
		startPos = transform.position;
		shakeTimer = shakeTimeMax;
	}

	// Update is called once per frame
	void Update () {
		if (shakeTimer > 0) {
			shakeTimer -= Time.deltaTime;
			transform.position = startPos + new Vector3 (Random.Range (-shakeAmount, shakeAmount), Random.Range (-shakeAmount, shakeAmount), 0);
			if (shakeTimer <= 0) {
				transform.position = startPos;
			}
		}
	}
}

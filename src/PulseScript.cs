/*
 * Scales its object for a press effect: Pulse snaps to wantedScale and Update eases back toward
 * (1,1,1). With autoAnim, wantedScale becomes 80% of the start scale, and Update shrinks toward it
 * for one second, then grows back, in two-second cycles.
 */
using UnityEngine;

public class PulseScript : MonoBehaviour {
	public float speed = 2f;
	public Vector3 wantedScale;
	public bool autoAnim;
	private float animTimer;
	private float animTimerMax = 2f;
	private Vector3 initScale;
	// Use this for initialization
	void Start () {

		initScale = transform.localScale;
		if (autoAnim) {
			wantedScale = initScale * 0.8f;
		}
	}

	public void Pulse (){
		transform.localScale = wantedScale;
	}
	
	void Update () {

		if (!autoAnim) {

			// Covers speed times deltaTime of the remaining gap each frame: at speed 2 and 60 fps,
			// about 3.3%.
			transform.localScale = Vector3.Lerp (transform.localScale, new Vector3 (1, 1, 1), Time.deltaTime * speed);
						
		
		} else { //BUTTON ON AUTOANIM
			if (animTimer + Time.deltaTime < (animTimerMax/2)) {
				animTimer += Time.deltaTime;
				transform.localScale = Vector3.Lerp (transform.localScale, wantedScale, Time.deltaTime * speed );
			}
			else if (animTimer + Time.deltaTime < animTimerMax) {
				animTimer += Time.deltaTime;
				transform.localScale = Vector3.Lerp (transform.localScale, initScale, Time.deltaTime * speed );

			}else{
				animTimer = 0f;
			}
		
		}


	}
}

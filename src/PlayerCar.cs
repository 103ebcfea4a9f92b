using UnityEngine;

/// <summary>
/// The player's car: shows the car chosen on the title screen and moves to the other lane on a tap
/// of the turn button while the run goes on.
/// </summary>
public class PlayerCar : MonoBehaviour {
	public Sprite[] carSprites;
	/// <summary>
	/// 0 is the lane at x = -1.3, 1 the lane at x = 1.3, as in GenNewBot.
	/// </summary>
	public int currentLane;
	private GameObject highWayManager;
	private Vector3 currentPos;

	// Use this for initialization
	void Start () {
		highWayManager = GameObject.Find("GameManager");
		GetComponent<SpriteRenderer>().sprite = carSprites[PlayerPrefs.GetInt ("Car") - 1];
	}

	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began && highWayManager.GetComponent<HighwayManager>().gameStarted) {
			RaycastHit hit;
			if (Physics.Raycast (Camera.main.ScreenPointToRay(Input.GetTouch(0).position), out hit, Mathf.Infinity) && hit.transform.gameObject.tag == "turnButton") {
				currentLane = 1 - currentLane;
				currentPos = transform.position;
				currentPos.x = currentLane == 0 ? -1.3f : 1.3f;
				transform.position = currentPos;
			}
		}
	}
}

using UnityEngine;

public class RoadScript : MonoBehaviour {
	private GameObject highWayManager;
	private float speed;
	private Vector3 currentPos;
	private bool gameOver;
	private bool gameStarted;
	private bool gamePaused;
	// Use this for initialization
	void Start () {
		// An object named "GameManager" with a HighwayManager must exist, or every Update fails.
		highWayManager = GameObject.Find("GameManager");
	}

	void CheckGameState(){
		gameOver = highWayManager.GetComponent<HighwayManager>().gameOver;
		gameStarted = highWayManager.GetComponent<HighwayManager>().gameStarted;
		gamePaused = highWayManager.GetComponent<HighwayManager>().gamePaused;
		speed = highWayManager.GetComponent<HighwayManager>().speed;
	}


	
	// Update is called once per frame
	void Update () {
		CheckGameState ();
		if (gameStarted && !gameOver && !gamePaused) {
						UpdatePos ();
		}


		
	}
	
	void UpdatePos(){
		currentPos = transform.position;
		currentPos.y -= Time.deltaTime * speed;
		// Wraps back to 0 so the road loops every 19 units. The overshoot is dropped: -18.9 moved
		// by 0.3 becomes 0, not -0.2.
		if (currentPos.y <= -19) {
			currentPos.y = 0;
				}
		transform.position = currentPos;
		
	}
	

}

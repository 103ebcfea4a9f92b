using UnityEngine;

/// <summary>
/// A car on the highway. HighwayManager.GenNewBot takes it from the pool and sets its lane; it
/// drives down at the highway's speed and goes back to the pool below the screen.
/// </summary>
public class BotScript : MonoBehaviour {
	public bool isActive;
	public int currentLane;
	private GameObject highWayManager;
	private GameObject playerCar;
	private bool passed;
	private Vector3 currentPos;

	// Use this for initialization
	void Start () {
		highWayManager = GameObject.Find("GameManager");
		playerCar = GameObject.Find("playerCar");
	}

	// Update is called once per frame
	void Update () {
		HighwayManager highway = highWayManager.GetComponent<HighwayManager>();
		if (!isActive || !highway.gameStarted || highway.gameOver || highway.gamePaused) {
			return;
		}
		currentPos = transform.position;
		currentPos.y -= Time.deltaTime * highway.speed;
		transform.position = currentPos;

		float distance = currentPos.y - playerCar.transform.position.y;
		if (currentLane == playerCar.GetComponent<PlayerCar>().currentLane) {
			// Cars are two units long, so a bot nearer than that in the player's lane hits it.
			if (Mathf.Abs (distance) < 2f) {
				highway.DoGameOver ();
			}
		} else if (!passed && distance < 0) {
			passed = true;
			highway.GetRewarded ();
		}

		if (currentPos.y < -10f) {
			isActive = false;
			passed = false;
			GetComponent<PolygonCollider2D>().enabled = false;
			highway.bots.Add (gameObject);
			highway.nrOfBots--;
		}
	}
}

using UnityEngine;

/// <summary>
/// Eases the object out to outPos, set in the scene, and back in to where it started.
/// </summary>
public class ButtonMove : MonoBehaviour {
	public Vector3 outPos;
	public float speed = 10f;
	private Vector3 inPos;
	private Vector3 wantedPos;

	// Use this for initialization
	void Start () {
		inPos = transform.position;
		wantedPos = inPos;
	}

	public void MoveOut(){
		wantedPos = outPos;
	}

	public void MoveIn(){
		wantedPos = inPos;
	}

	// Update is called once per frame
	void Update () {
		transform.position = Vector3.Lerp (transform.position, wantedPos, Time.deltaTime * speed);
	}
}

using UnityEngine;

public class Share : MonoBehaviour {

	// Hands a message with the score to the platform's share handler.
	public void ShareGame(int score){
		Application.OpenURL ("mailto:?body=" + System.Uri.EscapeDataString ("I passed " + score + " cars on the highway!"));
	}
}

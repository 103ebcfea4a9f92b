/*
 * Runs the title menu. Start reads or seeds the car, high score, coin and rated values in
 * PlayerPrefs, shows coins and best score, and activates Play Games. Each frame CheckInput
 * raycasts the first touch, flags the button it hits, and acts on release: start the game, toggle
 * sound, open the leaderboard, rate, or choose a car. Choosing a car through the buy path opens a
 * panel whose Yes spends the price and whose No cancels.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class TitleScreen : MonoBehaviour {
	private int currentCar = 1;
	/// <summary>
	/// Press flags for the menu buttons, set in CheckInput and acted on when the touch ends.
	/// </summary>
	private bool playHit;
	private bool leaderHit;
	private bool soundHit;
	private bool carHit;
	private bool noHit;
	private bool yesHit;
	private bool rateHit;
	private int tempSelCar = 1;
	private int highScore = 0;
	private int coins = 0;
	public GameObject coinsText;
	public GameObject[] cars;
	public GameObject buyPanel;
	public GameObject buttonClick;
	public GameObject errorClick;
	public GameObject bestScore;
	public GameObject rateButton;
	// Use this for initialization
	void Start () {
		// Each stored value is read if present; otherwise the default is written so later reads
		// find the key.
		if (PlayerPrefs.HasKey ("Car")) {
			currentCar = PlayerPrefs.GetInt ("Car");
				} else {

			PlayerPrefs.SetInt ("Car", currentCar);
				}
		if (PlayerPrefs.HasKey ("HighScore")) {
			highScore = PlayerPrefs.GetInt ("HighScore");
				} else {
			PlayerPrefs.SetInt ("HighScore", highScore);		
				}
		if (PlayerPrefs.HasKey ("Coins")) {
			coins = PlayerPrefs.GetInt ("Coins");
		} else {
			PlayerPrefs.SetInt ("Coins", coins);		
		}
		coinsText.GetComponent<TextMesh> ().text = coins.ToString ();
		bestScore.GetComponent<TextMesh> ().text = "BEST SCORE: " + highScore.ToString ();

		// Rated is 1 once RateGame has run, so the button stays hidden on later visits.
		if (PlayerPrefs.HasKey ("Rated")) {
						if (PlayerPrefs.GetInt ("Rated") == 1) {
								rateButton.SetActive (false);
						}
				} else {
						PlayerPrefs.SetInt ("Rated",0);
				}



        
        // Makes the Play Games platform Social.Active, which the Escape handler's cast needs.
        GooglePlayGames.PlayGamesPlatform.Activate();

	
	}

	/// <summary>
	/// Credits 500 coins, saves and shows them, opens the store listing, then hides the button and
	/// saves Rated = 1 so Start hides it again next time.
	/// </summary>
	void RateGame(){
		coins += 500;
				PlayerPrefs.SetInt ("Coins", coins);
				coinsText.GetComponent<TextMesh> ().text = coins.ToString ();

				Application.OpenURL ("market://details?id=com.calnoriagames.highwayracing");
				rateButton.SetActive (false);
				PlayerPrefs.SetInt ("Rated", 1);


	}


	/// <summary>
	/// Signs the user in first; only on success does it submit the stored high score and open the
	/// leaderboard UI, and on failure nothing happens.
	/// </summary>
	void OpenLeader(){
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                OnlyReportLeader();
                Social.ShowLeaderboardUI();
            }
        });




    }

    private void OnlyReportLeader()
    {
        Social.ReportScore(highScore, "YOUR_LEADERBOARD_ID", (bool success2) =>
        { });
    }

	// Update is called once per frame
	void Update () {
		CheckInput ();
	}


	/// <summary>
	/// Reads only the first touch: it sets hit flags from a 3D raycast, then fires the action of
	/// each flagged button when that touch ends.
	/// </summary>
	void CheckInput(){
		if (Input.touchCount > 0) {

						Touch theTouch = Input.GetTouch (0);
						Ray raycast = Camera.main.ScreenPointToRay (theTouch.position);
						RaycastHit raycastHit;
						if (Physics.Raycast (raycast, out raycastHit, Mathf.Infinity)) {
								// A hit sets a flag that stays set while the finger remains on any
								// collider. The sound and car buttons act on the object hit, so they
								// fire only when released over themselves.
								if (raycastHit.transform.gameObject.tag == "playButton") { 
					                playHit = true;
									}
							if (raycastHit.transform.gameObject.tag == "leaderButton") { 
									leaderHit = true;
									}

							if (raycastHit.transform.gameObject.tag == "soundButton") { 
									soundHit = true;
									}
							if (raycastHit.transform.gameObject.tag == "carButton") { 
									carHit = true;
									}
							if (raycastHit.transform.gameObject.tag == "yesButton") { 
									yesHit = true;
									}
							if (raycastHit.transform.gameObject.tag == "noButton") { 
									noHit = true;
									}
							if (raycastHit.transform.gameObject.tag == "rateButton") { 
									rateHit = true;
									}
						


			
						} else {
								playHit = false;
								leaderHit = false;
								soundHit = false;
								carHit = false;
								yesHit = false;
								noHit = false;
								rateHit = false;
						}
			
						if (playHit && theTouch.phase == TouchPhase.Ended) {
								buttonClick.GetComponent<ButtonSound>().PlaySound();
								
								Application.LoadLevel ("Game");
			

						}	
						if (soundHit && theTouch.phase == TouchPhase.Ended && raycastHit.transform.gameObject.tag == "soundButton") {
								buttonClick.GetComponent<ButtonSound>().PlaySound();
								raycastHit.transform.GetComponent<SoundButtonState>().ChangeState();
								
			
						}


						if (leaderHit && theTouch.phase == TouchPhase.Ended) {
								buttonClick.GetComponent<ButtonSound>().PlaySound();
			
								OpenLeader ();				
			
						}

						// Car 1 is always selectable. For other cars, locked == 0 leads to the buy
						// path, which needs coins >= carPrice; any other value just selects the
						// car. For example, 300 coins against a price of 500 only plays the error
						// sound.
						if (carHit && theTouch.phase == TouchPhase.Ended && raycastHit.transform.gameObject.tag == "carButton") {
			if(raycastHit.transform.parent.gameObject.GetComponent<CarTitle>().carNr == 1){
								buttonClick.GetComponent<ButtonSound>().PlaySound();
								currentCar = 1;
								PlayerPrefs.SetInt ("Car", currentCar);
								for (int i=0; i<4; i++) {
										cars [i].GetComponent<CarTitle> ().UpdateCarState ();
								}

							}else if(	raycastHit.transform.parent.gameObject.GetComponent<CarTitle>().locked == 0){
				if(coins >= raycastHit.transform.parent.gameObject.GetComponent<CarTitle>().carPrice){
									// Calls MoveOut on the buy panel and all four car buttons; Yes
									// and No undo it with MoveIn.
									buyPanel.GetComponent<ButtonMove>().MoveOut();
									for (int i=0; i<4; i++) {
										cars [i].GetComponent<ButtonMove> ().MoveOut ();
										}
									// Remembers which car the Yes button will buy; Yes finds it
									// in cars at index carNr - 1.
									tempSelCar = raycastHit.transform.parent.gameObject.GetComponent<CarTitle>().carNr;
									buttonClick.GetComponent<ButtonSound>().PlaySound();
								}else{
									errorClick.GetComponent<ButtonSound>().PlaySound();
								}
								

							}else{
				
								currentCar = raycastHit.transform.parent.gameObject.GetComponent<CarTitle>().carNr;
								PlayerPrefs.SetInt ("Car", currentCar);
								for (int i=0; i<4; i++) {
										cars [i].GetComponent<CarTitle> ().UpdateCarState ();
										}
								buttonClick.GetComponent<ButtonSound>().PlaySound();
							}
						}



						// Buys car tempSelCar only if its locked is still 0: it subtracts the
						// price (800 coins minus 500 leaves 300), saves the coins, unlocks and
						// selects the car, then moves the panel and cars back.
						if (yesHit && theTouch.phase == TouchPhase.Ended) {
			if(	cars[tempSelCar-1].GetComponent<CarTitle>().locked == 0){
								coins-=cars[tempSelCar-1].GetComponent<CarTitle>().carPrice;
								PlayerPrefs.SetInt ("Coins", coins);
								coinsText.GetComponent<TextMesh> ().text = coins.ToString ();
								cars[tempSelCar-1].GetComponent<CarTitle>().UnlockCar();
				currentCar = tempSelCar;
								PlayerPrefs.SetInt ("Car", currentCar);
								for (int i=0; i<4; i++) {
										cars [i].GetComponent<CarTitle> ().UpdateCarState ();
										}
								buyPanel.GetComponent<ButtonMove>().MoveIn();
								for (int i=0; i<4; i++) {
										cars [i].GetComponent<ButtonMove> ().MoveIn ();
										}
								buttonClick.GetComponent<ButtonSound>().PlaySound();
							}
							
							
							
						}
						
						// Cancels the purchase: moves the panel and cars back and plays the error
						// sound, while tempSelCar stays as set.
						if (noHit && theTouch.phase == TouchPhase.Ended) {
								buyPanel.GetComponent<ButtonMove>().MoveIn();
								for (int i=0; i<4; i++) {
										cars [i].GetComponent<ButtonMove> ().MoveIn ();
										}
								errorClick.GetComponent<ButtonSound>().PlaySound();

						
						
							
							
				}
			if (rateHit && theTouch.phase == TouchPhase.Ended) {
								RateGame();
				}




				}else {
						// No finger is down: every pending press is cleared so the next touch
						// starts fresh.
						playHit = false;
						leaderHit = false;
						soundHit = false;
						carHit = false;
						yesHit = false;
						noHit = false;
						rateHit = false;
				}
		// The back key (Escape on Android) signs out of Play Games and quits.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			((PlayGamesPlatform)Social.Active).SignOut();
						Application.Quit();
				}
		
	}

}

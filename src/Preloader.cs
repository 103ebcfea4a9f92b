/*
 * Runs a timed splash screen that fades its sprite in and fills a loading bar over timeToStay
 * seconds, then loads "TitleScreen". Start hides the sprite, plays the logo sound, creates
 * AdManager from Resources and requests a banner at the top. While that banner is loaded, the
 * sprite's alpha is forced to zero.
 */
using UnityEngine;

public class Preloader : MonoBehaviour {

	public float alphaSpeed = 1.0f;
	public float timeToStay = 2.0f;
	private Color color;
	private bool alphaDone;
	private float currentTime;
	private bool done;
	public GameObject logoSound;
	public GameObject loadingBar;
	private Vector3 loadBarScale;
	private GameObject adManager;


	// Use this for initialization
	void Start () {
		color = transform.GetComponent<SpriteRenderer>().color;
		color.a = 0.0f;
		transform.GetComponent<SpriteRenderer>().color = color;


		logoSound.GetComponent<ButtonSound>().PlaySound();

		adManager = Instantiate(Resources.Load("AdManager")) as GameObject;
		adManager.name = "AdManager";
		// Kept across level loads: the title screen and the game find it by name.
		DontDestroyOnLoad(adManager);
		adManager.GetComponent<RequestBanner>().RequestPreloaderBanner(GoogleMobileAds.Api.AdPosition.Top);
	}
	
	// Update is called once per frame
	void Update () {
		if (!done) {
			loadBarScale = loadingBar.transform.localScale;
			// Bar width is the elapsed fraction: with timeToStay 2 and currentTime 1, x scale is
			// 0.5.
			loadBarScale.x = currentTime / timeToStay;
			loadingBar.transform.localScale = loadBarScale;
			
			// With alphaSpeed 1 the fade takes about one second; a step that would reach 1 clamps
			// alpha instead.
			if(color.a + Time.deltaTime * alphaSpeed < 1.0f){
				color.a += Time.deltaTime * alphaSpeed;
				if(adManager.GetComponent<RequestBanner>().preloaderBannerLoaded){
					color.a = 0.0f;
				}
				transform.GetComponent<SpriteRenderer>().color = color;
			}else{
				color.a = 1.0f;
				alphaDone = true;
			}
			
			if(currentTime + Time.deltaTime < timeToStay){
				currentTime += Time.deltaTime;
			}else{
				// Setting done stops all later updates, so the banner is destroyed and the level
				// loaded only once.
				done = true;

				adManager.GetComponent<RequestBanner>().DestroyBanner();
				
				Application.LoadLevel ("TitleScreen");	
			}
			
			if(adManager.GetComponent<RequestBanner>().preloaderBannerLoaded){
				color.a = 0.0f;
			}
		}
	}
}

/*
 * Runs one round of a two-lane dodging game: a tap on the ready object starts it, and each frame
 * afterwards raises speed and places pooled bots above the screen while nrOfBots is below six.
 * Coins from GetRewarded are the round's score. DoGameOver saves the best score and coin total to
 * PlayerPrefs, plays the crash effects, slides out the panels and shows a banner. Touch raycasts
 * set flags by tag, and buttons act when the touch ends. Ads go through components on the object
 * named AdManager.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

public class HighwayManager : MonoBehaviour
{
    public bool gameStarted, gameOver, gamePaused;
    public int nrOfBots;
    public float speed = 10f, maxSpeed = 6f;
    private GameObject newBot;
    /// <summary>
    /// botDist is the base gap behind the previously placed bot; GenNewBot adds 2.5 to 3.5 more at
    /// random.
    /// </summary>
    private float botDist = 4.5f, restartTimer, restartTimerMax = 2f;
    /// <summary>
    /// Set from the tag under the first touch; a button acts only if its flag is still set when
    /// that touch ends.
    /// </summary>
    private bool menuEndHit, restartEndHit, shareHit, readyHit;
    public GameObject tapReady, endPanel, topPanel, turnButton, coinText, coinTextShadow;
    public GameObject highScoreMessage, coinsEndText, coinsEndTextShadow;
    private int highScore, coins;
    public GameObject crashSound, buttonClick, coinsPanel;
    private GameObject adManager;
    public List<GameObject> bots;
    public GameObject bestScore;

    private int totalCoins;

    // Use this for initialization
    private void Start()
    {
        coinText.GetComponent<TextMesh>().text = coins.ToString();
        coinTextShadow.GetComponent<TextMesh>().text = coins.ToString();
        GetMyData();
        adManager = GameObject.Find("AdManager");
        // Needs an active object named AdManager with both ad components; an interstitial is
        // preloaded only while no banner has been requested.
        if (!adManager.GetComponent<RequestBanner>().bannerRequested)
            adManager.GetComponent<RequestInterstitial>().LoadInterstitial();
    }

    private void GetMyData()
    {
        // On first run the keys are missing, so the zero defaults are saved; later runs read the
        // stored values.
        if (PlayerPrefs.HasKey("HighScore"))
            highScore = PlayerPrefs.GetInt("HighScore");
        else
            PlayerPrefs.SetInt("HighScore", highScore);
        if (PlayerPrefs.HasKey("Coins"))
            totalCoins = PlayerPrefs.GetInt("Coins");
        else
            PlayerPrefs.SetInt("Coins", totalCoins);
    }

    public void GetRewarded()
    {
        // Each reward counts one coin, and this round's coins are also its score.
        coins++;
        coinText.GetComponent<TextMesh>().text = coins.ToString();
        coinTextShadow.GetComponent<TextMesh>().text = coins.ToString();
        coinsPanel.GetComponent<PulseScript>().Pulse();
    }

    // Update is called once per frame
    private void Update()
    {
        CheckForInput();
        if (gameStarted && !gameOver)
        {
            // Speed rises by half a unit a second until close to maxSpeed, then by a twentieth
            // of one; with speed starting at 10 and maxSpeed at 6, only the slow rate applies
            // unless the Inspector values change.
            if (speed + Time.deltaTime < maxSpeed)
                speed += Time.deltaTime / 2;
            else
                speed += Time.deltaTime / 20;

            // BotScript hands a bot back to the pool when it leaves the screen, so six are out at
            // once at most.
            if (nrOfBots < 6)
                GenNewBot();
        }
        else if (gameOver)
        {
        }
    }

    public void DoGameOver()
    {
        // Setting gameOver first stops Update from raising speed or placing more bots.
        gameOver = true;
        turnButton.SetActive(false);

        // A tie is not a new best: with coins 5 and highScore 5, the stored score stays and the
        // message is hidden.
        if (coins > highScore)
        {
            highScore = coins;
            PlayerPrefs.SetInt("HighScore", highScore);
        }
        else
            highScoreMessage.SetActive(false);

        // Adds this round to the saved total, e.g. 40 stored plus 7 collected saves 47.
        totalCoins += coins;
        PlayerPrefs.SetInt("Coins", totalCoins);
        bestScore.GetComponent<TextMesh>().text = "BEST SCORE: " + highScore;

        crashSound.GetComponent<ButtonSound>().PlaySound();
        GameObject.Find("mainMusic").GetComponent<MusicScript>().doEffect = true;

        Camera.main.GetComponent<CameraScript>().DoEffect();
        Camera.main.GetComponent<CameraShake>().ShakeCam();

        coinsEndText.GetComponent<TextMesh>().text = coins.ToString();
        coinsEndTextShadow.GetComponent<TextMesh>().text = coins.ToString();

        topPanel.GetComponent<ButtonMove>().MoveOut();
        endPanel.GetComponent<ButtonMove>().MoveOut();

        // The first game over requests a bottom banner; later ones show the one already requested.
        if (!adManager.GetComponent<RequestBanner>().bannerRequested)
            adManager.GetComponent<RequestBanner>().RequestNewBanner(AdPosition.Bottom);
        else
            adManager.GetComponent<RequestBanner>().ShowBanner();
    }

    private void CheckForInput()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is read.
            var touch = Input.GetTouch(0);
            var ray = Camera.main.ScreenPointToRay(touch.position);
            RaycastHit hit;
            // A hit sets its tag's flag without clearing others; a miss clears all four, so
            // releasing over empty space cancels a press.
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity))
            {
                if (hit.transform.gameObject.tag == "restartButton") restartEndHit = true;
                if (hit.transform.gameObject.tag == "menuButton") menuEndHit = true;
                if (hit.transform.gameObject.tag == "shareButton") shareHit = true;
                if (hit.transform.gameObject.tag == "tapwhenReady") readyHit = true;
            }
            else
            {
                restartEndHit = false;
                menuEndHit = false;
                shareHit = false;
                readyHit = false;
            }
            if (menuEndHit && touch.phase == TouchPhase.Ended)
            {
                buttonClick.GetComponent<ButtonSound>().PlaySound();
                adManager.GetComponent<RequestBanner>().HideBanner();
                // The int Range excludes its maximum, giving 0 to 3, so an interstitial shows on
                // about one exit in four.
                var rnd = Random.Range(0, 4);
                if (rnd == 0)
                    adManager.GetComponent<RequestInterstitial>().ShowInterstitial();
                Application.LoadLevel("TitleScreen");
            }
            if (restartEndHit && touch.phase == TouchPhase.Ended)
            {
                buttonClick.GetComponent<ButtonSound>().PlaySound();
                adManager.GetComponent<RequestBanner>().HideBanner();
                var rnd = Random.Range(0, 4);
                if (rnd == 0)
                    adManager.GetComponent<RequestInterstitial>().ShowInterstitial();
                Application.LoadLevel("Game");
            }
            if (shareHit && touch.phase == TouchPhase.Ended)
            {
                GameObject.Find("Share").GetComponent<Share>().ShareGame(coins);
            }
            if (readyHit && touch.phase == TouchPhase.Ended)
            {
                tapReady.SetActive(false);
                gameStarted = true;
            }
        }
        else
        {
            // With no touch, every flag resets.
            restartEndHit = false;
            menuEndHit = false;
            shareHit = false;
            readyHit = false;
        }
    }

    private void GenNewBot()
    {
        // The int Range excludes its maximum, so any pool index can be picked; lane 0 is x -1.3,
        // lane 1 is x 1.3.
        var rnd = Random.Range(0, bots.Count);
        var lane = Random.Range(0, 2);
        var pos = new Vector3(0, 0, 0);

        if (lane == 0)
            pos.x = -1.3f;
        else
            pos.x = 1.3f;
        // If the last placed bot is still above y 11 the new one goes behind it: a bot at 12 gives
        // 12 + 4.5 + 2.5 to 3.5, so 19 to 20; otherwise it starts at 12.
        if (newBot == null)
            pos.y = 12f;
        else if (newBot.transform.position.y > 11)
            pos.y = newBot.transform.position.y + botDist + Random.Range(2.5f, 3.5f);
        else
            pos.y = 12f;

        bots[rnd].transform.position = pos;
        bots[rnd].GetComponent<BotScript>().isActive = true;
        bots[rnd].GetComponent<PolygonCollider2D>().enabled = true;

        if (lane == 0)
            bots[rnd].GetComponent<BotScript>().currentLane = 0;
        else
            bots[rnd].GetComponent<BotScript>().currentLane = 1;

        nrOfBots++;
        newBot = bots[rnd];
        // The placed bot leaves the pool list, and newBot keeps it for spacing the next one.
        bots.RemoveAt(rnd);
    }
}

/*
 * Drives the game through the Host with scripted commands ("wait", "tap", "key", slides) and
 * checks the results against three things: scene objects, PlayerPrefs, and the lines the game
 * prints to Console. The constructor sends Console into a per-test StringWriter. Printed and Count
 * then search that captured text. Every test starts a level with Host.Start. ToTitle and ToRun
 * chain the taps needed to reach the title screen or a running game. WaitForCrash and Drive step
 * time until the run ends or while steering around bots.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// One test a job of shared/JOBS.md, each from the host's start. The engine's state is static, so
// the tests stay in this one class and run one at a time.
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test reads only its own printed lines.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    public JobTests() => Console.SetOut(output);

    /// <summary>
    /// This is looked up on every access rather than cached, so it finds whichever GameManager is
    /// current after a level load.
    /// </summary>
    private static HighwayManager Highway => GameObject.Find("GameManager").GetComponent<HighwayManager>();

    private static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;

    private static AudioSource Music => GameObject.Find("mainMusic").GetComponent<AudioSource>();

    // Asserts that the lines were printed, in this order.
    private void Printed(params string[] lines)
    {
        // Each search starts where the previous line was found, so a line printed only before its
        // predecessor fails. The match needs the trailing newline but not the start of a line, so
        // a longer line ending in the text also counts.
        var at = 0;
        foreach (var line in lines)
        {
            // IndexOf returns -1 when the text is absent from that point on, which fails the
            // assert.
            at = output.ToString().IndexOf(line + "\n", at, StringComparison.Ordinal);
            Assert.True(at >= 0, "not printed in order: " + line);
        }
    }

    /// <summary>
    /// Unlike Printed, only whole lines equal to the text are counted.
    /// </summary>
    private int Count(string line) => output.ToString().Split('\n').Count(l => l == line);

    private static void ToTitle()
    {
        Host.Start("Preloader");
        // The Splash test sees the title level printed after 2.04 s of waits, so 2.1 s covers the
        // splash.
        Host.Do("wait 2.1");
    }

    private static void ToRun()
    {
        ToTitle();
        Host.Do("tap playButton");
        Host.Do("tap tapwhenReady");
    }

    private static void WaitForCrash()
    {
        // The crash must come within 600 steps of 0.1 s, which is 60 s of game time.
        for (var i = 0; i < 600 && !Highway.gameOver; i++)
            Host.Do("wait 0.1");
        Assert.True(Highway.gameOver);
        // Lets the crash's frame end and the banner load.
        Host.Do("wait 0.1");
    }

    // Turns away from each bot that comes near in the player's lane.
    private static void Drive(float seconds)
    {
        var player = GameObject.Find("playerCar");
        // Elapsed time is summed from Time.deltaTime after each command, so taps and waits both
        // count towards the total.
        for (var time = 0f; time < seconds; time += Time.deltaTime)
        {
            var lane = player.GetComponent<PlayerCar>().currentLane;
            // A bot counts as near when it is active, in the player's lane, and between 0 and 3
            // units ahead on y.
            var near = Engine.objects.Any(o => o.GetComponent<BotScript>() is { isActive: true } bot && bot.currentLane == lane
                && o.transform.position.y - player.transform.position.y is > 0 and < 3);
            Host.Do(near ? "tap turnButton" : "wait 0.02");
        }
    }

    // A finger goes down on the first active object named from, slides onto the one named to and lifts there.
    private static void Slide(string from, string to) => Host.Slide(GameObject.Find(from), GameObject.Find(to));

    [Fact]
    public void Splash_FadesTheLogoInUntilTheBannerLoadsAndFillsTheBarThenOpensTheTitle()
    {
        Host.Start("Preloader");
        Host.Do("wait 0.04");
        var logo = GameObject.Find("logo").GetComponent<SpriteRenderer>();
        // Just after start the logo is partly faded in, with alpha between 0.01 and 0.1.
        Assert.InRange(logo.color.a, 0.01f, 0.1f);
        Host.Do("wait 1");
        Assert.Equal(0f, logo.color.a);
        // One second later the logo has faded out, and the bar is about half full.
        Assert.InRange(GameObject.Find("loadingBar").transform.localScale.x, 0.45f, 0.6f);
        Host.Do("wait 1");
        Printed("level Preloader", "sound logoSound", "banner requested banner-unit MediumRectangle Top", "banner loaded banner-unit",
            "banner destroyed banner-unit", "level TitleScreen");
    }

    [Fact]
    public void TitleStart_ShowsSavedCoinsAndBestScoreHidesTheRateButtonOnceRatedAndActivatesPlayGames()
    {
        Host.Start("Preloader");
        // The prefs are set after the preloader starts but before the 2.1 s wait, so the title
        // screen reads them when it opens.
        PlayerPrefs.SetInt("Coins", 42);
        PlayerPrefs.SetInt("HighScore", 7);
        PlayerPrefs.SetInt("Rated", 1);
        Host.Do("wait 2.1");
        Assert.Equal("42", Text("coinsText"));
        Assert.Equal("BEST SCORE: 7", Text("bestScore"));
        Assert.Null(GameObject.Find("rateButton"));
        Assert.IsType<PlayGamesPlatform>(Social.Active);
    }

    [Fact]
    public void Play_ClicksAndLoadsTheGame()
    {
        ToTitle();
        Host.Do("tap playButton");
        Printed("level TitleScreen", "sound buttonClick", "level Game");
    }

    [Fact]
    public void SoundToggle_FlipsSpriteAndPreferenceAndSilencesMusicAndClicks()
    {
        ToTitle();
        var sprite = GameObject.Find("soundButton").GetComponent<SpriteRenderer>();
        Host.Do("tap soundButton");
        Assert.Equal("soundOff", sprite.sprite.name);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0f, Music.volume);
        Host.Do("tap leaderButton");
        Host.Do("tap soundButton");
        // Only one of these three taps printed a click, and the next tap with sound on prints the
        // second.
        Assert.Equal(1, Count("sound buttonClick"));
        Assert.Equal("soundOn", sprite.sprite.name);
        Assert.Equal(1f, Music.volume);
        Host.Do("tap leaderButton");
        Assert.Equal(2, Count("sound buttonClick"));

        // Slid off onto the leaderboard button: only that one fires.
        Slide("soundButton", "leaderButton");
        Assert.Equal("soundOn", sprite.sprite.name);
        // Two leaderboard taps plus the slide make three sign-ins.
        Assert.Equal(3, Count("signed in"));
    }

    [Fact]
    public void Leaderboard_SignsInReportsTheBestScoreAndShowsTheBoard()
    {
        Host.Start("Preloader");
        PlayerPrefs.SetInt("HighScore", 12);
        Host.Do("wait 2.1");
        Host.Do("tap leaderButton");
        Printed("signed in", "score 12 reported to YOUR_LEADERBOARD_ID", "leaderboard YOUR_LEADERBOARD_ID 12");
    }

    [Fact]
    public void Cars_ErrorWithoutCoinsThenBuyWithYesAndCloseWithNo()
    {
        ToTitle();
        var panel = GameObject.Find("buyPanel").transform;
        var car2 = GameObject.Find("car2").GetComponent<CarTitle>();
        // With no coins, car 3 only errors.
        Host.Do("tap carButton 3");
        Printed("sound errorClick");
        // Rating grants 500 coins, enough for car 2.
        Host.Do("tap rateButton");
        Host.Do("tap carButton 2");
        Host.Do("wait 1");
        // One second lets the buy panel slide in to y≈0; "no" sends it back up to about y 10.
        Assert.InRange(panel.position.y, -0.1f, 0.1f);
        Host.Do("tap noButton");
        Host.Do("wait 1");
        Printed("sound errorClick", "sound buttonClick", "sound errorClick");
        Assert.InRange(panel.position.y, 9.9f, 10f);
        // Declining leaves car2.locked at 0; buying below sets it to 1.
        Assert.Equal(0, car2.locked);

        Host.Do("tap carButton 2");
        Host.Do("wait 1");
        Host.Do("tap yesButton");
        Host.Do("wait 1");
        // Buying car 2 takes the coins from 500 to 200.
        Assert.Equal("200", Text("coinsText"));
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, car2.locked);
        Assert.Equal(2, PlayerPrefs.GetInt("Car"));
        Assert.True(car2.selectedSign.activeSelf);
        Assert.InRange(panel.position.y, 9.9f, 10f);
        // Owned cars are reselected without another purchase.
        Host.Do("tap carButton 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Car"));
        Host.Do("tap carButton 2");
        Assert.Equal(2, PlayerPrefs.GetInt("Car"));

        // Slid off onto the sound button: only that one fires.
        Slide("carButton", "soundButton");
        // The slide ended on the sound button, so only sound toggled off and the car stayed 2.
        Assert.Equal(2, PlayerPrefs.GetInt("Car"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
    }

    [Fact]
    public void Rate_Adds500CoinsOpensTheStoreAndHidesTheButtonForGood()
    {
        ToTitle();
        Host.Do("tap rateButton");
        Printed("url market://details?id=com.calnoriagames.highwayracing");
        // The rate reward shows at once as a total of 500.
        Assert.Equal("500", Text("coinsText"));
        Assert.Null(GameObject.Find("rateButton"));
        Host.Do("tap playButton");
        Host.Do("tap tapwhenReady");
        WaitForCrash();
        Host.Do("wait 1");
        Host.Do("tap menuButton");
        Printed("level TitleScreen");
        // Back on the title, the label shows the saved total, which now includes this run's coins.
        Assert.Equal(PlayerPrefs.GetInt("Coins").ToString(), Text("coinsText"));
        Assert.Null(GameObject.Find("rateButton"));
    }

    [Fact]
    public void Escape_SignsOutAndQuits()
    {
        ToTitle();
        Host.Do("key escape");
        Printed("signed out", "quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Run_StartsOnTapScrollsSpawnsBotsInTheLanesAndTurnsTheChosenCar()
    {
        ToTitle();
        // Car 2 is bought with the rating coins so the run uses its sprite.
        Host.Do("tap rateButton");
        Host.Do("tap carButton 2");
        Host.Do("wait 1");
        Host.Do("tap yesButton");
        Host.Do("tap playButton");
        var player = GameObject.Find("playerCar");
        Assert.Equal("car2", player.GetComponent<SpriteRenderer>().sprite.name);
        Host.Do("tap tapwhenReady");
        Host.Do("wait 0.2");
        Assert.Null(GameObject.Find("tapwhenReady"));
        Assert.True(GameObject.Find("road").transform.position.y < 0);
        Assert.True(Highway.speed > 10);
        var bots = Engine.objects.Where(o => o.GetComponent<BotScript>() is { isActive: true }).ToList();
        // Right after the start there are six active bots, at x ±1.3 and above y 9.
        Assert.Equal(6, bots.Count);
        Assert.All(bots, bot => Assert.Equal(1.3f, Math.Abs(bot.transform.position.x)));
        Assert.All(bots, bot => Assert.True(bot.transform.position.y > 9));
        Host.Do("tap turnButton");
        // One turn tap moves the player to the lane at x 1.3.
        Assert.Equal(1.3f, player.transform.position.x);
    }

    [Fact]
    public void Score_EachCarPassedGivesACoinAndPulsesThePanelWhileBotsReturnToThePool()
    {
        ToRun();
        Drive(8);
        Assert.False(Highway.gameOver);
        var coins = Text("coinText");
        // Six bots give more than six coins only when they come back from the pool.
        Assert.True(int.Parse(coins) > 6);
        // The pool keeps six bots even after passed ones come back.
        Assert.Equal(6, Highway.nrOfBots);
        // The loop steps in 0.02 s slices until the next coin, so the panel pulse is caught just
        // after it.
        while (Text("coinText") == coins)
            Drive(0.02f);
        Assert.Equal(Text("coinText"), Text("coinTextShadow"));
        Assert.True(GameObject.Find("coinsPanel").transform.localScale.x > 1);
    }

    [Fact]
    public void Crash_EndsTheRunOnceSavesBestAndCoinsAndPlaysTheEffects()
    {
        ToRun();
        Drive(2);
        WaitForCrash();
        // The asserts expect no saved score or coins when the test starts, so this run's coins
        // equal both saved values.
        var coins = int.Parse(Text("coinsEndText"));
        Assert.True(coins > 0);
        Assert.Equal(coins, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(coins, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("BEST SCORE: " + coins, Text("bestScore"));
        Assert.NotNull(GameObject.Find("highScoreMessage"));
        Assert.Null(GameObject.Find("turnButton"));
        // Right after the crash the music pitch is -2 and the camera is zoomed to size 4; 2.5 s
        // later both are back to 1 and 5.
        Assert.Equal(-2f, Music.pitch);
        Assert.Equal(4f, Camera.main.orthographicSize, 3);
        Printed("sound crashSound", "banner requested banner-unit SmartBanner Bottom", "banner shown banner-unit");
        Host.Do("wait 2.5");
        Assert.Equal(1f, Music.pitch);
        Assert.Equal(5f, Camera.main.orthographicSize);
        Assert.Equal("(0.00, 0.00, 0.00)", Camera.main.transform.position.ToString());
        Assert.InRange(GameObject.Find("endPanel").transform.position.y, -0.1f, 0.1f);

        // Not beaten: the message hides; the banner is shown, not requested again.
        PlayerPrefs.SetInt("HighScore", 1000);
        Host.Do("tap restartButton");
        Host.Do("tap tapwhenReady");
        WaitForCrash();
        Assert.Null(GameObject.Find("highScoreMessage"));
        Assert.Equal(1000, PlayerPrefs.GetInt("HighScore"));
        // Coins accumulate across runs: the first run's total plus this run's count.
        Assert.Equal(coins + int.Parse(Text("coinText")), PlayerPrefs.GetInt("Coins"));
        Printed("level Game", "sound crashSound", "banner shown banner-unit");
        // Two crashes still led to only one banner request.
        Assert.Equal(1, Count("banner requested banner-unit SmartBanner Bottom"));
    }

    [Fact]
    public void EndPanel_SharesTheScoreRestartsAndGoesToTheMenu()
    {
        ToRun();
        WaitForCrash();
        Host.Do("wait 1");
        Host.Do("tap shareButton");
        // The share link puts the score into a URL-encoded mailto body, with spaces as %20 and "!"
        // as %21.
        Printed("url mailto:?body=I%20passed%20" + Text("coinText") + "%20cars%20on%20the%20highway%21");
        Host.Do("tap restartButton");
        // The banner is hidden before the level reloads.
        Printed("sound buttonClick", "banner hidden banner-unit", "level Game");
        Host.Do("tap tapwhenReady");
        WaitForCrash();
        Host.Do("wait 1");
        Host.Do("tap menuButton");
        Printed("level Game", "banner hidden banner-unit", "level TitleScreen");
        Assert.Equal("BEST SCORE: " + PlayerPrefs.GetInt("HighScore"), Text("bestScore"));
    }

    [Fact]
    public void GameStart_PreloadsAnInterstitialOnlyWhileNoBannerIsRequested()
    {
        ToRun();
        Printed("level Game", "interstitial requested interstitial-unit");
        WaitForCrash();
        Host.Do("wait 1");
        Host.Do("tap restartButton");
        Printed("level Game", "level Game");
        // The restart after the crash, when a banner exists, does not request a second
        // interstitial.
        Assert.Equal(1, Count("interstitial requested interstitial-unit"));
    }

    [Fact]
    public void AdsScene_ShowsHidesBannerAndLoadsAndShowsInterstitialAndVideo()
    {
        Host.Start("Ads");
        // Each load is followed by a 0.1 s wait so the unit has loaded before it is shown.
        foreach (var line in new[] { "tap showBanner", "wait 0.1", "tap hideBanner", "tap showBanner", "tap loadInterstitial", "wait 0.1",
                     "tap showInterstitial", "tap loadVideo", "wait 0.1", "tap showVideo" })
            Host.Do(line);
        Printed("banner requested banner-unit SmartBanner Bottom", "banner loaded banner-unit", "banner shown banner-unit",
            "banner hidden banner-unit", "banner shown banner-unit", "interstitial requested interstitial-unit",
            "interstitial loaded interstitial-unit", "interstitial shown interstitial-unit", "interstitial requested video-unit",
            "interstitial loaded video-unit", "interstitial shown video-unit");
        // Showing the banner a second time reuses it instead of requesting another.
        Assert.Equal(1, Count("banner requested banner-unit SmartBanner Bottom"));
    }

    [Fact]
    public void Music_PlaysOnStartAndFollowsTheSoundPreferenceEveryFrame()
    {
        ToTitle();
        Printed("level TitleScreen", "sound mainMusic");
        Assert.True(Music.isPlaying);
        // The music volume follows the preference on the next frame, without any tap.
        PlayerPrefs.SetInt("Sound", 0);
        Host.Do("wait 0.02");
        Assert.Equal(0f, Music.volume);
        PlayerPrefs.SetInt("Sound", 1);
        Host.Do("wait 0.02");
        Assert.Equal(1f, Music.volume);
    }
}
